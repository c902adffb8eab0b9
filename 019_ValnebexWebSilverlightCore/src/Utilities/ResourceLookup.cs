namespace Valnebex.Web.Silverlight.Core.Utilities
{
    using global::System.Windows;

    /// <summary>
    /// Helper for resource lookup.
    /// </summary>
    public class ResourceLookup
    {
        /// <summary>
        /// Finds a resource.
        /// </summary>
        /// <param name="resourceDictionary">
        /// Resource dictionary.
        /// </param>
        /// <param name="key">
        /// Resource key.
        /// </param>
        /// <returns>
        /// The resource.
        /// </returns>
        public static object FindResource(ResourceDictionary resourceDictionary, object key)
        {
            // Check input
            if (resourceDictionary == null)
            {
                // A null dictionary ends this branch of the recursion and returns null instead of
                // throwing.
                return null;
            }

            // Try to find the resource
            if (resourceDictionary.Contains(key))
            {
                // A key in the dictionary itself takes priority over the same key in any merged
                // dictionary.
                return resourceDictionary[key];
            }
            
            // Check all merged dictionaries
            foreach (var rd in resourceDictionary.MergedDictionaries)
            {
                // This searches depth first, and the first merged dictionary in order that holds
                // the key wins. A resource stored as null looks the same as a missing key.
                var resource = FindResource(rd, key);
                if (resource != null)
                {
                    return resource;
                }
            }

            // Fail
            return null;
        }
    }
}

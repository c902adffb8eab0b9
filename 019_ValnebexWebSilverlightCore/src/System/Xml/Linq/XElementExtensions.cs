namespace System.Xml.Linq
{
    /// <summary>
    /// Both helpers return default(T) when the element or the named node is missing. Text that
    /// cannot be converted still throws from Convert.ChangeType.
    /// </summary>
    public static class XElementExtensions
    {
        /// <summary>
        /// XML Element GetAttributeValue
        /// </summary>
        /// <typeparam name="T">Templated type</typeparam>
        /// <param name="element">this XElement</param>
        /// <param name="name">XName</param>
        /// <returns>Value from Element</returns>
        public static T SafeGetAttributeValue<T>(this XElement element, XName name)
        {
            if (null == element)
            {
                return default(T);
            }

            if (null == element.Attribute(name))
            {
                return default(T);
            }

            // The null provider means the conversion follows the current culture. For example,
            // "1,5" converted to double gives a different result depending on the locale.
            return (T)System.Convert.ChangeType(element.Attribute(name).Value, typeof(T), null);
        }

        /// <summary>
        /// XML Element GetValue
        /// </summary>
        /// <typeparam name="T">Templated type</typeparam>
        /// <param name="element">this XElement</param>
        /// <param name="name">XName</param>
        /// <returns>Value from Element</returns>
        public static T SafeGetValue<T>(this XElement element, XName name)
        {
            if (null == element)
            {
                return default(T);
            }

            if (null == element.Element(name))
            {
                return default(T);
            }

            // This reads the child element's text, which includes the text of all its descendants
            // joined together.
            return (T)System.Convert.ChangeType(element.Element(name).Value, typeof(T), null);
        }
    }
}

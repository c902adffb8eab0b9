using System;
using System.Reflection;

namespace Valnebex.Web.Silverlight.Core.Presentation
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The FriendlyName of the enum member, or its name when it has none.
        /// </summary>
        public static string GetFriendlyName(this Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            if (field != null)
            {
                FriendlyNameAttribute attribute = Attribute.GetCustomAttribute(field, typeof(FriendlyNameAttribute)) as FriendlyNameAttribute;
                if (attribute != null)
                {
                    return attribute.FriendlyName;
                }
            }
            return value.ToString();
        }
    }
}

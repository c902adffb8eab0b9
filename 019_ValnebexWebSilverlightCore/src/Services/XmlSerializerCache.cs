/*
 * Keeps one XmlSerializer per type for the whole process. Construction happens on first request,
 * and later calls return the same instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ServiceModelResponse = Valnebex.Web.Silverlight.Core.Services.ServiceModel.Response;

namespace Valnebex.Web.Silverlight.Core.Services
{
    public static class XmlSerializerCache
    {
        private static Dictionary<Type, XmlSerializer> s_serializers = new Dictionary<Type, XmlSerializer>();
        private static Type s_responseType = typeof(ServiceModelResponse);
        private static object s_locker = new object();

        public static XmlSerializer GetSerializer(Type type)
        {
            // The lock makes the check-then-add atomic. Without it, two threads asking for the
            // same new type could both try to add it, and Add would throw on the duplicate key.
            lock (s_locker)
            {
                if (!s_serializers.ContainsKey(type))
                {
                    s_serializers.Add(type, new XmlSerializer(type));
                }
                return s_serializers[type];
            }
        }

        /// <summary>
        /// This is a shortcut for the aliased ServiceModel Response type.
        /// </summary>
        public static XmlSerializer GetResponseSerializer()
        {
            return GetSerializer(s_responseType);
        }
    }
}

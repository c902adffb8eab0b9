/*
 * Keeps one XmlSerializer per type in a static dictionary guarded by a single lock, and creates
 * each serializer on first request. GetResponseSerializer is a shortcut for the Response type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TestApplication
{
    public static class XmlSerializerCache
    {
        // cache of serializers
        static Dictionary<Type, XmlSerializer> s_serializers = new Dictionary<Type, XmlSerializer>();

        static private Type s_responseType = typeof(TestApplication.Response);
        static private Object s_locker = new Object();

        public static XmlSerializer GetSerializer(Type type)
        {
            lock (s_locker)
            {
                // The check and the Add both happen inside the lock. Without it, two threads could
                // both miss the key, and the second Add would throw on the duplicate.
                if (!s_serializers.ContainsKey(type))
                    s_serializers.Add(type, new XmlSerializer(type));

                return s_serializers[type];
            }
        }

        public static XmlSerializer GetResponseSerializer()
        {
            return GetSerializer(s_responseType);
        }
    }
}

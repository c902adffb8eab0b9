/*
 * Converts objects to XML strings and back with XmlSerializer, as used by the settings classes'
 * ToXml and FromXml methods. Failures are logged through Module1.ODS_BASIC and return an empty
 * string or null instead of throwing, so callers must check results.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using LorraVel.ManagedUtil.Settings;

namespace LorraVel.ManagedUtil
{
    public class XmlSerializator
    {
        public static string SerializeObject(object @object)  
        {
            StringWriter stringWriter = null;
            string xml = string.Empty;
            try
            {
                stringWriter = new StringWriter();
                // The serializer is built from the runtime type, so the object's actual class
                // decides which public members are written.
                System.Xml.Serialization.XmlSerializer serializer = new XmlSerializer(@object.GetType());                                
                serializer.Serialize(stringWriter, @object);                
                xml = stringWriter.ToString();
            }
            catch (Exception ex)
            {                
                string str = "XmlSerializator::SerializeObject <" + @object.ToString() + "> - Exception: " + ex.Message;
                Module1.ODS_BASIC (1u, str, 0, 0u, 0, 0);                
                // An empty string marks failure; the finally block still closes the writer.
                return string.Empty;
            }
            finally
            {   
                stringWriter.Close();
            }   
            
            return xml;
        }

        public static Object DeserializeObject(string xml, Type type)
        {
            StringReader stringReader = new StringReader(xml);
            XmlSerializer serializer = null;
            try
            {
                serializer = new XmlSerializer(type);
                XmlReaderSettings settings = new XmlReaderSettings();
                // A document containing a DTD makes the reader throw, which lands in the catch and
                // yields null.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;
                using (XmlReader xmlReader = XmlReader.Create(stringReader, settings))
                {
                    // Callers cast this to the requested type; a null from the catch passes
                    // through that cast unchanged.
                    return serializer.Deserialize(xmlReader);
                }
            }
            catch (Exception ex)
            {
                Module1.ODS_BASIC(1u, "XmlSerializator::DeserializeObject - Exception: " + ex.Message, 0, 0u, 0, 0);
                return null;
            }
        }     
    }
}

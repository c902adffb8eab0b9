/*
 * Turns server replies into Response objects or other deserialized types, either from a string or
 * from a finished asynchronous HttpWebRequest. The string methods catch any deserialization
 * failure and return an error Response with result 0xFF. IsResponseOk treats that response as
 * failed, because only result 0 counts. The async methods end the request through the
 * IAsyncResult, strip a leading CRLF, and let exceptions propagate. Response serializers come from
 * XmlSerializerCache, while serializers for any other type are built on every call.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace TestApplication
{
    public class ResponseHelper
    {
        public static bool IsResponseOk(Response response)
        {
            // Requires a non-null response and a non-null Header; every nonzero result is not OK.
            return response.Header.Result == 0;
        }
        public static Response GetResponseFromString(string sReply)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    // convert to strong
                    byte[] byteArray = Encoding.UTF8.GetBytes(sReply);
                    ms.Write(byteArray, 0, byteArray.Length);
                    // The stream must be rewound after writing, or the deserializer would start at
                    // the end and find nothing.
                    ms.Position = 0;
                    XmlSerializer s = new XmlSerializer(typeof(Response));
                    Response response = (Response)s.Deserialize(ms);
                    return response;
                }
                catch // any deserialize error!!
                {
                    // A null sReply also lands here, because GetBytes throws and the exception is
                    // caught.
                    return CreateErrorResponse("");
                }

            }

        }
        public static Response CreateErrorResponse(string sDescription)
        {
            // Result 0xFF (255) is nonzero, so IsResponseOk returns false for this response.
            return new Response() { Header = new Header() { Result = 0xFF, Description = sDescription } };
        }

        public static string GetResponseString(System.IAsyncResult result)
        {
            // AsyncState must be the HttpWebRequest passed to BeginGetResponse; otherwise this
            // cast throws.
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            return GetResponseString(request, result);
        }
        /// <summary>
        /// EndGetResponse throws WebException for error HTTP statuses and network failures, so all
        /// of these become an empty string.
        /// </summary>
        public static string GetResponseString(HttpWebRequest request, System.IAsyncResult result)
        {
            try
            {
                // Assign the response object of 'HttpWebRequest' to a 'HttpWebResponse' variable.
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
                // Assign the response stream from 'HttpWebResponse' to a 'Stream' object.
                Stream streamResponse = response.GetResponseStream();
                // Use the stream associated with the response.
                StreamReader sreader = new StreamReader(streamResponse);

                string result_string = sreader.ReadToEnd();
                return result_string;
            }
            catch
            {
                return string.Empty;
            }
        }

        
        public static Response GetResponseFromAsyncResult(System.IAsyncResult result)
        {
            // Get the request back
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
            Stream _input = response.GetResponseStream();
            StreamReader _reader = new StreamReader(_input);
            // Read may return fewer than two characters, so _count records how many were actually
            // read.
            char[] _buffer = new char[2];
            // read 2 first characters and see if it's empty or not!=
            int _count = _reader.Read(_buffer, 0, 2);
            // Example: for a body "\r\nXML" the CRLF is dropped and the reader continues at the
            // XML. For a body "XML" the two consumed characters are re-joined with the rest. A
            // body shorter than two characters leaves a '\0' in the buffer and takes this branch
            // with only _count characters.
            if (new String(_buffer) != "\r\n")
            {
                string _text = new String(_buffer, 0, _count) + _reader.ReadToEnd();
                XmlSerializer s = XmlSerializerCache.GetResponseSerializer();
                // Unlike GetResponseFromString, this path lets deserialization errors propagate to
                // the caller.
                Response event_data = (Response)s.Deserialize(new StringReader(_text));
                return event_data;
            }
            else
            {
                XmlSerializer s = XmlSerializerCache.GetResponseSerializer();
                Response event_data = (Response)s.Deserialize(_reader);
                return event_data;
            }
        }


        /// <summary>
        /// On failure this returns an error Response rather than an instance of type, so callers
        /// must check the runtime type of the result.
        /// </summary>
        public static object GetResponseFromString(string sReply, Type type)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // convert to strong
                byte[] byteArray = Encoding.UTF8.GetBytes(sReply);
                ms.Write(byteArray, 0, byteArray.Length);
                ms.Position = 0;
                // The serializer is built outside the try block, so an exception from constructing
                // it propagates.
                XmlSerializer s = new XmlSerializer(type);
                try
                {
                    object obj = s.Deserialize(ms);
                    return obj;
                }
                catch // any deserialize error!!
                {
                    return ResponseHelper.CreateErrorResponse("");
                }

            }

        }
        public static object GetResponseFromAsyncResult(System.IAsyncResult result, Type type)
        {
            // Get the request back
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
            Stream _input = response.GetResponseStream();
            StreamReader _reader = new StreamReader(_input);
            char[] _buffer = new char[2];
            // read 2 first characters and see if it's empty or not!=
            int _count = _reader.Read(_buffer, 0, 2);
            if (new String(_buffer) != "\r\n")
            {
                string _text = new String(_buffer, 0, _count) + _reader.ReadToEnd();
                // This path builds a new serializer for type on each call; it does not use
                // XmlSerializerCache.
                XmlSerializer s = new XmlSerializer(type);
                return s.Deserialize(new StringReader(_text));
            }
            else
            {
                XmlSerializer s = new XmlSerializer(type);
                return s.Deserialize(_reader);
            }
        }

        public static bool ParseResponse(Response response)
        {
            return true;
        }
    }
}

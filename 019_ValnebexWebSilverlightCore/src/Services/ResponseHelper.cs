/*
 * Turns HTTP replies into ServiceModel.Response objects or other XML-serialized types, and builds
 * error responses for failures. Callers either pass a reply string to GetResponseFromString, or
 * pass the IAsyncResult of a BeginGetResponse call whose AsyncState is the HttpWebRequest; the
 * helpers then end the request, read the body and deserialize it. A header Result of zero means
 * success, and the error responses built here use 255, so IsResponseOk tells the two apart.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Net;

namespace Valnebex.Web.Silverlight.Core.Services
{
    public class ResponseHelper
    {
        public static bool IsResponseOk(ServiceModel.Response response)
        {
            // Zero is the only success code, so the 255 produced by CreateErrorResponse reads as a
            // failure.
            return response.Header.Result == 0;
        }

        public static ServiceModel.Response GetResponseFromString(string sReply)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                try
                {
                    // Encode XML
                    byte[] XmlData = Encoding.UTF8.GetBytes(sReply);
                    stream.Write(XmlData, 0, XmlData.Length);
                    // Rewinds after writing so the serializer reads the XML from its first byte.
                    stream.Position = 0;
                    XmlSerializer ser = new XmlSerializer(typeof(ServiceModel.Response));
                    ServiceModel.Response loginResponse = (ServiceModel.Response)ser.Deserialize(stream);
                    return loginResponse;
                }
                catch
                {
                    // Malformed or empty XML yields an error Response with an empty description
                    // instead of an exception.
                    return CreateErrorResponse("");
                }
            }
        }

        public static ServiceModel.Response CreateErrorResponse(string sDescription)
        {
            return new ServiceModel.Response()
            {
                Header = new ServiceModel.Header()
                {
                    Result = 255,
                    Description = sDescription
                }
            };
        }

        public static string GetResponseString(IAsyncResult result)
        {
            // Precondition: the request was started with itself as the async state, otherwise this
            // cast throws InvalidCastException.
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            return GetResponseString(request, result);
        }

        public static string GetResponseString(HttpWebRequest request, IAsyncResult result)
        {
            try
            {
                // EndGetResponse throws for transport errors and non-success HTTP status codes,
                // and the catch below turns these into an empty string; passed to
                // GetResponseFromString, that string becomes an error Response.
                HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
                Stream streamResult = response.GetResponseStream();
                StreamReader sr = new StreamReader(streamResult);
                string sData = sr.ReadToEnd();
                return sData;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Obtaines the Response object from the asynchronous result.
        /// </summary>
        /// <param name="result">The result.</param>
        public static ServiceModel.Response GetResponseFromAsyncResult(IAsyncResult result)
        {
            // Unlike GetResponseString, nothing here is caught, so request and deserialization
            // errors reach the caller.
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
            Stream streamResult = response.GetResponseStream();

            StreamReader sr = new StreamReader(streamResult);

            char[] ret = new char[2];
            // Reads the first two characters to detect a leading CRLF before the XML.
            sr.Read(ret, 0, 2);
            if (new string(ret) != "\r\n")
            {
                // Without a leading CRLF the raw stream is rewound and parsed from its start, so
                // the two characters just read are not lost.
                streamResult.Seek(0, SeekOrigin.Begin);
                streamResult.Position = 0;
                XmlSerializer ser = XmlSerializerCache.GetResponseSerializer();
                ServiceModel.Response loginResponse = (ServiceModel.Response)ser.Deserialize(streamResult);
                return loginResponse;
            }
            XmlSerializer ser2 = XmlSerializerCache.GetResponseSerializer();
            // With a leading CRLF the reader has already consumed it, so parsing continues through
            // the reader from the XML itself.
            ServiceModel.Response loginResponse2 = (ServiceModel.Response)ser2.Deserialize(sr);
            return loginResponse2;
        }

        public static object GetResponseFromString(string sReply, Type type)
        {
            using (MemoryStream stream = new MemoryStream())
            {

                // Encode XML
                byte[] XmlData = Encoding.UTF8.GetBytes(sReply);
                stream.Write(XmlData, 0, XmlData.Length);
                stream.Position = 0;
                // A new serializer is built on each call for the requested type.
                XmlSerializer ser = new XmlSerializer(type);
                try
                {
                    return ser.Deserialize(stream);
                }
                catch
                {
                    // A failed parse returns an error Response, not an instance of type, so
                    // callers check the returned object's type before casting.
                    return CreateErrorResponse("");
                }
            }
        }

        /// <summary>
        /// Uses the same CRLF handling as the Response overload, but deserializes into the given
        /// type and catches nothing.
        /// </summary>
        public static object GetResponseFromAsyncResult(IAsyncResult result, Type type)
        {
            HttpWebRequest request = (HttpWebRequest)result.AsyncState;
            HttpWebResponse response = (HttpWebResponse)request.EndGetResponse(result);
            Stream streamResult = response.GetResponseStream();

            StreamReader sr = new StreamReader(streamResult);

            char[] ret = new char[2];
            sr.Read(ret, 0, 2);
            if (new string(ret) != "\r\n")
            {
                streamResult.Seek(0, SeekOrigin.Begin);
                streamResult.Position = 0;
                XmlSerializer ser = new XmlSerializer(type);
                return ser.Deserialize(streamResult);
            }
            XmlSerializer ser2 = new XmlSerializer(type);
            return ser2.Deserialize(sr);
        }

        /// <summary>
        /// Parses the response we got from the server.
        /// </summary>
        public static bool ParseResponse(ServiceModel.Response response)
        {
            return true;
        }
    }
}

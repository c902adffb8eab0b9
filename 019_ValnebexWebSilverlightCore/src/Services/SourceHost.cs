/*
 * Holds a process-wide base URL, normalised to end in a slash.
 */
namespace Valnebex.Web.Silverlight.Core.Services
{
    public class SourceHost
    {
        private static string m_BasicUrl = "http://localhost";

        /// <summary>
        /// Gets or sets the basic URL of the service.
        /// </summary>
        public static string BasicUrl 
        {
            get
            {
                return m_BasicUrl;
            }
            set
            {
                m_BasicUrl = value;
                if (false == string.IsNullOrEmpty(m_BasicUrl) && m_BasicUrl[m_BasicUrl.Length - 1] != '/')
                    m_BasicUrl += "/";
            }
        }
    }
}

// Stand-in for the browser's HTTP stack, which Silverlight's HttpWebRequest used: every request of the
// page sent the page's cookies (the web API keeps its session in a cookie). Registered for http:// and
// https:// when 019's assembly loads, so that every WebRequest.Create of 019 shares one cookie jar.
using System;
using System.Net;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Valnebex.Web.Silverlight.Core
{
    internal sealed class BrowserHttpStack : IWebRequestCreate
    {
        private static readonly CookieContainer s_cookies = new CookieContainer();

        [global::System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            BrowserHttpStack creator = new BrowserHttpStack();
            WebRequest.RegisterPrefix("http://", creator);
            WebRequest.RegisterPrefix("https://", creator);
        }

        public WebRequest Create(Uri uri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.CreateDefault(uri);
            request.CookieContainer = s_cookies;
            return request;
        }
    }
}

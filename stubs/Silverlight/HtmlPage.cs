// Stand-in for the Silverlight HTML bridge (System.Windows.Browser: HtmlPage, HtmlDocument, HtmlWindow,
// HtmlElement, ScriptObject). There is no browser here: the page is a small in-memory document whose
// properties, element attributes and document.cookie behave as a browser's do; Eval reports the script.
using System.Collections.Generic;
using System.Diagnostics;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlDocument Document { get; } = new HtmlDocument();

        public static HtmlWindow Window { get; } = new HtmlWindow();
    }

    public class ScriptObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public object GetProperty(string name)
        {
            lock (_properties)
            {
                object value;
                return _properties.TryGetValue(name, out value) ? value : null;
            }
        }

        public virtual void SetProperty(string name, object value)
        {
            lock (_properties)
            {
                _properties[name] = value;
            }
        }
    }

    public class HtmlElement : ScriptObject
    {
        public HtmlElement(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }

        public void SetAttribute(string name, string value)
        {
            SetProperty(name, value);
        }

        public string GetAttribute(string name)
        {
            return GetProperty(name) as string;
        }
    }

    public class HtmlDocument : HtmlElement
    {
        private readonly Dictionary<string, HtmlElement> _elements = new Dictionary<string, HtmlElement>();
        private readonly Dictionary<string, string> _cookies = new Dictionary<string, string>();

        public HtmlDocument()
            : base(null)
        {
            DocumentElement = new HtmlElement("html");
        }

        public HtmlElement DocumentElement { get; private set; }

        /// <summary>
        /// document.cookie as a browser reads it: "name=value" pairs joined by "; ".
        /// </summary>
        public string Cookies
        {
            get
            {
                lock (_cookies)
                {
                    List<string> pairs = new List<string>();
                    foreach (KeyValuePair<string, string> cookie in _cookies)
                    {
                        pairs.Add(cookie.Key + "=" + cookie.Value);
                    }
                    return string.Join("; ", pairs.ToArray());
                }
            }
        }

        /// <summary>
        /// Writing "cookie" sets one cookie the way a browser does: "name=value;expires=...". A past
        /// expiry deletes it.
        /// </summary>
        public override void SetProperty(string name, object value)
        {
            if (name != "cookie")
            {
                base.SetProperty(name, value);
                return;
            }
            string[] parts = Convert.ToString(value).Split(';');
            int equals = parts[0].IndexOf('=');
            if (equals <= 0)
            {
                return;
            }
            string key = parts[0].Substring(0, equals).Trim();
            bool expired = false;
            for (int i = 1; i < parts.Length; i++)
            {
                string attribute = parts[i].Trim();
                DateTime expires;
                if (attribute.StartsWith("expires=", StringComparison.OrdinalIgnoreCase)
                    && DateTime.TryParse(attribute.Substring(8), out expires))
                {
                    expired = expires.ToUniversalTime() < DateTime.UtcNow;
                }
            }
            lock (_cookies)
            {
                if (expired)
                {
                    _cookies.Remove(key);
                }
                else
                {
                    _cookies[key] = parts[0].Substring(equals + 1);
                }
            }
        }

        /// <summary>
        /// The host page's elements; an element is made on first lookup, as the page would hold it.
        /// </summary>
        public HtmlElement GetElementById(string id)
        {
            lock (_elements)
            {
                HtmlElement element;
                if (!_elements.TryGetValue(id, out element))
                {
                    element = new HtmlElement(id);
                    _elements[id] = element;
                }
                return element;
            }
        }
    }

    public class HtmlWindow : ScriptObject
    {
        /// <summary>
        /// There is no script engine: the script is written to the trace, where a browser would run it.
        /// </summary>
        public object Eval(string code)
        {
            Trace.WriteLine(code, "HtmlPage.Window.Eval");
            return null;
        }
    }
}

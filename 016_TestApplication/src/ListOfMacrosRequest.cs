/*
 * Defines the list-macros request, which takes one site URI.
 */
using System;

namespace TestApplication
{
    class ListOfMacrosRequest : BaseRequest
    {
        public ListOfMacrosRequest(): base(
            "list-macros?siteuri={0}",
            "Request list of macros in a site." + "\n" + 
            "Parameters: siteuri.") { }
        protected override bool FormatParametersInRequest(ref string[] url_params)
        {
            string[] playback_context_params = new string[1];
            // With no parameters, a one-element array holding an empty string is substituted, so
            // {0} still has a value. Any parameters past the first are ignored by String.Format.
            if (url_params == null || url_params.Length == 0)
            {
                playback_context_params[0] = "";
                url_params = playback_context_params;
            }
            m_UrlRequest = String.Format(m_Url, url_params);
            return true;
        }
    }
}

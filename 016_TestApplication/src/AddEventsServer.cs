/*
 * Builds the add-event POST request from up to three parameters: event URI, description and XML
 * bookmark. It fills any missing parameter with a default, checks that the bookmark parses as XML,
 * and only then formats the URL template. A parse or format failure reports a message and returns
 * false.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace TestApplication
{
    class AddEventsServer : BaseRequest
    {
        public AddEventsServer(): base(
            "add-event?eventdburi={0}&description={1}&bookmark={2}",
            true,
            BaseRequest.RequestType.Post,
            "Sends single event(bookmark) to server.\nParameters: eventdburi, description, bookmark(can be omitted)."){}
        protected override bool FormatParametersInRequest(ref string[] url_params)
        {
            // NOTE: This method formats the request parameters.
            // Be sure to return *true* if the formating throws no error.
            string[] bookmark_data_params = new string[3];
            // With null or empty input, all three defaults are used: empty URI, empty description
            // and the placeholder bookmark. Any parameters past the third are dropped.
            if (url_params != null && url_params.Length > 0)
            {
                bookmark_data_params[0] = url_params[0];
                if (url_params.Length > 1)
                    bookmark_data_params[1] = url_params[1];
                else
                    bookmark_data_params[1] = ""; // no description
                if (url_params.Length > 2)
                    bookmark_data_params[2] = url_params[2];
                else // generate some XML test data
                    bookmark_data_params[2] = "<Bookmark><ValnebexTest>Dummy event</ValnebexTest></Bookmark>";
            }
            else
            {
                bookmark_data_params[0] = "";
                bookmark_data_params[1] = "";
                bookmark_data_params[2] = "<Bookmark><ValnebexTest>Dummy event</ValnebexTest></Bookmark>";
            }
            XmlDocument doc = new XmlDocument();
            // A null resolver stops LoadXml from fetching external DTDs or entities while it
            // checks the bookmark.
            doc.XmlResolver = null;
            try
            {
                // The parsed document is used only as a well-formedness check and is then
                // discarded.
                doc.LoadXml(bookmark_data_params[2]);
                try
                {
                    m_UrlRequest = String.Format(m_Url, bookmark_data_params);
                }
                catch
                {
                    BadParameterRequestMessage();
                    return false;
                }
            }
            catch
            {
                BadRequestMessage(String.Format("Ill-formed xml \"{0}\" used in url request: {1}\nSee help on using this request.",bookmark_data_params[2], m_Url));
                return false;
            }
            // Through the ref parameter, the caller gets back the completed three-element array.
            url_params = bookmark_data_params;
            return true;
        }
    }
}

using System;
using System.IO;
using System.Net;
using System.Text;

// The driver's HTTP core: the camera's OID queries over HttpWebRequest.
internal partial class Module1
{
	// One GET of request to the camera at the client's host (+4), with the client's user name (+264) and
	// password (+520), laid out as InitSocket lays out the socket's, as Basic authorization when both are
	// set. The reply is trimmed; a failure gives QSR_RESULT_SOCKET_ERROR with its text in error.
	internal static unsafe e_QSR_RESULT cdn(CqhIQeyeHttpClient* s, string request, ref string response, ref string error)
	{
		try
		{
			HttpWebRequest web = (HttpWebRequest)WebRequest.Create("http://" + new string(GetHttpClientHost(s)) + "/" + request);
			web.Timeout = 3000;
			web.ReadWriteTimeout = 4000;
			string user = new string((sbyte*)((int)s+264));
			string password = new string((sbyte*)((int)s+520));
			if (user != "" && password != "")
			{
				web.Headers.Add("Authorization: Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(user + ":" + password)));
			}
			using (WebResponse reply = web.GetResponse())
			using (StreamReader reader = new StreamReader(reply.GetResponseStream()))
			{
				response = reader.ReadToEnd().Trim();
			}
			return e_QSR_RESULT.QSR_OK;
		}
		catch (Exception e)
		{
			error = e.Message;
			return e_QSR_RESULT.QSR_RESULT_SOCKET_ERROR;
		}
	}

	// The reply text, or null with the last error text set.
	internal static unsafe string cee(CqhIQeyeHttpClient* s, string request)
	{
		string response = "";
		string error = "";
		if (cdn(s, request, ref response, ref error) == e_QSR_RESULT.QSR_OK)
		{
			return response;
		}
		SetLastErrorText(s, error);
		return null;
	}

	// The formats of streams 1 to 4, comma-separated, so that item i is stream i+1.
	internal static unsafe string cek(CqhIQeyeHttpClient* s)
	{
		string formats = null;
		for (int stream = 1; stream <= 4; stream++)
		{
			string format = cee(s, String.Format("get.oid?1.17.2.19.1.{0}", stream));
			if (format == null)
			{
				break;
			}
			formats = formats == null ? format : formats + "," + format;
		}
		return formats;
	}
}

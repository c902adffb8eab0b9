/*
 * Hands alarm lists to subscribers through two static events, one for success and one for a failed
 * reply. The public request builds a fixed XML reply in code and passes it along the same parsing
 * path a web reply takes. The text is deserialized into AlarmsResponseData. A nonzero header
 * Result raises RequestFailed with the header's details, and zero raises RequestAlarmsCompleted
 * with the parsed alarms. Both events run through the shared dispatcher context's Send, with a
 * null sender because the class is static.
 */
using System;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;
using Valnebex.Web.Silverlight.Core.DomainModel.Video;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Services.Alarms
{
    public static class AlarmService
    {
        #region Public Events
			public static event EventHandler<RequestAlarmsAsyncEventArgs> RequestAlarmsCompleted;
			public static event EventHandler<RequestFailedEventArgs> RequestFailed;
        #endregion

        #region Public Methods
        public static void RequestAlarmsAsynchronous()
        {
			// Test only:
			// Format of XML response:
			string sResp = @"<?xml version=""1.0"" encoding=""utf-8"" ?>";
			sResp += @"<Response>";
			sResp += @"<Header>";
			sResp += @"<Result>0</Result>";
			sResp += @"<Description>OK</Description>";
			sResp += @"<Context>1234</Context>";
			sResp += @"</Header>";
			sResp += @"<Data>";
			sResp += @"<Alarms>";
			sResp += @"<Alarm AlarmType=""External"" AlarmValue=""1234"" SiteName=""Kollector_1"" DeviceName=""Camera_1"" LocalTime=""2009-11-16T15:48:33.000"" RemoteTime=""2009-11-16T13:48:33.000"" TimeZoneId=""0"" />";
			sResp += @"<Alarm AlarmType=""External"" AlarmValue=""1234"" SiteName=""Kollector_1"" DeviceName=""Camera_1"" LocalTime=""2009-11-16T15:48:33.000"" RemoteTime=""2009-11-16T13:48:33.000"" TimeZoneId=""0"" />";
			sResp += @"<Alarm AlarmType=""External"" AlarmValue=""1234"" SiteName=""Kollector_1"" DeviceName=""Camera_1"" LocalTime=""2009-11-16T15:48:33.000"" RemoteTime=""2009-11-16T13:48:33.000"" TimeZoneId=""0"" />";
			sResp += @"<Alarm AlarmType=""External"" AlarmValue=""1234"" SiteName=""Kollector_1"" DeviceName=""Camera_1"" LocalTime=""2009-11-16T15:48:33.000"" RemoteTime=""2009-11-16T13:48:33.000"" TimeZoneId=""0"" />";
			sResp += @"<Alarm AlarmType=""External"" AlarmValue=""1234"" SiteName=""Kollector_1"" DeviceName=""Camera_1"" LocalTime=""2009-11-16T15:48:33.000"" RemoteTime=""2009-11-16T13:48:33.000"" TimeZoneId=""0"" />";
			sResp += @"</Alarms>";
			sResp += @"</Data>";
			sResp += @"</Response>";

			// Call Test Response function (which behaves the same as the actual response function)
			GetListOfAlarmsTestReply(sResp);
        }
        #endregion

        #region Private Methods
		private static void GetListOfAlarmsTestReply(string sReply)
		{
			// The deserialized Header decides the outcome, and Data supplies the alarms on
			// success.
			AlarmsResponseData response = (AlarmsResponseData)ResponseHelper.GetResponseFromString(sReply, typeof(AlarmsResponseData));

			// Any nonzero Result counts as a failure, and the return stops the completed event
			// from also being raised.
			if (response.Header.Result != 0)
			{
				_synchronizationContext.Send(delegate { RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header)); }, null);
				return;
			}
			_synchronizationContext.Send(delegate { RaiseRequestAlarmsCompleted(new RequestAlarmsAsyncEventArgs(response.Data.Alarms)); }, null);
		}

		/// <summary>
		/// This runs the same checks as the string path, but reads the reply from a finished
		/// asynchronous web request.
		/// </summary>
		private static void HttpWebRequest_RequestAlarmsCompleted(IAsyncResult result)
		{
			AlarmsResponseData response = (AlarmsResponseData)ResponseHelper.GetResponseFromAsyncResult(result, typeof(AlarmsResponseData));

			if (response.Header.Result != 0)
			{
				_synchronizationContext.Send(delegate { RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header)); }, null);
				return;
			}
			_synchronizationContext.Send(delegate { RaiseRequestAlarmsCompleted(new RequestAlarmsAsyncEventArgs(response.Data.Alarms)); }, null);
		}

		private static void RaiseRequestAlarmsCompleted(RequestAlarmsAsyncEventArgs e)
		{
			// With no subscribers, raising the event does nothing.
			if (RequestAlarmsCompleted != null)
			{
				RequestAlarmsCompleted(null, e);
			}
		}

		private static void RaiseRequestFailed(RequestFailedEventArgs e)
		{
			if (RequestFailed != null)
			{
				RequestFailed(null, e);
			}
		}
		#endregion

		/// <summary>
		/// Both reply paths share this context, which is created when the class is first used.
		/// </summary>
		private static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();
	}
}

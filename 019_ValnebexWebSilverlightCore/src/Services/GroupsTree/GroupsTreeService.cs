/*
 * Fetches the list of groups, and the devices of one group, from the HTTP service at
 * SourceHost.BasicUrl and reports the results through static events. Each Request method starts an
 * asynchronous GET. Its callback reads and deserializes the reply through ResponseHelper on the
 * thread that completes the request. It then uses the shared dispatcher context to raise either
 * RequestFailed or the matching Completed event with a null sender. Handlers can therefore touch
 * UI objects, while the callback thread waits until they have finished.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;
using Valnebex.Web.Silverlight.Core.System;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.System.Errors;


namespace Valnebex.Web.Silverlight.Core.Services.GroupsTree
{
    public static class GroupsTreeService
    {
        /// <summary>
        /// Shared by both callbacks; Send runs the given delegate synchronously on the dispatcher's
        /// thread.
        /// </summary>
        private static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();

        public static event EventHandler<RequestFailedEventArgs> RequestFailed;

        public static event EventHandler<RequestGroupsEventArgs> RequestGroupsCompleted;

        public static event EventHandler<RequestGroupDevicesEventArgs> RequestGroupDevicesCompleted;

        public static void RequestGetListOfGroups()
        {
            // The path is appended directly after BasicUrl with no separator, so BasicUrl must
            // already end with one.
            string requestUrl = string.Format("{0}list-groups", SourceHost.BasicUrl);
            HttpWebRequest request = HttpWebRequest.Create(requestUrl) as HttpWebRequest;
            request.BeginGetResponse(OnReplyGetListOfGroups, request);
        }

        public static void RequestGetGroupDevices(string sGroupUri)
        {
          // A null group URI is sent as an empty value, and escaping keeps characters such as
          // spaces or ampersands inside the query value, e.g. "a b&c" becomes "a%20b%26c".
          string requestUrl = string.Format("{0}list-group-devices?groupuri={1}", SourceHost.BasicUrl, Uri.EscapeDataString(sGroupUri ?? string.Empty));
          HttpWebRequest request = HttpWebRequest.Create(requestUrl) as HttpWebRequest;
          request.BeginGetResponse(OnReplyGetListOfGroupDevices, request);
        }

        private static void OnReplyGetListOfGroups(IAsyncResult result)
        {
            string stringResponse = ResponseHelper.GetResponseString(result);

            GetListOfGroupsResponseData response = ResponseHelper.GetResponseFromString(stringResponse, typeof(GetListOfGroupsResponseData)) as GetListOfGroupsResponseData;

            // A reply that does not deserialize into the expected type gives null, and its failure
            // header then comes from an error response built from an empty string; a parsed reply
            // with a non-success result passes its own header on.
            if (response == null || response.Header.Result != (int)ResultHeader.Success)
            {
                _synchronizationContext.Send(delegate(object state)
                {
                    RaiseRequestFailed(RequestFailedEventArgs.Create(response == null ? ResponseHelper.CreateErrorResponse(string.Empty).Header : response.Header));
                }, null);
                return;
            }

            _synchronizationContext.Send(delegate(object state)
            {
                RaiseRequestGetListOfGroupsCompleted(new RequestGroupsEventArgs(response.Data.ClusterCollection));

            }, null);
        }

        private static void OnReplyGetListOfGroupDevices(IAsyncResult result)
        {
          string stringResponse = ResponseHelper.GetResponseString(result);

          // Uses the same failure rule as the groups callback, and on success hands
          // response.Data.Devices to the completed event.
          GetListOfGroupDevicesResponseData response = ResponseHelper.GetResponseFromString(stringResponse, typeof(GetListOfGroupDevicesResponseData)) as GetListOfGroupDevicesResponseData;

          if (response == null || response.Header.Result != (int)ResultHeader.Success)
          {
            _synchronizationContext.Send(delegate(object state)
            {
              RaiseRequestFailed(RequestFailedEventArgs.Create(response == null ? ResponseHelper.CreateErrorResponse(string.Empty).Header : response.Header));
            }, null);
            return;
          }

          _synchronizationContext.Send(delegate(object state)
          {
            RaiseRequestGetListOfGroupDevicesCompleted(new RequestGroupDevicesEventArgs(response.Data.Devices));

          }, null);
        }

        /// <summary>
        /// The events are static, so handlers receive null as the sender; with no subscribers the
        /// result is dropped.
        /// </summary>
        private static void RaiseRequestFailed(RequestFailedEventArgs e)
        {
            if (RequestFailed != null)
                RequestFailed(null, e);
        }

        private static void RaiseRequestGetListOfGroupsCompleted(RequestGroupsEventArgs e)
        {
            if (RequestGroupsCompleted != null)
                RequestGroupsCompleted(null, e);
        }

        private static void RaiseRequestGetListOfGroupDevicesCompleted(RequestGroupDevicesEventArgs e)
        {
          if (RequestGroupDevicesCompleted != null)
            RequestGroupDevicesCompleted(null, e);
        }
    }
}

/*
 * Static client for a live-tree HTTP service. RequestSitesAsynchronous and
 * RequestSiteDevicesAsynchronous start web requests against SourceHost.BasicUrl, and their
 * completion callbacks read the reply, parse it through ResponseHelper and raise one of three
 * static events. Every parsed reply ends in either a success event or RequestFailed, because a
 * reply that doesn't parse is swapped for a header with result 255. Events are raised through the
 * shared dispatcher synchronization context, not directly on the callback's thread.
 */
namespace Valnebex.Web.Silverlight.Core.Services.LiveTree
{
    using global::System;
    using global::System.Net;

    using ServiceModel;

    using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

    /// <summary>
    ///  This class is the actual implementation of the live tree service
    /// </summary>
    public static class LiveTreeService
    {
        /// <summary>
        ///  This will raise the request succeded event, passing in the associated data.
        /// </summary>
        public static event EventHandler<RequestLiveSitesAsyncEventArgs> RequestSitesCompleted;

        /// <summary>
        ///  This will raise the request succeded event, passing in the associated data.
        /// </summary>
        public static event EventHandler<RequestLiveSiteDevicesAsyncEventArgs> RequestDevicesCompleted;

        /// <summary>
        /// This will raise when the request failes, passing any relevent data
        /// </summary>
        public static event EventHandler<RequestFailedEventArgs> RequestFailed;

        /// <summary>
        ///  Request a list of sites asynchronously. It will call RaiseRequestSitesCompleted when done.
        /// </summary>
        public static void RequestSitesAsynchronous()
        {
            // The text is appended straight after BasicUrl, so BasicUrl must already end with
            // whatever separator the path needs.
            string request = string.Format("{0}list-sites", SourceHost.BasicUrl);

            var httpEwbRequest = (HttpWebRequest)WebRequest.Create(request);
            // The request is passed as the state object so the callback can complete it through
            // ResponseHelper.GetResponseString. Nothing is read here, and the method returns at
            // once.
            httpEwbRequest.BeginGetResponse(HttpWebRequest_RequestSitesCompleted, httpEwbRequest);
        }

        /// <summary>
        /// Request a list of devices asynchronously. It will call RaiseRequestDevicesCompleted when done.
        /// </summary>
        /// <param name="name">siteName</param>
        /// <param name="id">Optional paramater that will be returned on the completed event to help identify the request.</param>
        public static void RequestSiteDevicesAsynchronous(string name, ulong id)
        {
            // A null name becomes empty and the name is percent-escaped, so "North Gate" becomes
            // North%20Gate. The id goes into the context parameter and is read back from
            // Header.Context in the reply.
            string request = string.Format(
                                    "{0}list-devices?sitename={1}&context={2}", SourceHost.BasicUrl, Uri.EscapeDataString(name ?? string.Empty), id);
            var httpEwbRequest = (HttpWebRequest)WebRequest.Create(request);
            httpEwbRequest.BeginGetResponse(HttpWebRequest_RequestDevicesCompleted, httpEwbRequest);
        }

        /// <summary>
        /// Parses a reply string supplied directly instead of reading one from a web response, then
        /// follows the same failure and success path as HttpWebRequest_RequestSitesCompleted.
        /// </summary>
        private static void GetListOfSitesTestReply(string sReply)
        {
            var serviceResponse =
                ResponseHelper.GetResponseFromString(sReply, typeof(GetListOfSitesRespose)) as GetListOfSitesRespose;

            // A reply that fails to parse, or isn't a GetListOfSitesRespose, arrives here as null.
            // It is replaced by a header with result 255, so the single non-zero check below sends
            // it to RequestFailed.
            if (serviceResponse == null)
            {
                serviceResponse = new GetListOfSitesRespose()
                {
                    Header = new Header()
                    {
                        Result = 255,
                        Description = "Failed to retrieve list of sites"
                    }
                };
            }

            if (serviceResponse.Header.Result != 0)
            {
                // Send raises the event synchronously through the dispatcher context, and the
                // return keeps the success event from also firing.
                _synchronizationContext.Send(a =>
                    RaiseRequestFailed(RequestFailedEventArgs.Create(serviceResponse.Header)), null);
                return;
            }

            _synchronizationContext.Send(a =>
                                         RaiseRequestSitesCompleted(
                                             new RequestLiveSitesAsyncEventArgs(serviceResponse.Data.Sites)),
                                         null);
        }

        /// <summary>
        /// Device counterpart of GetListOfSitesTestReply, parsing the supplied string as a
        /// GetDeviceListResponse.
        /// </summary>
        private static void GetListOfDevicesTestReply(string sReply)
        {
            var serviceResponse =
                ResponseHelper.GetResponseFromString(sReply, typeof(GetDeviceListResponse)) as GetDeviceListResponse;

            if (serviceResponse == null)
            {
                serviceResponse = new GetDeviceListResponse()
                {
                    Header = new Header()
                    {
                        Result = 255,
                        Description = "Failed to retrieve list of devices"
                    }
                };
            }

            if (serviceResponse.Header.Result != 0)
            {
                _synchronizationContext.Send(a => RaiseRequestFailed(RequestFailedEventArgs.Create(serviceResponse.Header)), null);
                return;
            }

            // Header.Context is cast to ulong to hand back the id given to
            // RequestSiteDevicesAsynchronous, so a subscriber can match this reply to its request.
            _synchronizationContext.Send(a => RaiseRequestDevicesCompleted(new RequestLiveSiteDevicesAsyncEventArgs(serviceResponse.Data.Devices, (ulong)serviceResponse.Header.Context)), null);
        }

        /// <summary>
        /// Completion callback for BeginGetResponse. GetResponseString turns the IAsyncResult into
        /// the body text, which is then handled exactly as in GetListOfSitesTestReply.
        /// </summary>
        static void HttpWebRequest_RequestSitesCompleted(IAsyncResult result)
        {
            string sReply = ResponseHelper.GetResponseString(result);

            var serviceResponse =
                ResponseHelper.GetResponseFromString(sReply, typeof(GetListOfSitesRespose)) as GetListOfSitesRespose;

            if (serviceResponse == null)
            {
                serviceResponse = new GetListOfSitesRespose()
                {
                    Header = new Header()
                    {
                        Result = 255,
                        Description = "Failed to retrieve list of sites."
                    }
                };
            }

            if (serviceResponse.Header.Result != 0)
            {
                _synchronizationContext.Send(a => RaiseRequestFailed(RequestFailedEventArgs.Create(serviceResponse.Header)), null);
                return;
            }

            _synchronizationContext.Send(a => RaiseRequestSitesCompleted(new RequestLiveSitesAsyncEventArgs(serviceResponse.Data.Sites)), null);
        }

        /// <summary>
        /// Device-list callback. It reads the body the same way and handles it as
        /// GetListOfDevicesTestReply does.
        /// </summary>
        static void HttpWebRequest_RequestDevicesCompleted(IAsyncResult result)
        {
            string sReply = ResponseHelper.GetResponseString(result);

            var serviceResponse =
                ResponseHelper.GetResponseFromString(sReply, typeof(GetDeviceListResponse)) as GetDeviceListResponse;

            if (serviceResponse == null)
            {
                serviceResponse = new GetDeviceListResponse()
                {
                    Header = new Header()
                    {
                        Result = 255,
                        Description = "Failed to retrieve list of devices"
                    }
                };
            }

            if (serviceResponse.Header.Result != 0)
            {
                _synchronizationContext.Send(a => RaiseRequestFailed(RequestFailedEventArgs.Create(serviceResponse.Header)), null);
                return;
            }

            _synchronizationContext.Send(a => RaiseRequestDevicesCompleted(new RequestLiveSiteDevicesAsyncEventArgs(serviceResponse.Data.Devices, (ulong)serviceResponse.Header.Context)), null);
        }

        static void RaiseRequestSitesCompleted(RequestLiveSitesAsyncEventArgs e)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null check and the call can't cause a null invocation. The sender is null because
            // the class is static.
            var temp = RequestSitesCompleted;
            if (temp != null)
            {
                temp(null, e);
            }
        }

        static void RaiseRequestDevicesCompleted(RequestLiveSiteDevicesAsyncEventArgs e)
        {
            var temp = RequestDevicesCompleted;
            if (temp != null)
            {
                temp(null, e);
            }
        }

        static void RaiseRequestFailed(RequestFailedEventArgs e)
        {
            var temp = RequestFailed;
            if (temp != null)
            {
                temp(null, e);
            }
        }

        /// <summary>
        /// Created once when the type initializes and shared by every callback, so all three events
        /// are raised through this one context.
        /// </summary>
        static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();
    }
}

/*
 * Loads the levels of the playback tree (sites, databases, transmitter sites and devices) and
 * reports each result through static events. Only the site list goes over HTTP. The other three
 * requests build a fixed XML reply locally, echo the requested id as the header context, and feed
 * the reply to a matching parser. Each parser deserializes the reply into a typed response and
 * raises the matching completed event when the header result is 0, or RequestFailed otherwise,
 * always through one shared synchronization context. Handlers must be attached before a request is
 * made, because a result raised while no handler is subscribed is dropped.
 */
using System;
using System.Net;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Services.PlaybackTree
{
    #region PlaybackService (1) 

    public static class PlaybackTreeService
    {
        #region Fields (1) 

        /// <summary>
        /// Created once with the class and shared by every reply path, so handlers are called
        /// through the dispatcher this context wraps rather than directly on the thread that parsed
        /// the reply.
        /// </summary>
        private static DispatcherSynchronizationContext _synchronizationContext = new DispatcherSynchronizationContext();
        #endregion Fields 
        #region Events (5) 

        /// <summary>
        /// The same failure event serves every request kind, and its data is built from the reply
        /// header alone.
        /// </summary>
        public static event EventHandler<RequestFailedEventArgs> RequestFailed;
        public static event EventHandler<RequestPlaybackTreeSitesAsyncEventArgs> RequestPlaybackSitesCompleted;
        public static event EventHandler<RequestPlaybackSiteDatabasesAsyncEventArgs> RequestPlaybackDatabasesCompleted;
        public static event EventHandler<RequestPlaybackTreeTxSitesAsyncEventArgs> RequestPlaybackTxSitesCompleted;
        public static event EventHandler<RequestPlaybackTreeDevicesAsyncEventArgs> RequestPlaybackDevicesCompleted;
        #endregion Events 

        #region Methods (12) 

        // Public Methods (4) 

        public static void RequestPlaybackSitesAsynchronous()
        {
            // The path is appended with no separator, so BasicUrl must end with one; a base ending
            // in '/api/' gives '.../api/list-playback-sites'.
            var uriBuilder = string.Format("{0}list-playback-sites", SourceHost.BasicUrl);
            var request = (HttpWebRequest)WebRequest.Create(uriBuilder);
            // The request travels as the async state to HttpWebRequest_RequestSitesCompleted; this
            // method returns at once, and the result arrives later through the events.
            request.BeginGetResponse(HttpWebRequest_RequestSitesCompleted, request);
        }

        // Get Databases List
        public static void RequestPlaybackDatabasesAsynchronous(ulong siteId)
        {
            // No request is sent: a success reply listing four databases is built here, with the
            // site id as the header context, and parsed straight away.
            var replyString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
            replyString += "<Response>";
                replyString += "<Header>";
                replyString += "<Result>0</Result>";
                replyString += "<Description>OK</Description>";
                replyString += string.Format("<Context>{0}</Context>", siteId);
                replyString += "</Header>";
                replyString += "<Data>";
                    replyString += "<Databases>";
                    replyString += "<Database Name=\"Database_1\" IsArchive=\"true\"   ID=\"1\" />";
                    replyString += "<Database Name=\"Database_2\" IsArchive=\"true\"   ID=\"2\" />";
                    replyString += "<Database Name=\"Database_3\" IsArchive=\"false\"  ID=\"3\" />";
                    replyString += "<Database Name=\"Database_4\" IsArchive=\"false\"  ID=\"2\" />";
                    replyString += "</Databases>";
                replyString += "</Data>";
            replyString += "</Response>";
            GetListOfPlaybackDatabasesTestReply(replyString);
        }

        // Get Tx Sites List
        public static void RequestPlaybackTxSitesAsynchronous(ulong databaseId)
        {
            // Same canned pattern as the databases request: four transmitter sites, with the
            // database id echoed as the context.
            var replyString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
            replyString += "<Response>";
            replyString += "<Header>";
            replyString += "<Result>0</Result>";
            replyString += "<Description>OK</Description>";
            replyString += string.Format("<Context>{0}</Context>", databaseId);
            replyString += "</Header>";
            replyString += "<Data>";
            replyString += "<TxSites>";
            replyString += "<TxSite Name=\"TxSite_1\" ID=\"1\" />";
            replyString += "<TxSite Name=\"TxSite_2\" ID=\"2\" />";
            replyString += "<TxSite Name=\"TxSite_3\" ID=\"3\" />";
            replyString += "<TxSite Name=\"TxSite_4\" ID=\"2\" />";
            replyString += "</TxSites>";
            replyString += "</Data>";
            replyString += "</Response>";
            GetListOfPlaybackTxSitesTestReply(replyString);
        }

        // Get Playback Devices List
        public static void RequestPlaybackDevicesAsynchronous(ulong txSiteId)
        {
            // Canned reply listing two PlaybackCamera entries and one PlaybackMicrophone entry,
            // with the transmitter site id as the context.
            var replyString = "<?xml version=\"1.0\" encoding=\"utf-8\" ?>";
            replyString += "<Response>";
            replyString += "<Header>";
            replyString += "<Result>0</Result>";
            replyString += "<Description>OK</Description>";
            replyString += string.Format("<Context>{0}</Context>", txSiteId);
            replyString += "</Header>";
            replyString += "<Data>";
            replyString += "<PlaybackDevices>";
            replyString += "<PlaybackCamera Name=\"Camera_1\" Uri=\"/Kollector_1/Camera_1\" />";
            replyString += "<PlaybackCamera Name=\"Camera_2\" Uri=\"/Kollector_1/Camera_2\" />";
            replyString += "<PlaybackMicrophone Name=\"Microphone_1\" Uri=\"/Kollector_1/Microphone_1\"/>";
            replyString += "</PlaybackDevices>";
            replyString += "</Data>";
            replyString += "</Response>";
            GetListOfPlaybackDevicesTestReply(replyString);
        }

        // Private Methods (8) 

        private static void GetListOfPlaybackSitesTestReply(string sReply)
        {
            // Turns a sites reply string into a completed or failed event depending on the header
            // result; the site list carries no context id.
            var response = (GetListOfPlaybackSitesRespose)ResponseHelper.GetResponseFromString(sReply,
                                                                typeof(GetListOfPlaybackSitesRespose));

            // Result 0 is the only success code; any other value is passed on as a failure with
            // the header's details.
            if (response.Header.Result == 0)
            {
                // notify serialization succeeded
                _synchronizationContext.Send(a => RaiseRequestSitesCompleted(
                    new RequestPlaybackTreeSitesAsyncEventArgs(response.Data.Sites)), null);
            }
            else
            {
                // notify serialization failed
                _synchronizationContext.Send(
                    a => RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header)), null);
            }
        }

        private static void GetListOfPlaybackDatabasesTestReply(string sReply)
        {
            // The header context, echoed from the requested site id, is cast to ulong and passed
            // on so handlers can match the database list to its site; a canned reply built for
            // site 7 yields an event carrying site id 7.
            var response = (GetListOfPlaybackDatabasesRespose)ResponseHelper.GetResponseFromString(sReply,
                typeof(GetListOfPlaybackDatabasesRespose));

            if (response.Header.Result == 0)
            {
                // notify serialization succeeded
                _synchronizationContext.Send(a => RaiseRequestDatabasesCompleted(
                    new RequestPlaybackSiteDatabasesAsyncEventArgs(
                        response.Data.Databases, (ulong)response.Header.Context)), null);
            }
            else
            {
                // notify serialization failed
                _synchronizationContext.Send(
                    a => RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header)), null);
            }
        }

        private static void GetListOfPlaybackTxSitesTestReply(string sReply)
        {
            // Same flow as the database parser, but the database id from the context is attached
            // to the transmitter site list.
            var response = (GetListOfPlaybackTxSitesRespose)ResponseHelper.GetResponseFromString(sReply,
                                                                typeof(GetListOfPlaybackTxSitesRespose));

            if (response.Header.Result == 0)
            {
                // notify serialization succeeded
                _synchronizationContext.Send(a => RaiseRequestTxSitesCompleted(
                    new RequestPlaybackTreeTxSitesAsyncEventArgs(
                        response.Data.TxSites, (ulong)response.Header.Context)), null);
            }
            else
            {
                // notify serialization failed
                _synchronizationContext.Send(
                    a => RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header)), null);
            }
        }

        private static void GetListOfPlaybackDevicesTestReply(string sReply)
        {
            // Same flow again, attaching the transmitter site id from the context to the device
            // list.
            var response = (GetListOfPlaybackDevicesRespose)ResponseHelper.GetResponseFromString(sReply,
                                                                typeof(GetListOfPlaybackDevicesRespose));

            if (response.Header.Result == 0)
            {
                // notify serialization succeeded
                _synchronizationContext.Send(a => RaiseRequestDevicesCompleted(
                    new RequestPlaybackTreeDevicesAsyncEventArgs(
                        response.Data.PlaybackDevices, (ulong)response.Header.Context)), null);
            }
            else
            {
                // notify serialization failed
                _synchronizationContext.Send(
                    a => RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header)), null);
            }
        }


        /// <summary>
        /// Completion callback for the HTTP site request, run once the response is ready; it reads
        /// the body as text and parses it as a sites reply.
        /// </summary>
        private static void HttpWebRequest_RequestSitesCompleted(IAsyncResult result)
        {
            var replyString = ResponseHelper.GetResponseString(result);
            // 'as' is used instead of a cast, so a null or differently typed result becomes null
            // and takes the failure branch instead of throwing here.
            var response = ResponseHelper.GetResponseFromString(replyString,
                                                                typeof(GetListOfPlaybackSitesRespose)) as
                           GetListOfPlaybackSitesRespose;

            if (response != null && response.Header.Result == 0)
            {
                // notify serialization succeeded
                _synchronizationContext.Send(a => RaiseRequestSitesCompleted(
                    new RequestPlaybackTreeSitesAsyncEventArgs(response.Data.Sites)), null);
            }
            else
            {
                // notify serialization failed
                _synchronizationContext.Send(
                    a =>
                    {
                        // With no parsed response there is no header to report, so an error header
                        // built by ResponseHelper.CreateErrorResponse is reported instead.
                        if (response == null)
                            RaiseRequestFailed(RequestFailedEventArgs.Create(
                            ResponseHelper.CreateErrorResponse(string.Empty).Header));
                        else
                            RaiseRequestFailed(RequestFailedEventArgs.Create(response.Header));
                    }, null);
            }
        }

        /// <summary>
        /// The raise helpers pass a null sender, because the service is static, and drop the event
        /// when no handler is attached.
        /// </summary>
        private static void RaiseRequestSitesCompleted(RequestPlaybackTreeSitesAsyncEventArgs e)
        {
            if(RequestPlaybackSitesCompleted!=null)
                RequestPlaybackSitesCompleted(null, e);
        }

        private static void RaiseRequestFailed(RequestFailedEventArgs e)
        {
            if (RequestFailed != null)
                RequestFailed(null, e);
        }

        private static void RaiseRequestDatabasesCompleted(RequestPlaybackSiteDatabasesAsyncEventArgs e)
        {
            if (RequestPlaybackDatabasesCompleted != null)
                RequestPlaybackDatabasesCompleted(null, e);
        }

        private static void RaiseRequestTxSitesCompleted(RequestPlaybackTreeTxSitesAsyncEventArgs e)
        {
            if (RequestPlaybackTxSitesCompleted != null)
                RequestPlaybackTxSitesCompleted(null, e);
        }

        private static void RaiseRequestDevicesCompleted(RequestPlaybackTreeDevicesAsyncEventArgs e)
        {
            if (RequestPlaybackDevicesCompleted != null)
                RequestPlaybackDevicesCompleted(null, e);
        }
        #endregion Methods 
    }
    #endregion PlaybackService 
}

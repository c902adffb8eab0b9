/*
 * Sends play and pause requests for a playback stream as GET URLs built on SourceHost.BasicUrl,
 * without waiting for the reply. Send starts each request asynchronously, and its callback checks
 * the reply with IsReplyOk. It then raises PlayCompleted or PauseCompleted with the success flag
 * and the request's own arguments, so a handler can match a reply to its stream. The returned bool
 * only tells whether the request was started, not whether the server accepted it.
 */
using System;
using System.Net;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Services.PlaybackVideo
{
    /// <summary>
    /// Plays (at a step and speed, from a time) and pauses a running playback stream, named by its
    /// stream context. The replies raise PlayCompleted and PauseCompleted.
    /// </summary>
    public static class PlaybackVideoService
    {
        public delegate void PlayCompletedEventHandler(bool bSuccess, ulong nDeviceContext, int nPlayStep, uint nPlaySpeed);

        public delegate void PauseCompletedEventHandler(bool bSuccess, ulong nDeviceContext);

        public static event PlayCompletedEventHandler PlayCompleted;

        public static event PauseCompletedEventHandler PauseCompleted;

        /// <summary>
        /// Plays the stream with the step (negative backwards) and speed (percent), from the time
        /// stamp of the last frame shown. False when the request could not be sent.
        /// </summary>
        public static bool RequestChangePlaybackSpeed(ulong nDeviceContext, int nPlayStep, uint nPlaySpeed, ulong nTimeStamp)
        {
            // BasicUrl is joined with no separator added; for example context 7, step -1, speed
            // 500 and time 1200 give
            // play-playback-stream?streamcontext=7&playstep=-1&playspeed=500&time=1200 after it.
            string sRequest = string.Format("{0}play-playback-stream?streamcontext={1}&playstep={2}&playspeed={3}&time={4}",
                SourceHost.BasicUrl, nDeviceContext, nPlayStep, nPlaySpeed, nTimeStamp);
            return Send(sRequest, result =>
            {
                bool bSuccess = IsReplyOk(result, "RequestChangePlaybackSpeed");
                // The handler is copied to a local before the null check, so an unsubscribe on
                // another thread between the check and the call cannot leave it null.
                PlayCompletedEventHandler handler = PlayCompleted;
                if (handler != null)
                    handler(bSuccess, nDeviceContext, nPlayStep, nPlaySpeed);
            });
        }

        public static bool RequestPausePlayback(ulong nDeviceContext)
        {
            string sRequest = string.Format("{0}pause-playback-stream?streamcontext={1}", SourceHost.BasicUrl, nDeviceContext);
            return Send(sRequest, result =>
            {
                bool bSuccess = IsReplyOk(result, "RequestPausePlayback");
                PauseCompletedEventHandler handler = PauseCompleted;
                if (handler != null)
                    handler(bSuccess, nDeviceContext);
            });
        }

        private static bool Send(string sRequest, AsyncCallback callback)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sRequest);
            try
            {
                request.BeginGetResponse(callback, request);
            }
            catch (Exception e)
            {
                LogService.LogError("PlaybackVideoService: " + e.Message);
                return false;
            }
            return true;
        }

        private static bool IsReplyOk(IAsyncResult result, string sRequestName)
        {
            // A reply that IsResponseOk rejects is logged with its header description and reported
            // as a failure.
            Response response = ResponseHelper.GetResponseFromString(ResponseHelper.GetResponseString(result));
            if (!ResponseHelper.IsResponseOk(response))
            {
                LogService.LogError(string.Format("PlaybackVideoService::{0}: {1}", sRequestName, response.Header.Description));
                return false;
            }
            return true;
        }
    }
}

/*
 * Reports, from one background thread, how many frames each registered video stream has shown by
 * POSTing an ack URI to the server. Register, HandleNewDisplayedFrame and Unregister edit a shared
 * list under a lock on it, while the thread snapshots that list into a query string, has the
 * dispatcher context send it, then sleeps for the wait span or until woken. The completion
 * callback sums time spent on failed acks and, past 40 seconds, flags the main view model that the
 * server is down.
 */
namespace Valnebex.Web.Silverlight.Core.Services.Ack
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Net;
    using global::System.Threading;
    using global::System.Windows.Threading;
    using Valnebex.Web.Silverlight.Core.AppModel;
    using Valnebex.Web.Silverlight.Core.Data;
    using Valnebex.Web.Silverlight.Core.Services.Logs;
    using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

    /// <summary>
    /// The ack transfer service for video streams.
    /// </summary>
    public class StreamsAckManagementService
    {
        #region Data members

        /// <summary>
        /// Stream description for ack management.
        /// </summary>
        private class StreamAck
        {
            /// <summary>
            /// Gets or sets the context ID.
            /// </summary>
            public ulong ContextID { get; set; }

            /// <summary>
            /// Gets or sets the displayed frames count.
            /// </summary>
            public ulong DisplayedFrames { get; set; }

            /// <summary>
            /// Gets or sets the pending frames count.
            /// </summary>
            public ulong PendingFrames { get; set; }
        }

        private static Core.DispatcherSynchronizationContext _dispatcherContext = new Core.DispatcherSynchronizationContext();

        /// <summary>
        /// Milliseconds the thread sleeps between acks unless woken; Register and Unregister switch
        /// it between the two constants below.
        /// </summary>
        private int _nWaitSpan;
        private bool _bRunning;
        private Thread _ackThread;
        private AutoResetEvent _threadEvent;
        private List<StreamAck> _streamsToAck;

        /// <summary>
        /// 60000 ms while no stream is registered, 500 ms with at least one, so watched streams are
        /// reported about twice a second.
        /// </summary>
        private const int _waitSpanNoCameras = 60000;
        private const int _waitSpanWithCameras = 500;

        #endregion

        #region Singleton

        /// <summary>
        /// Streams ack management service instance.
        /// </summary>
        private static StreamsAckManagementService s_Instance;

        /// <summary>
        /// Singleton access.
        /// </summary>
        public static StreamsAckManagementService Instance
        {
            get
            {
                // The lock on the type makes the null check and the creation one step, so racing
                // callers never start two ack threads.
                lock (typeof(StreamsAckManagementService))
                {
                    if (s_Instance == null)
                    {
                        s_Instance = new StreamsAckManagementService();
                    }

                    return s_Instance;
                }
            }
        }

        /// <summary>
        /// Singleton shutdown point.
        /// </summary>
        public static void Destroy()
        {
            lock (typeof(StreamsAckManagementService))
            {
                if (s_Instance != null)
                {
                    // Stopping the thread before clearing the field means the next Instance access
                    // builds a fresh service with a new thread.
                    s_Instance.Terminate();
                    s_Instance = null;
                }
            }
        }

        /// <summary>
        /// Total round-trip time of failed acks since the last good one; a good response resets it
        /// to zero.
        /// </summary>
        private TimeSpan _timeWithNoAckResponse = TimeSpan.FromMilliseconds(0);

        /// <summary>
        /// Private constructor.
        /// </summary>
        private StreamsAckManagementService()
        {
            _streamsToAck = new List<StreamAck>();
            _threadEvent = new AutoResetEvent(false);
            _nWaitSpan = _waitSpanNoCameras;
            _bRunning = true;
            _ackThread = new Thread(AckThreadProc);
            // The thread starts inside the constructor, so reading Instance begins sending acks
            // right away and then every 60 seconds while no stream is registered.
            _ackThread.Start();
        }

        /// <summary>
        /// Shutdown.
        /// </summary>
        private void Terminate()
        {
            lock (this)
            {
                _bRunning = false;
                // Clearing _bRunning and then waking the thread lets it leave its wait and exit
                // the loop instead of sleeping out the span.
                _threadEvent.Set();
                if (_ackThread != null && _ackThread.ThreadState == ThreadState.Running)
                {
                    _ackThread.Join();
                }
            }
        }

        #endregion

        /// <summary>
        /// Ack thread procedure.
        /// </summary>
        private void AckThreadProc()
        {
            while (_bRunning)
            {
                string uri;
                lock (_streamsToAck)
                {
                    // Example with two streams: BasicUrl +
                    // "ack?numberofstreams=2&stream1_context=7&stream1_parsed=3&stream1_pending=1&stream2_context=...";
                    // stream numbers are 1-based and the parsed field carries DisplayedFrames.
                    uri = string.Format("{0}ack?numberofstreams={1}", SourceHost.BasicUrl, _streamsToAck.Count);
                    for (int nIdx = 1; nIdx <= _streamsToAck.Count; nIdx++)
                    {
                        StreamAck streamAck = _streamsToAck[nIdx - 1];
                        uri += "&";
                        uri += string.Format("stream{0}_context={1}", nIdx, streamAck.ContextID);
                        uri += "&";
                        uri += string.Format("stream{0}_parsed={1}", nIdx, streamAck.DisplayedFrames);
                        uri += "&";
                        uri += string.Format("stream{0}_pending={1}", nIdx, streamAck.PendingFrames);
                        // Zeroing after each report makes DisplayedFrames a count since the last
                        // ack, while PendingFrames keeps its latest value until the next frame
                        // updates it.
                        streamAck.DisplayedFrames = 0;
                    }
                }

                // Wait until '_threadEvent' is received or for 'nWaitSpan'
                _dispatcherContext.Post(a =>
                    {
                        // The URI is captured as built under the lock; the request itself is
                        // created and begun on the dispatcher context, not on this thread.
                        var request = WebRequest.Create(uri) as HttpWebRequest;
                        request.Method = "POST";

                        // Request and send time travel as the async state, which the callback
                        // unpacks by position: index 0 the request, index 1 the time.
                        request.BeginGetResponse(HttpWebRequest_AckRequestCompleted, new object[] { request, DateTime.Now });
                    },
                    null);

                // Register and a failed ack both Set the event, so the next ack goes out at once
                // instead of after the full span.
                _threadEvent.WaitOne(_nWaitSpan);
                _threadEvent.Reset();
            }
        }

        private void HttpWebRequest_AckRequestCompleted(IAsyncResult result)
        {
            string strResponse = string.Empty;
            var state = result.AsyncState as object[];
            var request = state[0] as HttpWebRequest;

            var timeAtRequest = (DateTime)state[1];

            strResponse = ResponseHelper.GetResponseString(request, result);

            // Got back an exception stack trace
            Response responseGot = ResponseHelper.GetResponseFromString(strResponse);
            if (false == ResponseHelper.IsResponseOk(responseGot))
            {
                LogService.LogError("HttpWebRequest_AckRequestCompleted: Got bad response - " + strResponse);
                var timeDiff = DateTime.Now - timeAtRequest;

                // Only each failed request's own round-trip time is added, so with 5-second
                // failures the total passes 40 seconds on the ninth: 9 × 5 = 45.
                this._timeWithNoAckResponse += timeDiff;

                this._threadEvent.Set();
                CheckServerStatus();
                return;
            }

            LogService.LogInfo("HttpWebRequest_AckRequestCompleted: Response is ok");

            // Reset the counting...
            this._timeWithNoAckResponse = TimeSpan.FromMilliseconds(0);
        }

        private void CheckServerStatus()
        {
            // Strictly more than 40 seconds is needed; a total of exactly 40.0 does not flag the
            // server.
            if (this._timeWithNoAckResponse.TotalSeconds > 40)
            {
                var mainViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel as MainViewModel;
                if (mainViewModel != null)
                {
                    // The flag is set by a post to the dispatcher context rather than directly
                    // from the callback's thread.
                    _dispatcherContext.Post(
                        a => { mainViewModel.IsServerDown = true; },
                        null);
                }
            }
        }

        /// <summary>
        /// Registers a stream.
        /// </summary>
        /// <param name="nContextID">Context ID.</param>
        /// <returns>The result</returns>
        public bool Register(ulong nContextID)
        {
            StreamAck streamAck = null;
            lock (_streamsToAck)
            {
                foreach (StreamAck streamAckTest in _streamsToAck)
                {
                    if (streamAckTest.ContextID == nContextID)
                    {
                        // A context ID already in the list is refused with false, leaving its
                        // counters untouched.
                        return false;
                    }
                }

                streamAck = new StreamAck { ContextID = nContextID };
                _streamsToAck.Add(streamAck);
                // The first stream drops the wait to 500 ms and wakes the thread, so its first ack
                // goes out without sitting through a 60-second sleep.
                _nWaitSpan = _waitSpanWithCameras;
                _threadEvent.Set();
            }

            return true;
        }

        /// <summary>
        /// Sets the displayed frame count for a stream.
        /// </summary>
        /// <param name="nContextID">Context ID.</param>
        /// <param name="nPending">The frame count.</param>
        /// <returns>The result</returns>
        public bool HandleNewDisplayedFrame(ulong nContextID, ulong nPending)
        {
            StreamAck streamAck = null;
            lock (_streamsToAck)
            {
                foreach (StreamAck streamAckTest in _streamsToAck)
                {
                    if (streamAckTest.ContextID == nContextID)
                    {
                        streamAck = streamAckTest;
                        break;
                    }
                }

                if (streamAck == null)
                {
                    return false;
                }

                // Each call counts one frame; the pending figure is overwritten, not added.
                streamAck.DisplayedFrames++;
                streamAck.PendingFrames = nPending;
            }

            return true;
        }

        /// <summary>
        /// Unregisters a stream.
        /// </summary>
        /// <param name="nContextID">Context ID.</param>
        public void Unregister(ulong nContextID)
        {
            lock (_streamsToAck)
            {
                foreach (StreamAck streamAck in _streamsToAck)
                {
                    if (streamAck.ContextID == nContextID)
                    {
                        _streamsToAck.Remove(streamAck);
                        break;
                    }
                }

                // Unlike Register, no wake-up is signalled, so a new span only applies after the
                // current wait ends; removing the last stream still lets one more ack go out
                // within 500 ms.
                if (_streamsToAck.Count == 0)
                {
                    _nWaitSpan = _waitSpanNoCameras;
                }
                else
                {
                    _nWaitSpan = _waitSpanWithCameras;
                }
            }
        }
    }
}

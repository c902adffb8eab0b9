/*
 * Keeps one long-lived HTTP response open and parses it as a text-framed stream of media frames
 * and alarms, handing each one to registered handlers. Initialize issues an asynchronous GET, and
 * its callback starts a worker thread running EventsProc. The worker reads lines and blocks
 * through a shared byte buffer that ConsumeMoreBytes fills from the response stream. Each record
 * starts with a boundary line and a ContentType line, after which ReadFrame or ReadAlarm parse
 * fixed key=value headers in a set order. After 1.5 GiB of data, or too many consecutive failed
 * reads, the worker requests a new response, and the callback stops the old worker before starting
 * a new one; an AutoResetEvent lets only one worker read at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Streams;

namespace Valnebex.Web.Silverlight.Core.Events
{
    /// <summary>
    /// Process-wide singleton reached through Instance. All parsing runs on one worker thread at a
    /// time, while registration and lifecycle calls may come from any thread.
    /// </summary>
    public class EventsManager
    {
        /// <summary>
        /// Size of each read from the response stream when a line is needed, and also the cap on
        /// each read while filling a payload block.
        /// </summary>
        private const int DATA_PER_LINE = 1024;
        /// <summary>
        /// Number of consecutive failed or empty reads tolerated. Once _nReadErrors exceeds this,
        /// buffered reads throw and EventsProc requests a new session; any read that returns bytes
        /// resets the count to zero.
        /// </summary>
        private const int MAX_ERRORS_TO_BREAK = 20;

        /// <summary>
        /// Byte threshold on _nStreamPosition that triggers a new session. The constructor sets it
        /// to 1610612736, which is 1.5 * 1024^3 bytes, i.e. 1.5 GiB.
        /// </summary>
        private readonly int _positionToRestartSession;
        /// <summary>
        /// Counts every byte pulled in by ConsumeMoreBytes, including bytes still waiting in
        /// _currentBuffer, and is reset to zero each time a new worker starts.
        /// </summary>
        private long _nStreamPosition; // bytes read from the stream of data; a network stream has no Position

        /// <summary>
        /// Guarded by lock(this) in Initialize, IsActivated, GetStreamOfData and the response
        /// callback; EventsProc also writes it when the stream sends EOF and again when the worker
        /// exits.
        /// </summary>
        private State _state;
        /// <summary>
        /// Frame handlers receive only frames whose context id appears in their GetContextIds. The
        /// list object doubles as the lock for registration and for dispatch.
        /// </summary>
        private readonly List<IFrameHandler> _frameHandlers;
        private readonly List<IEventHandler> _eventHandlers;

        /// <summary>
        /// Shared by all reader methods. It is incremented on each empty read or caught exception
        /// and reset by any read that returns bytes.
        /// </summary>
        private int _nReadErrors;

        private Thread _eventsThread;
        /// <summary>
        /// Bytes already read from the response but not yet consumed as a line or payload block;
        /// only methods running on the worker thread touch it.
        /// </summary>
        private readonly List<byte> _currentBuffer = new List<byte>();

        private HttpWebResponse _httpWebResponse;
        private HttpWebRequest _currentHttpRequest;

        /// <summary>
        /// Loop condition for the worker and for the unbuffered read helpers. Terminate clears it,
        /// and so does the callback during a restart; the callback sets it again just before a new
        /// worker starts.
        /// </summary>
        private bool _bRunning;

        /// <summary>
        /// True from the moment a replacement request has been issued until its callback has
        /// stopped the old worker, so EventsProc does not request a second replacement in the
        /// meantime.
        /// </summary>
        private bool _bRestarting;
        /// <summary>
        /// Created signaled, so it works as a token. A worker takes it before reading and sets it
        /// on exit, the restart callback waits on it to know the old worker is gone, and Terminate
        /// waits on it with a timeout.
        /// </summary>
        private readonly AutoResetEvent _eventsThreadEvent = new AutoResetEvent(true);

        /// <summary>
        /// Stream of the current response. Each new worker assigns it, ConsumeMoreBytes reads from
        /// it, and Terminate closes it to stop the session.
        /// </summary>
        private global::System.IO.Stream _responseStream;

        private static EventsManager s_instance;

        private EventsManager()
        {
            _frameHandlers = new List<IFrameHandler>();
            _eventHandlers = new List<IEventHandler>();

            _positionToRestartSession = 1610612736;
        }

        public static EventsManager Instance
        {
            get
            {
                // Locking on the type object serializes creation with Destroy, so two concurrent
                // first callers cannot build two instances.
                lock (typeof(EventsManager))
                {
                    if (s_instance == null)
                    {
                        s_instance = new EventsManager();
                    }

                    return s_instance;
                }
            }
        }
        
        /// <summary>
        /// Stops the worker and any pending request through Terminate, then drops the instance; a
        /// later Instance call builds a new manager in the Deactivated state.
        /// </summary>
        public static void Destroy()
        {
            lock (typeof(EventsManager))
            {
                if (s_instance != null)
                {
                    s_instance.Terminate();
                    s_instance = null;
                }
            }
        }

        /// <summary>
        /// True only after a response has arrived. Initialize alone leaves the state at Activating
        /// until the callback runs.
        /// </summary>
        public bool IsActivated()
        {
            lock (this)
            {
                return _state == State.Activated;
            }
        }

        /// <summary>
        /// Adds a frame handler once and returns false if it is already registered, as judged by
        /// List.Contains.
        /// </summary>
        public bool Register(IFrameHandler frameHandler)
        {
            
            // This is the same lock that ReadFrame holds during dispatch, so registration waits
            // while a frame is being delivered.
            lock(_frameHandlers)
            {
                if(_frameHandlers.Contains(frameHandler))
                {
                    return false;
                }

                LogService.LogErrorInfo("EventsManager:Register: New one is - " + frameHandler);
                _frameHandlers.Add(frameHandler);
                
                return true;
            }
        }

        /// <summary>
        /// Adds an alarm handler once and returns false for a duplicate. It locks the list,
        /// matching the lock that ReadAlarm holds while delivering.
        /// </summary>
        public bool Register(IEventHandler eventHandler)
        {
            lock (_eventHandlers)
            {
                if (_eventHandlers.Contains(eventHandler))
                {
                    return false;
                }

                _eventHandlers.Add(eventHandler);

                return true;
            }                
        } 

        /// <summary>
        /// Returns false if the handler was never registered; otherwise removes it, and it receives
        /// no further frames.
        /// </summary>
        public bool Unregister(IFrameHandler frameHandler)
        {            
            lock(_frameHandlers)
            {
                if(!_frameHandlers.Contains(frameHandler))
                {
                    return false;
                }

                _frameHandlers.Remove(frameHandler);
                return true;
            }
        }

        public bool Unregister(IEventHandler eventHandler)
        {
            lock (_eventHandlers)
            {
                if (!_eventHandlers.Contains(eventHandler))
                {
                    return false;
                }

                _eventHandlers.Remove(eventHandler);
                return true;
            }            
        }

        /// <summary>
        /// Starts a session only from Deactivated and logs and returns false otherwise. A true
        /// result means the request was issued, not that the stream is open, because the response
        /// arrives later in OnReplyGetStreamOfData.
        /// </summary>
        public bool Initialize()
        {
            lock (this)
            {
                if (_state != State.Deactivated)
                {
                    LogService.LogError("EventsManager: Status is not deactivated - " + _state.ToString());
                    return false;
                }

                // Set before the request is issued, so a second Initialize made before the reply
                // arrives is refused.
                _state = State.Activating;
                return GetStreamOfData();
            }
        }

        /// <summary>
        /// Worker loop for one response, where obj is the HttpWebResponse passed by
        /// OnReplyGetStreamOfData. Each pass reads a record header and hands the body to ReadFrame
        /// or ReadAlarm, which consume the rest of that record from the same buffer.
        /// </summary>
        private void EventsProc(object obj)
        {
            byte[] bArray = null;

            string sLine;
            string sContentType;

            LogService.LogErrorInfo("EventsManager::EventsProc: Thread started");

            // Stored in the field because ConsumeMoreBytes reads from _responseStream rather than
            // from a parameter.
            _responseStream = ((HttpWebResponse)obj).GetResponseStream();
            // The position counts from zero for each new response, so the restart threshold
            // applies per session.
            _nStreamPosition = 0;

            using (global::System.IO.Stream stream = _responseStream)
            {
                // Blocks until any previous worker has released the token; the first worker gets
                // it at once because the event starts signaled.
                _eventsThreadEvent.WaitOne();
                while (_bRunning)
                {
                    // Example: after 1610612736 bytes, or after 21 consecutive failed reads, a
                    // replacement request is issued once. This worker keeps reading the old stream
                    // until the callback clears _bRunning.
                    if (_nStreamPosition >= _positionToRestartSession || _nReadErrors > MAX_ERRORS_TO_BREAK)
                    {
                        if(!_bRestarting)
                        {
                            LogService.LogErrorInfo("EventsManager::EventsProc: Restarting the session");
                            RestartSession();                            
                        }
                    }

                    try
                    {
                        bArray = ReadLineFromStream();
                    }                    
                    catch (global::System.Exception e)
                    {
                        // A failed read counts as an error and the loop starts over, so the
                        // restart check runs again before the next attempt.
                        LogService.LogError("EventsManager::EventsProc: ReadLineFromStream threw - " + e.Message);
                        _nReadErrors++;
                        continue;
                    }

                    sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
                    LogService.LogInfo("Data --> " + sLine);


                    // Any line that is not a boundary is logged and skipped. This is how the loop
                    // resynchronizes after ReadFrame or ReadAlarm give up partway through a record
                    // and leave its remaining lines in the buffer.
                    if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("--myboundry")))
                    {
                        LogService.LogError(string.Format("EventsManager::EventsProc: Receieved {0} instead of --myboundry", sLine));
                        Thread.Sleep(1);
                        continue;
                    }

                    try
                    {
                        bArray = ReadLineFromStream();
                    }
                    catch (global::System.Exception e)
                    {
                        LogService.LogError("EventsManager::EventsProc: ReadLineFromStream threw - " + e.Message);
                        _nReadErrors++;
                        continue;
                    }

                    sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
                    LogService.LogInfo("Data --> " + sLine);

                    // An EOF marker on the line after a boundary ends this worker and marks the
                    // manager deactivated; no new session is requested.
                    if(!string.IsNullOrEmpty(sLine)
                        && sLine.Contains("EOF"))
                    {
                        LogService.LogError("EventsManager::EventsProc: Recieved EOF.Ending the thread!!!");
                        _state = State.Deactivated;
                        break;
                    }

                    if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("ContentType=")))
                    {
                        LogService.LogError(string.Format("EventsManager::EventsProc: Receieved {0} instead of ContentType", sLine));
                        Thread.Sleep(1);
                        continue;
                    }

                    // Replace strips the key wherever it appears, so "ContentType=H264" becomes
                    // "H264". The remaining text must then match a case label exactly.
                    sContentType = sLine.Replace("ContentType=", "");

                    switch(sContentType)
                    {
                        // All these types share one header layout followed by a payload, so
                        // ReadFrame reads them the same way and decides per type how to deliver.
                        case "MJPEG":
                        case "H264":
                        case "MPEG":
                        case "EOS":
                        case "STREAM_END_OF_FILE":
                        case "UNSUPPORTED":
                        case "PCM":
                        // READ_FRAME has no case in ContentTypeToVideoFormat, so it reaches
                        // handlers as a video frame with VideoFormat.Unknown.
                        case "READ_FRAME":
                            ReadFrame(sContentType);
                            break;

                        case "ALARM":
                            ReadAlarm();
                            break;

                        // Unknown types are only logged here; their remaining lines are skipped by
                        // the boundary check on the following passes.
                        default:
                            LogService.LogError("EventsManager::EventsProc: Unknown video content type - " + sContentType);
                            break;
                    }
                }
            }

            // Released before taking lock(this) below, because the restart callback may hold that
            // lock while it waits for this event.
            _eventsThreadEvent.Set();
            LogService.LogErrorInfo("EventsManager::EventsProc: Thread ended");

            lock(this)
            {            
                _state = State.Deactivated;
            }            
        }

        /// <summary>
        /// Parses a frame record: lines Context=, TimeStamp=, Width=, Height=, SampleRate= and
        /// Length= in that order, one blank line, then exactly Length bytes of payload. A missing
        /// key, a parse failure or a read exception returns without delivering anything, and
        /// EventsProc skips the rest of the record.
        /// </summary>
        private void ReadFrame(string sContentType)
        {
            ulong timestamp;

            byte[] bArray = null;
            byte[] dataBuffer = null;

            long nContextId;
            int nWidth;
            int nHeight;
            int nLength;
            int nSampleRate;

            string sLine;
            string sContextId;
            string sWidth;
            string sHeight;
            string sLength;
            string sSampleRate;
            string sTimestamp;

            try
            {
                bArray = ReadLineFromStream();
            }
            catch(global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }
            
            sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLine);


            // Contains only checks that the key occurs somewhere in the line; Replace then removes
            // it, so "Context=42" yields "42" for TryParse.
            if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("Context=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Receieved {0} instead of StreamContext", sLine));
                Thread.Sleep(1);
                return;
            }

            sContextId = sLine.Replace("Context=", "");
            // Parsed as long so it can be compared with each handler's ids cast to long; it is
            // cast back to ulong for the end-of-stream and unsupported callbacks.
            if (!long.TryParse(sContextId, out nContextId))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Failed to parse stream context - {0}", sContextId));
                Thread.Sleep(1);
                return;
            }

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }
            
            sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLine);

            if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("TimeStamp=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Receieved {0} instead of TimeStamp", sLine));
                Thread.Sleep(1);
                return;
            }
            sTimestamp = sLine.Replace("TimeStamp=", "");
            // ulong.TryParse rejects a sign, so a value such as "-5" fails here and the record is
            // dropped.
            if (!ulong.TryParse(sTimestamp, out timestamp))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Failed to parse timestamp - {0}", sTimestamp));
                Thread.Sleep(1);
                return;
            }

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }
            
            sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLine);

            if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("Width=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Receieved {0} instead of Width", sLine));
                Thread.Sleep(1);
                return;
            }

            sWidth = sLine.Replace("Width=", "");
            if (!int.TryParse(sWidth, out nWidth))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Failed to parse width - {0}", sWidth));
                Thread.Sleep(1);
                return;
            }

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }
            
            sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLine);

            if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("Height=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Receieved {0} instead of Height", sLine));
                Thread.Sleep(1);
                return;
            }

            sHeight = sLine.Replace("Height=", "");
            if (!int.TryParse(sHeight, out nHeight))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Failed to parse height - {0}", sHeight));
                Thread.Sleep(1);
                return;
            }

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }
            
            sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLine);

            // SampleRate is required in every frame record, video ones included, even though only
            // PCM frames pass it on.
            if(string.IsNullOrEmpty(sLine) || !(sLine.Contains("SampleRate=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Receieved {0} instead of SampleRate", sLine));
                Thread.Sleep(1);
                return;
            }

            sSampleRate = sLine.Replace("SampleRate=", "");
            if(!int.TryParse(sSampleRate, out nSampleRate))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Failed to parse sample rate - {0}", sSampleRate));
                Thread.Sleep(1);
                return;
            }

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sLine = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLine);

            if (string.IsNullOrEmpty(sLine) || !(sLine.Contains("Length=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Receieved {0} instead of Length", sLine));
                Thread.Sleep(1);
                return;
            }

            sLength = sLine.Replace("Length=", "");
            // Negative lengths are refused because the value sizes the payload buffer. Zero is
            // allowed and yields an empty array.
            if (!int.TryParse(sLength, out nLength) || nLength < 0)
            {
                LogService.LogError(string.Format("EventsManager::ReadFrame: Failed to parse length - {0}", sLength));
                Thread.Sleep(1);
                return;
            }

            try
            {
                // Discards the blank line that separates the headers from the payload; its content
                // is not checked.
                ReadLineFromStream(); // Reading new line
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }

            try
            {
                // The payload is read before dispatch even for EOS, STREAM_END_OF_FILE and
                // UNSUPPORTED, which keeps the buffer aligned with the next record.
                dataBuffer = ReadBlockFromStream(nLength);
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadBlockFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }

            // Handlers run on the worker thread while the list lock is held, so a slow handler
            // delays reading of the stream.
            lock(_frameHandlers)
            {
                if (_frameHandlers.Count > 0)
                {
                    foreach(IFrameHandler frameHandler in _frameHandlers)
                    {
                        // There is no break after a match, so a handler that lists the same
                        // context id twice receives the frame twice.
                        foreach(var streamId in frameHandler.GetContextIds())
                        {
                            if ((long)streamId == nContextId)
                            {
                                // EOS, STREAM_END_OF_FILE and UNSUPPORTED only signal the context.
                                // PCM passes the sample rate, and every other type goes out as
                                // video with width and height.
                                switch (sContentType)
                                {
                                    case "EOS":
                                        frameHandler.OnEventEndOfStream((ulong)nContextId);
                                        break;
                                    case "STREAM_END_OF_FILE":
                                        frameHandler.OnEventEndOfFile((ulong)nContextId);
                                        break;
                                    case "UNSUPPORTED":
                                        frameHandler.OnEventUnsupportedFormat((ulong)nContextId);
                                        break;
                                    case "PCM":
                                        frameHandler.HandleNewAudioFrame(dataBuffer, nSampleRate, timestamp);
                                        break;
                                    default:
                                        frameHandler.HandleNewVideoFrame(dataBuffer, ContentTypeToVideoFormat(sContentType), timestamp, nWidth, nHeight);
                                        break;
                                }
                            }
                        }
                    }                     
                }
            }
        }

        /// <summary>
        /// Maps the wire names of video content types onto VideoFormat; any other name, READ_FRAME
        /// included, gives Unknown.
        /// </summary>
        private VideoFormat ContentTypeToVideoFormat(string sContentType)
        {

            switch(sContentType)
            {
                case "MJPEG":
                    return VideoFormat.JPEG;
                case "H264":
                    return VideoFormat.H264;
                case "MPEG":
                    return VideoFormat.MPEG;
                default:
                    return VideoFormat.Unknown;
            }
        }


        /// <summary>
        /// Parses an alarm record: AlarmType=, AlarmValue=, TimeZone=, GmtTime=, LocalTime=,
        /// SiteName=, DeviceName=, SiteUri= and DeviceUri=, then a blank line, with no payload.
        /// Each alarm goes to every registered event handler without filtering, and a failure at
        /// any line drops the alarm.
        /// </summary>
        private void ReadAlarm()
        {
            long timeZoneId, t1, t2, timeFromFiletime;

            byte[] bArray = null;

            string line;
            string sAlarmType;
            string sAlarmValue;
            string sTimeZoneId;
            string sGmtTime;
            string sLocalTime;
            string sRemoteTime;

            Alarm alarm = new Alarm();
            ulong ulAlarmType;
            ulong ulAlarmValue;

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }
            
            sAlarmType = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sAlarmType);

            if (string.IsNullOrEmpty(sAlarmType) || !(sAlarmType.Contains("AlarmType=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of AlramType", sAlarmType));
                Thread.Sleep(1);
                return;
            }

            line = sAlarmType.Replace("AlarmType=", "");
            if (!(ulong.TryParse(line, out ulAlarmType)))
            {
                LogService.LogError("EventsManager::ReadAlarm: Failed to parse alarm type");
                Thread.Sleep(1);
                return;
            }

            // The number is cast straight to AlarmType, so values with no named member still pass
            // through.
            alarm.AlarmType = (AlarmType)ulAlarmType;

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sAlarmValue = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sAlarmValue);

            if (string.IsNullOrEmpty(sAlarmValue) || !(sAlarmValue.Contains("AlarmValue=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of AlarmValue", sAlarmValue));
                Thread.Sleep(1);
                return;
            }

            line = sAlarmValue.Replace("AlarmValue=", "");
            if (!(ulong.TryParse(line, out ulAlarmValue)))
            {
                LogService.LogError("EventsManager::ReadAlarm: Failed to parse alarm type");
                Thread.Sleep(1);
                return;
            }

            alarm.AlarmValue = ulAlarmValue;

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sTimeZoneId = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sTimeZoneId);

            if (string.IsNullOrEmpty(sTimeZoneId) || !(sTimeZoneId.Contains("TimeZone=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of TimeZone", sTimeZoneId));
                Thread.Sleep(1);
                return;
            }

            line = sTimeZoneId.Replace("TimeZone=", "");
            if (!(long.TryParse(line, out timeZoneId)))
            {
                LogService.LogError("EventsManager::ReadAlarm: Failed to parse alarm type");
                Thread.Sleep(1);
                return;
            }

            alarm.TimeZoneId = timeZoneId;

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sGmtTime = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sGmtTime);

            if (string.IsNullOrEmpty(sGmtTime) || !(sGmtTime.Contains("GmtTime=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of GmtTime", sGmtTime));
                Thread.Sleep(1);
                return;
            }

            line = sGmtTime.Replace("GmtTime=", "");
            if (!(long.TryParse(line, out t1)))
            {
                LogService.LogError("EventsManager::ReadAlarm: Failed to parse alarm type");
                Thread.Sleep(1);
                return;
            }
            // The wire value is multiplied by 10000 to get 100-nanosecond file-time ticks, so it
            // is read as milliseconds. For example, 1000 becomes 10,000,000 ticks, which is one
            // second past the file-time epoch.
            timeFromFiletime = t1 * 10000;

            // The GmtTime value is converted from UTC to the machine's local time and stored as
            // LocalTime.
            alarm.LocalTime = DateTime.FromFileTimeUtc(timeFromFiletime).ToLocalTime();

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sLocalTime = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sLocalTime);

            if (string.IsNullOrEmpty(sLocalTime) || !(sLocalTime.Contains("LocalTime=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of LocalTime", sLocalTime));
                Thread.Sleep(1);
                return;
            }

            line = sLocalTime.Replace("LocalTime=", "");
            if (!(long.TryParse(line, out t2)))
            {
                LogService.LogError("EventsManager::ReadAlarm: Failed to parse alarm type");
                Thread.Sleep(1);
                return;
            }
            timeFromFiletime = t2 * 10000;

            // The LocalTime value is stored as RemoteTime without any conversion, so its DateTime
            // kind is Utc.
            alarm.RemoteTime = DateTime.FromFileTimeUtc(timeFromFiletime);

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sRemoteTime = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sRemoteTime);

            if (string.IsNullOrEmpty(sRemoteTime) || !(sRemoteTime.Contains("SiteName=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of LocalTime", sRemoteTime));
                Thread.Sleep(1);
                return;
            }

            // From here on the text fields are kept as strings once the key is removed, without
            // any parsing.
            alarm.SiteName = sRemoteTime.Replace("SiteName=", "");

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sRemoteTime = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sRemoteTime);

            if (string.IsNullOrEmpty(sRemoteTime) || !(sRemoteTime.Contains("DeviceName=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of DeviceName", sRemoteTime));
                Thread.Sleep(1);
                return;
            }

            alarm.DeviceName = sRemoteTime.Replace("DeviceName=", "");

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sRemoteTime = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sRemoteTime);

            if (string.IsNullOrEmpty(sRemoteTime) || !(sRemoteTime.Contains("SiteUri=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of SiteUri", sRemoteTime));
                Thread.Sleep(1);
                return;
            }

            alarm.SiteUri = sRemoteTime.Replace("SiteUri=", "");

            try
            {
                bArray = ReadLineFromStream();
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadAlarm: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }            
            
            sRemoteTime = Encoding.UTF8.GetString(bArray, 0, bArray.Length);
            LogService.LogInfo("Data --> " + sRemoteTime);

            if (string.IsNullOrEmpty(sRemoteTime) || !(sRemoteTime.Contains("DeviceUri=")))
            {
                LogService.LogError(string.Format("EventsManager::ReadAlarm: Receieved {0} instead of DeviceUri", sRemoteTime));
                Thread.Sleep(1);
                return;
            }

            alarm.DeviceUri = sRemoteTime.Replace("DeviceUri=", "");

            try
            {
                // Consumes the blank line that closes the alarm record.
                ReadLineFromStream(); // Reading new line
            }
            catch (global::System.Exception e)
            {
                LogService.LogError("EventsManager::ReadFrame: ReadLineFromStream threw - " + e.Message);
                _nReadErrors++;
                return;
            }

            // Every event handler receives the same Alarm instance, one after another, while the
            // list lock is held.
            lock(_eventHandlers)
            {
                foreach(IEventHandler eventHandler in _eventHandlers)
                {
                    eventHandler.HandleNewAlarm(alarm);
                }
            }
        }
        
        /// <summary>
        /// Unbuffered line reader over a given stream. It reads one byte per call, drops CR, stops
        /// at LF and returns the bytes before it; an empty read sleeps 1 ms and retries, and
        /// clearing _bRunning returns whatever was collected so far.
        /// </summary>
        private byte[] ReadLineFromStream(global::System.IO.Stream stream)
        {
            int nBytesRead;
            int nLineLength;
            byte[] oneByteBuffer = new byte[1];
            byte[] lineArray = null;
            var line = new List<byte>();

            while (_bRunning)
            {
                nBytesRead = stream.Read(oneByteBuffer, 0, 1);

                if(nBytesRead == 0 || nBytesRead == -1)
                {
                    LogService.LogInfo(string.Format("FramesGrabber::ReadLineFromStream: No data... Wait...")); 
                    Thread.Sleep(1);
                    continue;
                }

                if (oneByteBuffer[0] == 0xD)  // Carriage 
                {
                    continue;
                }

                if (oneByteBuffer[0] == 0xA)  // Line Feed
                {
                    break;
                }

                line.Add(oneByteBuffer[0]);
            }

            nLineLength = line.Count;
            lineArray = line.ToArray();
            line.Clear();
            line = null;

            return lineArray;
        }

        /// <summary>
        /// Buffered line reader used by all the parsing code. It finds the first LF in
        /// _currentBuffer, returns the non-CR bytes before it and removes the line with its
        /// terminator; it throws once _nReadErrors passes MAX_ERRORS_TO_BREAK, which is how an
        /// ended stream reaches the callers.
        /// </summary>
        private byte[] ReadLineFromStream()
        {
            int nPosition = -1;
            int nLineLength = 0;
            byte[] lineArray = null;

            while(nPosition == -1)
            {                
                // An empty buffer is filled first so the scan has bytes to look at.
                if(_currentBuffer.Count == 0)
                {
                    ConsumeMoreBytes(DATA_PER_LINE);
                }

                // ConsumeMoreBytes increments the error count on every empty read, which happens
                // twice per pass on an ended stream, so the 21st consecutive empty read makes this
                // throw.
                if(_nReadErrors > MAX_ERRORS_TO_BREAK)
                {
                    throw new global::System.Exception("Reached MAX_ERRORS_TO_BREAK");
                }

                nLineLength = 0;

                // The scan starts again from index 0 after each refill; nLineLength counts the
                // bytes before the LF that are not CR.
                for (int i = 0; i < _currentBuffer.Count; i++)
                {
                    if (_currentBuffer[i] == 0xD)  // Carriage 
                    {
                        continue;
                    }

                    if (_currentBuffer[i] == 0xA)  // Line Feed
                    {
                        nPosition = i;
                        break;
                    }

                    nLineLength++;
                }

                // No LF has been found yet, so another chunk is appended and the buffer rescanned;
                // a line may therefore span several reads.
                if(nPosition == -1)
                {
                    ConsumeMoreBytes(DATA_PER_LINE);
                }
            }

            lineArray = new byte[nLineLength];

            for (int i = 0; i < nLineLength; i++)
            {
                lineArray[i] = _currentBuffer[i];
            }

            // Removes the text plus two terminator bytes, so lines must end in CR LF. For
            // "Width=640\r\n", nLineLength is 9 and 11 bytes are removed.
            _currentBuffer.RemoveRange(0, nLineLength + 2);

            return lineArray;
        }

        /// <summary>
        /// Unbuffered block reader over a given stream. It fills a new array of nBytesToRead bytes,
        /// advancing the offset by each partial read, and sleeps and retries on empty reads; if
        /// _bRunning is cleared first, the rest of the array stays zero.
        /// </summary>
        private byte[] ReadBlockFromStream(global::System.IO.Stream stream, int nBytesToRead)
        {
            int nBytesLeftToRead;
            int nBytesRead;
            int nBytesReadTotal;

            byte[] buffer = new byte[nBytesToRead];

            nBytesLeftToRead = nBytesToRead;            
            nBytesReadTotal = 0;

            while (nBytesLeftToRead > 0 && _bRunning)
            {
                nBytesRead = stream.Read(buffer, nBytesReadTotal, nBytesLeftToRead);

                if(nBytesRead == 0 || nBytesRead == -1)
                {
                    LogService.LogInfo(string.Format("FramesGrabber::ReadLineFromStream: No data... Wait...")); 
                    Thread.Sleep(1);
                    continue;
                }

                nBytesLeftToRead -= nBytesRead;
                nBytesReadTotal += nBytesRead;
            }
            
            return buffer;
        }

        /// <summary>
        /// Buffered block reader for frame payloads. It reads until _currentBuffer holds
        /// nBytesToRead bytes, then copies and removes exactly that many from the front; for
        /// example, needing 3000 bytes with 200 buffered, it requests 1024, then 1024 again, then
        /// the remaining 752 or fewer.
        /// </summary>
        private byte[] ReadBlockFromStream(int nBytesToRead)
        {
            byte[] buffer;

            while(_currentBuffer.Count < nBytesToRead)
            {
                // Requests never exceed the shortfall, so this call pulls in no bytes beyond the
                // payload; it throws once errors exceed MAX_ERRORS_TO_BREAK.
                ConsumeMoreBytes(Math.Min(nBytesToRead - _currentBuffer.Count, DATA_PER_LINE));

                if(_nReadErrors > MAX_ERRORS_TO_BREAK)
                {
                    throw new global::System.Exception("Reached MAX_ERRORS_TO_BREAK");
                }
            }

            buffer = new byte[nBytesToRead];
            
            for(int i = 0; i < nBytesToRead; i++)
            {
                buffer[i] = _currentBuffer[i];
            }

            _currentBuffer.RemoveRange(0, nBytesToRead);

            return buffer;
        }
        /// <summary>
        /// Reads up to nBytesNeeded bytes from the current response stream, appends them to
        /// _currentBuffer and advances _nStreamPosition. A read of zero counts as an error, and any
        /// positive read resets the error count.
        /// </summary>
        private void ConsumeMoreBytes(int nBytesNeeded)
        {
            int nBytes = 0;

            byte[] tmpBuffer = null;

            byte[] buffer = new byte[nBytesNeeded];

            // A network read can return fewer bytes than requested, so the array is trimmed below
            // to the count actually read.
            nBytes = _responseStream.Read(buffer, 0, nBytesNeeded);
            _nStreamPosition += nBytes;

            if (nBytes == 0)
            {
                LogService.LogError("EventsManager::ConsumeMoreBytes: Got 0 as read result - end of stream.");
                _nReadErrors++;
                return;
            }

            _nReadErrors = 0; // Resetting the errors of read

            if(nBytes != nBytesNeeded)
            {
                tmpBuffer = new byte[nBytes];
                global::System.Array.Copy(buffer, 0, tmpBuffer, 0, nBytes);
            }
            else
            {
                tmpBuffer = buffer;
            }

            _currentBuffer.AddRange(tmpBuffer);
        }

        /// <summary>
        /// Called from the worker. It issues a fresh request and marks the restart so the callback
        /// will stop this worker; it returns false and leaves _bRestarting clear if the request
        /// could not be issued.
        /// </summary>
        private bool RestartSession()
        {
            lock (this)
            {
                // Holding lock(this) here means the reply callback, which takes the same lock,
                // cannot test _bRestarting before it has been set.
                if (GetStreamOfData())
                {
                    _bRestarting = true;
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Issues the asynchronous GET for SourceHost.BasicUrl followed by "read-stream-of-data"
        /// and returns true once the request has started; OnReplyGetStreamOfData handles the reply.
        /// An exception deactivates the manager and returns false.
        /// </summary>
        private bool GetStreamOfData()
        {
            string sUrl;

            lock (this)
            {
                try
                {
                    LogService.LogInfo("EventsManager::GetStreamOfData: Calling stream of data");

                    sUrl = string.Format("{0}read-stream-of-data", SourceHost.BasicUrl);
                    _currentHttpRequest = (HttpWebRequest)WebRequest.Create(sUrl);
                    // With read buffering off, the response stream can be read as data arrives
                    // rather than only after the whole body, which matters for a response that
                    // stays open.
                    _currentHttpRequest.AllowReadStreamBuffering = false;

                    // The request object is passed as state, so the callback can complete it
                    // without relying on _currentHttpRequest.
                    _currentHttpRequest.BeginGetResponse(OnReplyGetStreamOfData, _currentHttpRequest);

                    return true;
                }
                catch
                {
                    _currentHttpRequest = null;
                    _state = State.Deactivated;
                    return false;
                }
            }
        }

        /// <summary>
        /// Completes the request, marks the manager Activated and starts a worker on the response.
        /// During a restart it first clears _bRunning and waits on the token until the old worker
        /// exits; a failed response deactivates the manager and starts no worker.
        /// </summary>
        private void OnReplyGetStreamOfData(global::System.IAsyncResult result)
        {
            HttpWebRequest httpWebRequest;

            lock (this)
            {
                LogService.LogInfo("Eventsmanager::OnReplyGetStreamOfData: Got reply");

                httpWebRequest = (HttpWebRequest)result.AsyncState;
                // Cleared so Terminate no longer tries to abort a request that has already been
                // answered.
                _currentHttpRequest = null; // No need to abort anymore..             

                try
                {
                    _httpWebResponse = (HttpWebResponse)httpWebRequest.EndGetResponse(result);
                }
                catch(global::System.Exception e)
                {
                    LogService.LogError("Eventsmanager::OnReplyGetStreamOfData: EndGetResponse threw - " + e.Message);
                    _state = State.Deactivated;
                    return;
                }
                
                _state = State.Activated;

                if (_bRestarting)
                {
                    LogService.LogInfo("Eventsmanager::OnReplyGetStreamOfData: Waiting for the previous thread to end");
                    _bRunning = false;
                    // Waits while holding lock(this). This only works because EventsProc sets the
                    // event before it takes the lock at its end.
                    _eventsThreadEvent.WaitOne();
                    LogService.LogInfo("Eventsmanager::OnReplyGetStreamOfData: Previous thread ended");
                    // Puts back the token taken by WaitOne, so the new worker's WaitOne does not
                    // block forever.
                    _eventsThreadEvent.Set();

                    _bRestarting = false;
                    _eventsThread = null;
                }
            }

            LogService.LogInfo("Eventsmanager::OnReplyGetStreamOfData: Starting new thread");
            // Set after any old worker is gone, so the new worker's loop runs.
            _bRunning = true;
            _eventsThread = new Thread(new ParameterizedThreadStart(EventsProc));
            _eventsThread.Start(_httpWebResponse);
        }

        /// <summary>
        /// Stops the session: it clears the loop flag, aborts a pending request, closes the
        /// response stream and waits for the worker to release the token. Exceptions from Abort and
        /// Close are swallowed, so teardown goes on past them.
        /// </summary>
        private void Terminate()
        {
            _bRunning = false;

            if (_currentHttpRequest != null)
            {
                try
                {
                    _currentHttpRequest.Abort();
                }
                catch
                {
                }
                finally
                {
                    _currentHttpRequest = null;
                }
            }

            if (_responseStream != null)
            {
                try
                {
                    _responseStream.Close();
                }
                catch
                {
                }
                finally
                {
                    _responseStream = null;
                }
            }

            if (_eventsThread != null)
            {
                // Bounded wait, so Terminate returns after 3000 ms even if the worker has not
                // released the token.
                _eventsThreadEvent.WaitOne(3000);
            }
        }

        /// <summary>
        /// Session lifecycle. Activating lasts from Initialize until the response callback runs,
        /// Activated means a response is open, and Deactivated covers the time before start and
        /// after EOF, worker exit or a failed request.
        /// </summary>
        private enum State
        {
            Deactivated,
            Deactivating,
            Activating,
            Activated
        }
    }
}

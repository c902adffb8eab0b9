/*
 * Acts as a live MediaStreamSource fed by frames that arrive from outside through HandleNewFrame
 * and wait in a queue. When the MediaElement calls OpenMediaAsync, the first queued frame, or the
 * first one to arrive later, decides whether a video or a mono PCM audio stream is described, and
 * the state becomes Active. Each GetSampleAsync then dequeues one frame and reports it as a sample
 * with a running timestamp. If nothing is queued or CanPlay is false, the request is parked and
 * answered later by HandleNewFrame or by setting CanPlay. JPEG frames are never reported as media
 * samples; they are decoded into bitmaps raised through ImageSourceAvailable, paced by a
 * background thread that sleeps for each frame's gap.
 */
using System.Windows.Media;
using System.Collections.Generic;
using System;
using System.Threading;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.Streams.Audio;
using Valnebex.Web.Silverlight.Core.Streams.Video;
using Valnebex.Web.Silverlight.Core.Services.Logs;

namespace Valnebex.Web.Silverlight.Core.Streams
{
    public class MediaHandler : MediaStreamSource
    {
        /// <summary>
        /// Closed until OpenMediaAsync runs, Opening until a queued frame lets the stream
        /// description be built, and Active afterwards, when new frames may answer parked sample
        /// requests.
        /// </summary>
        protected enum MediaStreamSourceState
        {
            Closed,
            Opening,
            Active
        }

        #region Private members

        /// <summary>
        /// Created once for the class; SendJpegSample posts bitmap decoding through it instead of
        /// running that work on the pacing thread.
        /// </summary>
        private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();

        private Queue<Frame> _framesQueue = new Queue<Frame>();
        /// <summary>
        /// Running presentation time in 100 ns ticks, advanced by each frame's
        /// DiffFromLastTimestamp in milliseconds; for example, a 40 ms gap adds 400000 ticks.
        /// </summary>
        private long _currentTimeStamp;
        private Thread _jpegDisplayThread;
        /// <summary>
        /// A shared attribute set that is never filled, passed with every audio sample.
        /// </summary>
        private Dictionary<MediaSampleAttributeKeys, string> _emptySampleDictionary = new Dictionary<MediaSampleAttributeKeys, string>();
        private WaveFormatEx _waveFormatEx;

        private bool _bCanPlay;
        /// <summary>
        /// True while a GetSampleAsync request is unanswered because the queue was empty or
        /// playback was off; HandleNewFrame and the CanPlay setter check it to deliver that sample
        /// later.
        /// </summary>
        private bool _bIsWaitingForSample;
        /// <summary>
        /// The stream description reported at open time; every sample is tagged with it, so it must
        /// be set before any sample is sent.
        /// </summary>
        private MediaStreamDescription _mediaStreamDescription;
        private MediaStreamSourceState _state;

        #endregion

        #region Public Members

        public delegate void FrameHandledEventHandler(Frame frame);

        public event FrameHandledEventHandler FrameHandled;

        public delegate void ImageSourceAvailableEventHandler(ImageSource source);
        public event ImageSourceAvailableEventHandler ImageSourceAvailable;

        //Set this to indicate whether the MediaStreamSource may start requesting samples
        public bool CanPlay
        {
            get
            {
                bool bValue;
                lock (this)
                {
                    bValue = _bCanPlay;
                }
                return bValue;
            }
            set
            {
                lock (this)
                {
                    if (_bCanPlay != value)
                    {
                        _bCanPlay = value;
                        // Turning playback on answers a request GetSampleAsync left parked,
                        // provided a frame is queued; turning it off only stops later sends.
                        if (_bCanPlay && _framesQueue.Count > 0 && _bIsWaitingForSample)
                            SendSample();
                    }
                }
            }
        }

        public void HandleNewFrame(Frame frame)
        {
            // Locks the instance before the queue, the same order GetSampleAsync and
            // OpenMediaAsync use.
            lock (this)
            {
                // Add the new frame to queue
                lock (_framesQueue)
                    _framesQueue.Enqueue(frame);

                if (frame is VideoFrame)
                    LogService.LogInfo("MediaStreamSourceHandler::HandleNewFrame: New video frame - Buffer size - " + _framesQueue.Count);
                else if (frame is AudioFrame)
                    LogService.LogInfo("MediaStreamSourceHandler::HandleNewFrame: New audio frame - Buffer size - " + _framesQueue.Count);

                // Change state if needed
                switch (_state)
                {
                    // OpenMediaAsync ran before any frame existed, so this frame supplies the
                    // format; opening a video or audio stream sets the state to Active, so this
                    // case runs once.
                    case MediaStreamSourceState.Opening:
                        //This indicates that we have enough data to call ReportOpenMediaCompleted
                        InitializeMediaStreamSource();
                        break;
                    case MediaStreamSourceState.Active:
                        // The parked request is answered with the oldest queued frame, not
                        // necessarily this one.
                        if (_bIsWaitingForSample && CanPlay)
                            SendSample();
                        break;
                }
            }
        }

        public IEnumerable<Frame> GetPendingFrames()
        {
            return _framesQueue;
        }

        public int GetPendingFramesCount()
        {
            return _framesQueue.Count;
        }

        public void ClearAllPendingFrames()
        {
            lock (_framesQueue)
                _framesQueue.Clear();
        }

        #endregion

        /// <summary>
        /// Called when the MediaStreamSource is closed.
        /// </summary>
        protected override void CloseMedia()
        {
        }

        /// <summary>
        /// Called when the MediaElement is making a request for data diagnostics.
        /// </summary>
        /// <param name="diagnosticKind">The requested MediaStreamSourceDiagnosticKind.</param>
        protected override void GetDiagnosticAsync(MediaStreamSourceDiagnosticKind diagnosticKind)
        {
        }

        /// <summary>
        /// Called when the MediaElement is ready for a sample.
        /// </summary>
        /// <param name="mediaStreamType">Specifies the MediaStreamType of the sample is requested.</param>
        protected override void GetSampleAsync(MediaStreamType mediaStreamType)
        {
            bool bCanGetSample = false;

            lock (this)
            {
                lock (_framesQueue)
                    bCanGetSample = (_framesQueue.Count > 0 && CanPlay);
                if (bCanGetSample == false)
                {
                    // We are waiting for new frame
                    LogService.LogInfo("MediaStreamSourceHandler::GetSampleAsync - buffering - " + mediaStreamType.ToString());
                    // Progress 0 tells the MediaElement it is buffering; SendH264Sample or
                    // SendAudioSample report 1.0 when the parked request is answered.
                    ReportGetSampleProgress(0);
                    _bIsWaitingForSample = true;
                }
                else
                {
                    LogService.LogInfo("MediaStreamSourceHandler::GetSampleAsync - Sending Sample - " + mediaStreamType.ToString());
                    SendSample();
                }
            }
        }

        /// <summary>
        /// Called when the source is being attached to the MediaElement.
        /// </summary>
        protected override void OpenMediaAsync()
        {
            lock (this)
            {
                // Even with an empty queue the state records that open was requested, so
                // HandleNewFrame can finish opening when the first frame arrives.
                _state = MediaStreamSourceState.Opening;

                // Check if there is any data in the frames queue
                lock (_framesQueue)
                {
                    if (_framesQueue.Count > 0)
                        InitializeMediaStreamSource();
                }
            }
        }

        /// <summary>
        /// Called when the MediaStreamSource is seeking to a position.
        /// </summary>
        /// <param name="seekToTime">The position to seek, in 100ns units.</param>
        protected override void SeekAsync(long seekToTime)
        {
            ReportSeekCompleted(seekToTime);
        }

        /// <summary>
        /// Called when the MediaStreamSource is switching to a new stream.
        /// </summary>
        /// <param name="mediaStreamDescription">The new MediaStreamDescription to switch to.</param>
        protected override void SwitchMediaStreamAsync(MediaStreamDescription mediaStreamDescription)
        {
            ReportSwitchMediaStreamCompleted(mediaStreamDescription);
        }

        private void InitializeMediaStreamSource()
        {
            Frame pendingFrame = null;

            LogService.LogInfo("MediaStreamSourceHandler::InitializeMediaStreamSource()");

            // this method inialize the video source
            lock (_framesQueue)
                pendingFrame = _framesQueue.Peek();
            // Only this first frame decides the stream kind; a frame that is neither video nor
            // audio leaves the source unopened.
            if (pendingFrame is VideoFrame)
                InitializeVideoMedia(pendingFrame as VideoFrame);
            else if (pendingFrame is AudioFrame)
                InitializeAudioMedia(pendingFrame as AudioFrame);
        }

        private void InitializeVideoMedia(VideoFrame videoFrame)
        {
            List<MediaStreamDescription> mediaStreamDesc = new List<MediaStreamDescription>();
            Dictionary<MediaSourceAttributesKeys, string> mediaSourceAttributes = new Dictionary<MediaSourceAttributesKeys, string>();
            Dictionary<MediaStreamAttributeKeys, string> mediaStreamAttributes = new Dictionary<MediaStreamAttributeKeys, string>();

            LogService.LogInfo("MediaStreamSourceHandler::InitializeVideoMedia()");

            // set the video format
            switch (videoFrame.VideoFormat)
            {
                case VideoFormat.H264:
                    mediaStreamAttributes[MediaStreamAttributeKeys.VideoFourCC] = "H264";
                    break;
                // JPEG gets no FourCC; its frames are shown by the JpegDisplayProc thread as
                // bitmaps rather than decoded as media samples.
                case VideoFormat.JPEG:
                    _jpegDisplayThread = new Thread(new ThreadStart(JpegDisplayProc));
                    _jpegDisplayThread.IsBackground = true;
                    _jpegDisplayThread.Start();
                    _state = MediaStreamSourceState.Active;
                    break;
            }
            mediaStreamAttributes[MediaStreamAttributeKeys.Width] = videoFrame.Width.ToString();
            mediaStreamAttributes[MediaStreamAttributeKeys.Height] = videoFrame.Height.ToString();
            _mediaStreamDescription = new MediaStreamDescription(MediaStreamType.Video, mediaStreamAttributes);
            mediaStreamDesc.Add(_mediaStreamDescription);

            // Not seekable and zero duration, describing a live stream; SeekAsync merely confirms
            // whatever position is requested.
            mediaSourceAttributes[MediaSourceAttributesKeys.CanSeek] = false.ToString();
            mediaSourceAttributes[MediaSourceAttributesKeys.Duration] = TimeSpan.FromMilliseconds(0).Ticks.ToString();

            _state = MediaStreamSourceState.Active;

            ReportOpenMediaCompleted(mediaSourceAttributes, mediaStreamDesc);
        }

        private void InitializeAudioMedia(AudioFrame audioFrame)
        {
            List<MediaStreamDescription> mediaStreamDesc = new List<MediaStreamDescription>();
            Dictionary<MediaSourceAttributesKeys, string> mediaSourceAttributes = new Dictionary<MediaSourceAttributesKeys, string>();
            Dictionary<MediaStreamAttributeKeys, string> mediaStreamAttributes = new Dictionary<MediaStreamAttributeKeys, string>();

            LogService.LogInfo("MediaStreamSourceHandler::InitializeAudioMedia()");

            _waveFormatEx = new WaveFormatEx();
            _waveFormatEx.SamplesPerSec = audioFrame.SampleRate;
            _waveFormatEx.FormatTag = 1; //WAVE_FORMAT_PCM
            _waveFormatEx.Channels = 1;
            _waveFormatEx.BitsPerSample = 16;
            // For mono 16-bit PCM, BlockAlign = 1 * 16 / 8 = 2 bytes, so at 8000 samples per
            // second AvgBytesPerSec is 16000.
            _waveFormatEx.BlockAlign = (short)(_waveFormatEx.Channels * _waveFormatEx.BitsPerSample / 8);
            _waveFormatEx.AvgBytesPerSec = _waveFormatEx.SamplesPerSec * _waveFormatEx.BlockAlign;
            _waveFormatEx.Size = 0;
            _waveFormatEx.ext = null;
            // The packed wave format goes to the media pipeline as hex codec private data, which
            // is how PCM audio is described to it.
            mediaStreamAttributes[MediaStreamAttributeKeys.CodecPrivateData] = _waveFormatEx.ToHexString();
            _mediaStreamDescription = new MediaStreamDescription(MediaStreamType.Audio, mediaStreamAttributes);
            mediaStreamDesc.Add(_mediaStreamDescription);

            mediaSourceAttributes[MediaSourceAttributesKeys.CanSeek] = false.ToString();
            mediaSourceAttributes[MediaSourceAttributesKeys.Duration] = TimeSpan.FromMilliseconds(0).Ticks.ToString();

            _state = MediaStreamSourceState.Active;

            ReportOpenMediaCompleted(mediaSourceAttributes, mediaStreamDesc);
        }

        private void SendSample()
        {
            Frame pendingFrame = null;

            LogService.LogInfo("MediaStreamSourceHandler::SendSample()");

            lock (_framesQueue)
            {
                // With an empty queue nothing is sent, and any parked request keeps waiting.
                if (_framesQueue.Count == 0)
                    return;
                // The queue lock stays held while the sample is reported, so HandleNewFrame blocks
                // on enqueueing until the sample is handed over.
                pendingFrame = (Frame)_framesQueue.Dequeue();
                if (pendingFrame is VideoFrame)
                    SendVideoSample(pendingFrame as VideoFrame);
                else if (pendingFrame is AudioFrame)
                    SendAudioSample(pendingFrame as AudioFrame);
            }
        }

        private void SendVideoSample(VideoFrame videoFrame)
        {
            LogService.LogInfo("MediaStreamSourceHandler::SendVideoSample()");

            switch (videoFrame.VideoFormat)
            {
                case VideoFormat.H264:
                    SendH264Sample(videoFrame);
                    break;
                case VideoFormat.JPEG:
                    SendJpegSample(videoFrame);
                    break;
                // MPEG and any unlisted format are dequeued and dropped without reporting a sample
                // or raising FrameHandled.
                case VideoFormat.MPEG:
                    // not supported yet...
                    break;
            }
        }

        private void SendH264Sample(VideoFrame videoFrame)
        {
            Dictionary<MediaSampleAttributeKeys, string> mediaSampleAttributes = new Dictionary<MediaSampleAttributeKeys, string>();

            // Ends the buffering state begun in GetSampleAsync before delivering.
            if (_bIsWaitingForSample)
                ReportGetSampleProgress(1.0);
            _bIsWaitingForSample = false;

            using (MemoryStream ms = new MemoryStream(videoFrame.FrameBytes))
            {
                // The timestamp advances before stamping, so frames with 40 ms gaps are stamped
                // 400000, 800000 and so on.
                _currentTimeStamp += TimeSpan.FromMilliseconds(videoFrame.DiffFromLastTimestamp).Ticks;
                mediaSampleAttributes[MediaSampleAttributeKeys.FrameWidth] = videoFrame.Width.ToString();
                mediaSampleAttributes[MediaSampleAttributeKeys.FrameHeight] = videoFrame.Height.ToString();
                // The whole frame buffer forms one sample, with width and height attached to each
                // sample.
                ReportGetSampleCompleted(new MediaStreamSample(_mediaStreamDescription, ms, 0, ms.Length, _currentTimeStamp, mediaSampleAttributes));
            }

            if (FrameHandled != null)
                FrameHandled(videoFrame);
        }

        private void SendJpegSample(VideoFrame videoFrame)
        {
            // Guards against a non-video frame turned into null by the cast in JpegDisplayProc.
            if (videoFrame == null)
                return;

            // Decoding is posted asynchronously, so this returns before the image exists and the
            // display thread keeps its pace.
            _dispatcherContext.Post(delegate(object o)
            {
                using (MemoryStream ms = new MemoryStream(videoFrame.FrameBytes))
                {
                    try
                    {
                        // Decode failures are swallowed, but FrameHandled still fires in the
                        // finally block for every frame.
                        BitmapImage bmp = new BitmapImage();
                        bmp.SetSource(ms);

                            // Start the event
                        if (ImageSourceAvailable != null)
                            ImageSourceAvailable(bmp);
                    }
                    catch
                    {
                    }
                    finally
                    {
                            // Start the event
                        if (FrameHandled != null)
                            FrameHandled(videoFrame);
                    }
                }
            }, null);
        }

        private void JpegDisplayProc()
        {
            Frame pendingFrame = null;
            int waitTime = 0;
            bool bNotEmpty = false;
            double frameDiffValue = 0;

            while (true)
            {
                // Polls every 5 ms until playback is allowed and a frame is queued; the loop has
                // no exit, and the thread is marked background so it does not keep the process
                // alive.
                if (!CanPlay)
                {
                    Thread.Sleep(5);
                    continue;
                }

                lock (_framesQueue)
                    bNotEmpty = (_framesQueue.Count > 0);
                if (!bNotEmpty)
                {
                    Thread.Sleep(5);
                    continue;
                }

                lock (_framesQueue)
                    pendingFrame = _framesQueue.Count > 0 ? (Frame)_framesQueue.Dequeue() : null;
                if (pendingFrame == null)
                    continue;

                frameDiffValue = pendingFrame.DiffFromLastTimestamp;
                // The gap is truncated to whole milliseconds, so 33.4 becomes 33; frames with a
                // gap of zero or less are shown at once.
                waitTime = (int)frameDiffValue;
                if (waitTime > 0)
                    Thread.Sleep(waitTime);

                // send the sample
                SendJpegSample(pendingFrame as VideoFrame);
            }
        }

        private void SendAudioSample(AudioFrame audioFrame)
        {
            LogService.LogInfo("MediaStreamSourceHandler::SendAudioSample()");

            if (_bIsWaitingForSample)
                ReportGetSampleProgress(1.0);
            _bIsWaitingForSample = false;

            using (MemoryStream ms = new MemoryStream(audioFrame.FrameBytes))
            {
                // Audio stamps the sample before advancing, so the first audio frame plays at tick
                // 0 and the second at the first frame's gap, unlike SendH264Sample.
                ReportGetSampleCompleted(new MediaStreamSample(_mediaStreamDescription, ms, 0, ms.Length, _currentTimeStamp, _emptySampleDictionary));
                _currentTimeStamp += TimeSpan.FromMilliseconds(audioFrame.DiffFromLastTimestamp).Ticks;
            }

            if (FrameHandled != null)
                FrameHandled(audioFrame);
        }
    }
}

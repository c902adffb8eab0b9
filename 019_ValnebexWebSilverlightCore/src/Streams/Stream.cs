/*
 * Feeds camera video and audio frames, which arrive through the frame-handler callbacks, into a
 * Silverlight MediaStreamSource, or for JPEG frames directly into an image source. Each incoming
 * frame is stamped with its gap from the previous frame and placed in one shared queue, which is
 * also the lock object. Frames are acknowledged to StreamsAckManagementService either on arrival,
 * while the queue is short, or when they are displayed or dropped. H264 frames are split into
 * NALUs and sent only after the media element has asked for a sample in GetSampleAsync. JPEG
 * frames are paced by a background thread that posts bitmaps to the dispatcher. The CurrentState
 * setter ties ack registration, the display thread and queue cleanup to activation, so subclasses
 * must go through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Ack;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Streams.Audio;
using Valnebex.Web.Silverlight.Core.Streams.Video;

namespace Valnebex.Web.Silverlight.Core.Streams
{
	public abstract class Stream : MediaStreamSource, IFrameHandler
	{
		/// <summary>
		/// Tracks the media pipeline: Closed after CloseMedia, Opening after OpenMediaAsync until
		/// an Initialize*Media call reports open completed, then Active. H264 and audio frames are
		/// sent as samples only in Active.
		/// </summary>
		protected enum MediaElementState
		{
			Closed,
			Opening,
			Active
		}

		public enum StreamType
		{
			LiveVideo,
			PlaybackVideo,
			PlaybackVideoAndAudio,
			LiveAudio
		}

		/// <summary>
		/// Activation lifecycle driven by subclasses through CurrentState; only Activated lets
		/// samples flow and keeps the JPEG display thread looping.
		/// </summary>
		public enum State
		{
			Deactivated,
			Activating,
			Activated,
			Deactivating
		}

		public delegate void StreamCallbackDelegate(Stream sender, bool bSuccessful);

		#region Fields
		/// <summary>
		/// Thresholds read by IsCanUploadSample: video needs one queued frame, while live audio
		/// needs 25 minus the samples already loaded, with a floor of 1.
		/// </summary>
		private const int VIDEO_MINIMUM_BUFFER_SIZE = 1;
		private const int AUDIO_MINIMUM_BUFFER_SIZE = 1;
		private const int AUDIO_FIRST_SAMPLE_MINIMUM_BUFFER_SIZE = 25;

		private Thread _displayThread;
		/// <summary>
		/// Shared by the frame callbacks, the JPEG display thread and the media pipeline callbacks,
		/// and also used as the lock that guards it.
		/// </summary>
		private readonly Queue<Frame> _bufferedFrames = new Queue<Frame>();
		private readonly Dictionary<MediaSampleAttributeKeys, string> _emptySampleDictionary = new Dictionary<MediaSampleAttributeKeys, string>();
		private WaveFormatEx _waveFormat;
		/// <summary>
		/// Static, so every stream shares one context; timer control, event raising and bitmap
		/// creation are routed through it to the UI thread.
		/// </summary>
		private static readonly DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
		private readonly DispatcherTimer _fpsTimer;
		private State _state = State.Deactivated;
		private MediaElementState _mediaElementState = MediaElementState.Closed;
		/// <summary>
		/// Running presentation clock for the media element. Video keeps it in milliseconds and
		/// converts it to ticks at upload; audio keeps it in ticks. It is reset to 0 on media
		/// initialization and on the first frame.
		/// </summary>
		private double _lastUploadedTimeStamp;
		private VideoFormat _videoFormat = VideoFormat.JPEG;
		private readonly StreamType _streamType;
		private MediaStreamDescription _mediaStreamDescription;
		/// <summary>
		/// Set when the media element has a GetSampleAsync request pending and cleared once a
		/// sample answers it, so each request gets at most one sample.
		/// </summary>
		private bool _bIsWaitingForSample = false;
		public event StreamCallbackDelegate Activated;
		public event StreamCallbackDelegate Deactivated;
		private bool _bGotOneFrame = false;

		private int _nLogTick = 0;
        /// <summary>
        /// While the queue holds fewer frames than this, frames are acknowledged on arrival; at or
        /// above it, acknowledgement waits until the frame is displayed or dropped.
        /// </summary>
        private const int IMMEDIATE_ACK_COUNT = 200;
		/// <summary>
		/// Lifetime totals used only for the hourly log line, where their difference shows frames
		/// received but not yet acknowledged.
		/// </summary>
		private int _nTotalReceived = 0;
		private int _nTotalAcked = 0;
		
		private ulong _lastReceivedTimeStamp;
		private ulong _firstReceivedTimeStamp;
		private ulong _restartsCount;
		private int _recievedFramesCount;
		private int _displayedFramesCount;
		private int _bytesCounter;

		/// <summary>
		/// Live-audio buffering state: how many queued frames are required before the next upload,
		/// and how many samples have been sent since media was initialized.
		/// </summary>
		private int _nAudioSampleNeeded = 0;
		private int _nSamplesLoaded = 0;

		public object Device { get; set; }
		#endregion Fields

		#region Constructors
		public Stream(StreamType streamType)
		{
			_streamType = streamType;
		}

		#endregion Constructors

		#region Methods

		#region Public Methods
		public DispatcherSynchronizationContext SynchronizationContext
		{
			get { return _dispatcherContext; }
		}

		/// <summary>
		/// Assigning the current value does nothing. Entering Activated registers every context for
		/// ACKs and starts the fps timer synchronously on the UI thread. Entering any other state
		/// tears down: it joins the display thread, stops the timer, drops the queue, unregisters
		/// the contexts and clears the first-frame flag so the next frame rebaselines timestamps.
		/// </summary>
		public State CurrentState
		{
			get { return _state; }
			protected set
			{
				if (_state != value)
				{
					_state = value;
					switch (_state)
					{
						case State.Activated:
						    // Register all contexts to receive ACKs for them
						    foreach (var contextId in GetContextIds())
						    {
						        StreamsAckManagementService.Instance.Register(contextId);
						    }

						    _dispatcherContext.Send(a => { if (_fpsTimer != null) _fpsTimer.Start(); }, null);
							break;
						case State.Activating:
							break;
						case State.Deactivated:
							break;
						case State.Deactivating:
							break;
					}
					if (_state != State.Activated)
					{
						// _state has already changed, so DisplayProc's loop condition fails and
						// the thread ends; the join is bounded to one second.
						if (_displayThread != null)
							_displayThread.Join(1000);
						_displayThread = null;
						_dispatcherContext.Send(a => { if (_fpsTimer != null && _fpsTimer.IsEnabled) _fpsTimer.Stop(); }, null);
						// Runs before the contexts are unregistered, so the acknowledgements for
						// the dropped frames are sent while the contexts are still registered.
						ClearBufferedFrames();


                        // Unregister all contexts from receiving ACKs for them
                        foreach (var contextId in GetContextIds())
                        {
                            StreamsAckManagementService.Instance.Unregister(contextId);
                        }

						_bGotOneFrame = false;
					}
				}
			}
		}

		

		public VideoActivateParams ActivateParams { get; set; }

		public abstract bool Activate();
		public abstract bool Deactivate();
		public abstract bool ChangeParams(VideoActivateParams videoParams);

		/// <summary>
		/// Acknowledges every queued frame before clearing the queue, and zeroes the last received
		/// timestamp so the next video frame is given a gap of 0.
		/// </summary>
		public virtual bool ResetDisplay()
		{
			lock (_bufferedFrames)
			{
				foreach (var frame in _bufferedFrames)
				{
					AcknowledgeFrame(frame);
				}
				_bufferedFrames.Clear();
			}
			_lastReceivedTimeStamp = 0;
			return true;
		}

		#region IFrameHandler Members
		/// <summary>
		/// Every frame goes through format tracking, first-frame baselining, gap computation and
		/// early acknowledgement. JPEG frames are then queued for the display thread, and all other
		/// formats go to the H264 path.
		/// </summary>
		public virtual void HandleNewVideoFrame(byte[] aFrameBytes, VideoFormat format, ulong timeStamp, int width, int height)
		{
			SetVideoFormat(format);
			if (!_bGotOneFrame)
				HandleFirstFrame(timeStamp);
			_recievedFramesCount++;
			_nTotalReceived++;
			// The subtraction is unsigned and then cast, so an earlier timestamp wraps around to a
			// negative gap; for example, 1000 after 1040 gives -40.
			var videoFrame = new VideoFrame
			                 	{
			                 		DiffFromLastTimestamp = (long) (timeStamp - _lastReceivedTimeStamp),
			                 		FrameBytes = aFrameBytes,
			                 		Height = height,
			                 		Timestamp = timeStamp,
			                 		Width = width,
                                    IsAckNeeded = true
			                 	};
			// After a reset or on the first frame, the gap is forced to 0 so the zeroed baseline
			// does not produce a gap the size of the whole timestamp.
			if (_lastReceivedTimeStamp == 0)
			{
				videoFrame.DiffFromLastTimestamp = 0;
				_lastReceivedTimeStamp = timeStamp;
			}
			// Empty payloads are acknowledged and discarded but still count as received.
			if (aFrameBytes == null || aFrameBytes.Length == 0)
			{
			    AcknowledgeFrame(videoFrame);
			    return;
			}
            lock (_bufferedFrames)
            {
                // acknowledge immediatly when we have little frame in the queue
                if (_bufferedFrames.Count < IMMEDIATE_ACK_COUNT)
                {
                    AcknowledgeFrame(videoFrame);
                    videoFrame.IsAckNeeded = false;
                }
            }
			
			// A negative gap means timestamps went backwards. Playback treats this as reverse play
			// and keeps the magnitude; live streams collapse it to 0.
			if (videoFrame.DiffFromLastTimestamp < 0)
			{
			    if (_streamType == StreamType.PlaybackVideo)
			    {
			        // running backwards, get passive time stamps. calculate diff
                    videoFrame.DiffFromLastTimestamp = Math.Abs(videoFrame.DiffFromLastTimestamp);
			    }
			    else
			    {
                    videoFrame.DiffFromLastTimestamp = 0;
			    }
			}
			// Rescales the gap for playback speed; for example, 40 ms at 200 percent becomes 20.
			if (_streamType == StreamType.PlaybackVideo)
				videoFrame.DiffFromLastTimestamp = CalcActualFramesDiffForPlaybackStream(videoFrame.DiffFromLastTimestamp);
			_lastReceivedTimeStamp = timeStamp;
			// Gaps over one second are not reproduced as waits; the frame follows almost
			// immediately.
			if (videoFrame.DiffFromLastTimestamp > 1000)
				videoFrame.DiffFromLastTimestamp = 1;
			switch (format)
			{
				case VideoFormat.JPEG:
					HandleJpegFrame(videoFrame);
					break;
				default:
					HandleH264Frame(videoFrame);
					break;
			}
			_bytesCounter += aFrameBytes.Length;
		}


		/// <summary>
		/// Unlike video, the audio timestamp baseline is updated before the empty check, and the
		/// frame is queued here before the private overload decides whether to initialize media or
		/// send a sample.
		/// </summary>
		public virtual void HandleNewAudioFrame(byte[] aFrameBytes, int sampleRate, ulong timeStamp)
		{
			if (!_bGotOneFrame)
				HandleFirstFrame(timeStamp);
			_recievedFramesCount++;

			var audioFrame = new AudioFrame
			{
				SampleRate = sampleRate,
				DiffFromLastTimestamp = (long)(timeStamp - _lastReceivedTimeStamp),
				FrameBytes = aFrameBytes,
				Timestamp = timeStamp,
                IsAckNeeded = true
			};
			_lastReceivedTimeStamp = timeStamp;
			if (aFrameBytes == null || aFrameBytes.Length == 0)
			{
			    AcknowledgeFrame(audioFrame);
			    return;
			}

            lock (_bufferedFrames)
            {
                // acknowledge immediatly when we have little frame in the queue
                if (_bufferedFrames.Count < IMMEDIATE_ACK_COUNT)
                {
                    AcknowledgeFrame(audioFrame);
                    audioFrame.IsAckNeeded = false;
                }
            }
		    lock (_bufferedFrames)
			{
				_bufferedFrames.Enqueue(audioFrame);
			}
			_bytesCounter += aFrameBytes.Length;
			HandleNewAudioFrame(audioFrame);
		}
		#endregion IFrameHandler Members
		#endregion Public Methods

		#region Dispatch methods
		public void OnEventEndOfStream(ulong nContextId)
		{
			OnVideoEventEndOfStream(nContextId);
		}

		public void OnEventEndOfFile(ulong nContextId)
		{

			OnVideoEventEndOfFile(nContextId);
		}

		public void OnEventUnsupportedFormat(ulong nContextId)
		{
			OnVideoEventUnsupportedFormat(nContextId);
		}
		#endregion
		#region Protected Methods


		/// <summary>
		/// The queued frames are acknowledged as they are dropped, and the state returns to Closed
		/// so later frames wait for OpenMediaAsync.
		/// </summary>
		protected override void CloseMedia()
		{
            LogService.LogInfo("Stream::CloseMedia()");
			ClearBufferedFrames();
			_mediaElementState = MediaElementState.Closed;
		}

		protected override void GetDiagnosticAsync(MediaStreamSourceDiagnosticKind diagnosticKind)
		{
		}

		/// <summary>
		/// When not activated, the request is answered at once with an empty sample. Otherwise it
		/// is marked pending; if the buffer is short, progress 0 is reported and the request stays
		/// open until a later H264 or audio frame finds the flag set and sends a sample.
		/// </summary>
		protected override void GetSampleAsync(MediaStreamType mediaStreamType)
		{
			if (_state != State.Activated)
			{
				_bIsWaitingForSample = false;
				ReportGetSampleCompleted(new MediaStreamSample(_mediaStreamDescription, null, 0, 0, 0, new Dictionary<MediaSampleAttributeKeys, string>()));
				return;
			}
			lock (_bufferedFrames)
			{
				_bIsWaitingForSample = true;
				if (IsCanUploadSample())
				{
					if (_streamType == StreamType.LiveAudio)
					{
						SendAudioSample();
					}
					else
					{
						SendVideoSample();
					}
				}
				else
				{
					LogService.LogInfo("GetSampleAsync: Buffering...");
					ReportGetSampleProgress(0);
				}
			}
		}

		/// <summary>
		/// Counts each open as a restart shown on the fps line. If a frame is already queued, media
		/// is initialized from its size or sample rate. Otherwise the state stays Opening and the
		/// next H264 or audio frame triggers initialization.
		/// </summary>
		protected override void OpenMediaAsync()
		{
            LogService.LogInfo("Stream::OpenMediaAsync()");
			_mediaElementState = MediaElementState.Opening;
			_restartsCount++;
			lock (_bufferedFrames)
			{
			    if (_bufferedFrames.Count > 0)
			    {
			        if (_bufferedFrames.Peek() is VideoFrame)
			        {
			            var frame = _bufferedFrames.Peek() as VideoFrame;
			            InitializeVideoMedia(_videoFormat, frame.Width, frame.Height);
			        }
			        else if (_bufferedFrames.Peek() is AudioFrame)
			        {
			            var frame = _bufferedFrames.Peek() as AudioFrame;
			            InitializeAudioMedia(frame.SampleRate);
			        }
			    }
			}
		}

		/// <summary>
		/// Seeking is not supported by the source (CanSeek is false), so completion is reported at
		/// the requested time without moving anything.
		/// </summary>
		protected override void SeekAsync(long seekToTime)
		{
			ReportSeekCompleted(seekToTime);
		}

		protected override void SwitchMediaStreamAsync(MediaStreamDescription mediaStreamDescription)
		{
		}

		#endregion Protected Methods

		#region Events

		/// <summary>
		/// Only frames still flagged are counted, which keeps immediately acknowledged frames and
		/// secondary NALU fragments from being counted twice. Each context is sent the current
		/// queue length.
		/// </summary>
		protected virtual void AcknowledgeFrame(Frame frame)
		{
            // Check if acknowledge needed
            if (frame.IsAckNeeded)
            {
                _nTotalAcked++;
                foreach (var contextId in GetContextIds())
                {
                    StreamsAckManagementService.Instance.HandleNewDisplayedFrame(contextId, (ulong) _bufferedFrames.Count);
                }
            }
		}

		protected void HandleDisplayedFrame(Frame frame)
		{
			_displayedFramesCount++;

			AcknowledgeFrame(frame);
		}

		protected void HandleReceivedFrame(Frame frame)
		{
			_recievedFramesCount++;
		}

		/// <summary>
		/// Posted asynchronously to the UI thread; the handler is read only when the posted
		/// callback runs.
		/// </summary>
		protected void RaiseActivatedEvent(bool bResult)
		{
			SynchronizationContext.Post(a =>
			{
				if (Activated != null)
					Activated(this, bResult);
			}, null);
		}

		protected void RaiseDeactivatedEvent(bool bResult)
		{
			SynchronizationContext.Post(a =>
			{
				if (Deactivated != null)
					Deactivated(this, bResult);
			}, null);
		}

		#endregion Events

		#region Abstract methods
		public abstract void SetImageSource(ImageSource source);
		public abstract void SetVideoFormat(VideoFormat format);
		public abstract void UpdateFps(string sFpsDescription);
		public abstract void SetImageSize(Size size);
		public abstract string GetDeviceName();
		public abstract void SetNewFrameTime(DateTime frameTime);
		public abstract void OnVideoEventEndOfFile(ulong nContextId);
		public abstract void OnVideoEventEndOfStream(ulong nContextId);
		public abstract void OnVideoEventUnsupportedFormat(ulong nContextId);
		public abstract IEnumerable<ulong> GetContextIds();
		#endregion Abstract methods

		#region Media methods
		/// <summary>
		/// Registers the contexts, sets the timestamp baselines, restarts the upload clock and
		/// empties the queue. Live audio is then made to buffer 25 frames before its first upload.
		/// </summary>
		private void HandleFirstFrame(ulong timeStamp)
		{
		    LogService.LogInfo("HandleFirstFrame - First frame");
            // Register all contexts to receive ACKs for them
            foreach (var contextId in GetContextIds())
            {
                StreamsAckManagementService.Instance.Register(contextId);
            }

			_lastReceivedTimeStamp = timeStamp;
			_firstReceivedTimeStamp = timeStamp;
			_lastUploadedTimeStamp = 0;
			_bGotOneFrame = true;
			_nSamplesLoaded = 0;
			ClearBufferedFrames();
			if (_streamType == StreamType.LiveAudio)
			{
				_nAudioSampleNeeded = AUDIO_FIRST_SAMPLE_MINIMUM_BUFFER_SIZE;
			}
		}


		/// <summary>
		/// If media is still Opening, this frame's sample rate initializes it and nothing is sent
		/// yet. If media is Closed, the frame waits in the queue.
		/// </summary>
		private void HandleNewAudioFrame(AudioFrame frame)
		{
			if (_mediaElementState != MediaElementState.Active)
			{
				LogService.LogWarning("HandleNewAudioFrame: Media element is not active - " + _mediaElementState);
				if (_mediaElementState == MediaElementState.Opening)
				{
					LogService.LogInfo("HandleNewAudioFrame: Calling InitializeMedia");
					InitializeAudioMedia(frame.SampleRate);
					return;
				}
				LogService.LogInfo("HandleNewAudioFrame: Calling Waiting for media element to request init");
				return;
			}
			lock (_bufferedFrames)
			{
				if (IsCanUploadSample())
				{
				    SendAudioSample();
				}
			}
		}

		/// <summary>
		/// Splits the frame into NALUs queued for upload; only LiveVideo and PlaybackVideo are
		/// decomposed here. The first frame seen while Opening supplies the size for media
		/// initialization, and samples are then pulled by GetSampleAsync.
		/// </summary>
		private void HandleH264Frame(VideoFrame frame)
		{
			_videoFormat = VideoFormat.H264;
			switch (_streamType)
			{
				case StreamType.LiveVideo:
					DecomposeLiveFrame(frame);
					break;
				case StreamType.PlaybackVideo:
					DecomposePlaybackFrame(frame);
					break;
			}
			if (_mediaElementState != MediaElementState.Active)
			{
				LogService.LogWarning("HandleH264Frame: Media element is not active - " + _mediaElementState);
				if (_mediaElementState == MediaElementState.Opening)
				{
					LogService.LogInfo("HandleH264Frame: Calling InitializeMedia");
					InitializeVideoMedia(VideoFormat.H264, frame.Width, frame.Height);
					return;
				}
				LogService.LogInfo("HandleH264Frame: Calling Waiting for media element to request init");
				return;
			}
			lock (_bufferedFrames)
			{
				if (IsCanUploadSample())
				{
				    SendVideoSample();
				}
			}
		}

		/// <summary>
		/// The display thread is started lazily on the first JPEG frame while Activated;
		/// CurrentState nulls the reference on teardown so a later activation starts a new thread.
		/// </summary>
		private void HandleJpegFrame(VideoFrame frame)
		{
			_videoFormat = VideoFormat.JPEG;
			lock (_bufferedFrames)
			{
				_bufferedFrames.Enqueue(frame);
			}
			if (_displayThread == null && _state == State.Activated)
			{
				_displayThread = new Thread(DisplayProc);
				_displayThread.Start();
			}
		}

		/// <summary>
		/// Runs until the state leaves Activated. It polls every 10 ms when the queue is empty and
		/// otherwise dequeues one frame per pass.
		/// </summary>
		private void DisplayProc()
		{
			VideoFrame frame;
			int timeInMs = 0;
			ulong timeToSleep = 0;
			while (_state == State.Activated)
			{
				lock (_bufferedFrames)
				{
					if (_bufferedFrames.Count == 0)
					{
						Thread.Sleep(10);
						continue;
					}
					frame = _bufferedFrames.Dequeue() as VideoFrame;
				}
				timeToSleep = (ulong) frame.DiffFromLastTimestamp;
				// Sleeps 80 percent of the gap, so display runs slightly ahead of the source and
				// the queue drains; a 40 ms gap gives a 32 ms sleep.
				timeInMs = (int) (timeToSleep - timeToSleep*0.2);
				if (timeInMs > 0)
				{
					Thread.Sleep(timeInMs);
				}
				// While playback is paused, frames are acknowledged and dropped instead of being
				// shown.
				if (IsDeviceReadyForDisplay())
				{
					UploadJpegFrame(frame);
				}
				else
				{
                    AcknowledgeFrame(frame);
				}
			}
		}

		/// <summary>
		/// Declares a single video stream whose FourCC depends on the format, with no seeking and
		/// zero duration. It resets the upload clock, sample count and pending flag before
		/// ReportOpenMediaCompleted, because the media element may request samples right after that
		/// call.
		/// </summary>
		private bool InitializeVideoMedia(VideoFormat format, int width, int height)
		{
			var availableMediaStreams = new List<MediaStreamDescription>();
			var streamAttributes = new Dictionary<MediaStreamAttributeKeys, string>();
			var sourceAttributes = new Dictionary<MediaSourceAttributesKeys, string>();
			switch (format)
			{
				case VideoFormat.H264:
					streamAttributes[MediaStreamAttributeKeys.VideoFourCC] = "H264";
					break;
				case VideoFormat.MPEG:
					streamAttributes[MediaStreamAttributeKeys.VideoFourCC] = "MP42";
					break;
				case VideoFormat.JPEG:
					streamAttributes[MediaStreamAttributeKeys.VideoFourCC] = "RGBA";
					break;
			}
			_mediaStreamDescription = new MediaStreamDescription(MediaStreamType.Video, streamAttributes);
			availableMediaStreams.Add(_mediaStreamDescription);
			sourceAttributes[MediaSourceAttributesKeys.CanSeek] = false.ToString();
			sourceAttributes[MediaSourceAttributesKeys.Duration] = TimeSpan.FromMilliseconds(0).Ticks.ToString();
			_mediaElementState = MediaElementState.Active;
			_lastUploadedTimeStamp = 0;
			_nSamplesLoaded = 0;
			_bIsWaitingForSample = false;
			ReportOpenMediaCompleted(sourceAttributes, availableMediaStreams);
			return true;
		}

		/// <summary>
		/// Describes 16-bit mono PCM. For example, 8000 Hz gives BlockAlign 2 and AvgBytesPerSec
		/// 16000. The serialized WAVEFORMATEX goes in CodecPrivateData.
		/// </summary>
		private bool InitializeAudioMedia(int nSampleRate)
		{
			var availableMediaStreams = new List<MediaStreamDescription>();
			var streamAttributes = new Dictionary<MediaStreamAttributeKeys, string>();
			var sourceAttributes = new Dictionary<MediaSourceAttributesKeys, string>();
			_waveFormat = new WaveFormatEx();
			_waveFormat.SamplesPerSec = nSampleRate;
			_waveFormat.FormatTag = 1;             		// PCM
			_waveFormat.Channels = 1;					// Mono, 1 channel
			_waveFormat.BitsPerSample = 16;			// 16 bits/sample
			_waveFormat.BlockAlign = (short)((_waveFormat.Channels * _waveFormat.BitsPerSample) / 8);
			_waveFormat.AvgBytesPerSec = _waveFormat.SamplesPerSec * _waveFormat.BlockAlign;
			_waveFormat.Size = 0;
			_waveFormat.ext = null;
			streamAttributes[MediaStreamAttributeKeys.CodecPrivateData] = _waveFormat.ToHexString();
			_mediaStreamDescription = new MediaStreamDescription(MediaStreamType.Audio, streamAttributes);
			availableMediaStreams.Add(_mediaStreamDescription);
			sourceAttributes[MediaSourceAttributesKeys.Duration] = TimeSpan.FromMinutes(0).Ticks.ToString(CultureInfo.InvariantCulture);
			sourceAttributes[MediaSourceAttributesKeys.CanSeek] = "0";
			_mediaElementState = MediaElementState.Active;
			_lastUploadedTimeStamp = 0;
			_nSamplesLoaded = 0;
			_bIsWaitingForSample = false;
			ReportOpenMediaCompleted(sourceAttributes, availableMediaStreams);
			return true;
		}

		/// <summary>
		/// Callers hold the queue lock. Without a pending request, nothing is sent. For live audio,
		/// after 10 loaded samples 15 queued frames are needed, and from 24 loaded samples on just
		/// 1. Video needs one frame and a device that is not paused.
		/// </summary>
		private bool IsCanUploadSample()
		{
			if (!_bIsWaitingForSample)
			{
			    return false;
			}
			if (_streamType == StreamType.LiveAudio)
			{
				_nAudioSampleNeeded = AUDIO_FIRST_SAMPLE_MINIMUM_BUFFER_SIZE - _nSamplesLoaded;
				if (_nAudioSampleNeeded < 1)
					_nAudioSampleNeeded = 1;
				return (_bufferedFrames.Count >= _nAudioSampleNeeded);
			}
			return (_bufferedFrames.Count >= VIDEO_MINIMUM_BUFFER_SIZE && IsDeviceReadyForDisplay());
		}

		/// <summary>
		/// Callers hold the lock and have checked the count, so Dequeue has a frame.
		/// </summary>
		private void SendVideoSample()
		{
			if (_bIsWaitingForSample)
				ReportGetSampleProgress(1);

			SendSample(_bufferedFrames.Dequeue());
		}

		private void SendEmptyAudioSample()
		{
			int sampleSizeInBytes = 0;
			if (_bIsWaitingForSample)
				ReportGetSampleProgress(1);

			double bitSize = _waveFormat.BitsPerSample;
			sampleSizeInBytes = (int)(bitSize / 8.0);
			var audioFrame = new AudioFrame
			{
                DiffFromLastTimestamp = 0,
                FrameBytes = new byte[sampleSizeInBytes],
                IsAckNeeded = false,
                SampleRate = _waveFormat.SamplesPerSec,
                Timestamp = 0
			};
			SendSample(audioFrame);
		}

		private void SendAudioSample()
		{
			if (_bIsWaitingForSample)
				ReportGetSampleProgress(1);

			SendSample(_bufferedFrames.Dequeue());
		}

		/// <summary>
		/// Video is uploaded only for MPEG and H264; JPEG frames never come through here. Every
		/// path then acknowledges the frame if still flagged, counts the sample and closes the
		/// pending request.
		/// </summary>
		private void SendSample(Frame frame)
		{
			if (_streamType == StreamType.LiveAudio)
			{
				UploadAudioFrame(frame as AudioFrame);
			}
			else
			{
				switch (_videoFormat)
				{
					case VideoFormat.MPEG:
						UploadMpegFrame(frame as VideoFrame);
						break;
					case VideoFormat.H264:
						UploadH264Frame(frame as VideoFrame);
						break;
				}
			}
			HandleDisplayedFrame(frame);
			_nSamplesLoaded++;
			_bIsWaitingForSample = false;
		}

		/// <summary>
		/// Concatenates the frames' payloads into one frame carrying the first frame's metadata;
		/// for example, 100, 200 and 50 bytes land at offsets 0, 100 and 300 of a 350-byte buffer.
		/// The originals are acknowledged after the combined sample is sent.
		/// </summary>
		private void SendSample(Frame[] aFrames)
		{
			Frame mixedFrame = null;
			int totalLength = 0;
			int ogNumber = 0;

			foreach (var f in aFrames)
			{
				totalLength += f.FrameBytes.Length;
			}
			switch (_streamType)
			{
				case StreamType.LiveAudio:
					{
						mixedFrame = new AudioFrame
						{
							DiffFromLastTimestamp = aFrames[0].DiffFromLastTimestamp,
							FrameBytes = new byte[totalLength],
                            IsAckNeeded = false,
							SampleRate = (aFrames[0] as AudioFrame).SampleRate,
							Timestamp = aFrames[0].Timestamp
						};

						break;

					}
				default:
					{
						mixedFrame = new VideoFrame
						{
							DiffFromLastTimestamp = aFrames[0].DiffFromLastTimestamp,
							FrameBytes = new byte[totalLength],
						    Height = (aFrames[0] as VideoFrame).Height,
							Width = (aFrames[0] as VideoFrame).Width,
                            IsAckNeeded = false,
							Timestamp = aFrames[0].Timestamp
						};
						break;
					}
			}

			foreach (var f in aFrames)
			{
				Array.Copy(f.FrameBytes, 0, mixedFrame.FrameBytes, ogNumber, f.FrameBytes.Length);
				ogNumber += f.FrameBytes.Length;
			}

			SendSample(mixedFrame);

		    // acknowledge ALL the frame 
		    foreach (var f in aFrames)
		    {
                if (f.IsAckNeeded)
                {
                    AcknowledgeFrame(f);
                }
		    }
			_nSamplesLoaded++;
			_bIsWaitingForSample = false;
		}
		#endregion Media methods
		#endregion Methods

		#region Private Methods

		/// <summary>
		/// The sample is stamped with the current clock, and then the clock advances by this
		/// frame's gap, so the gap delays the next sample rather than this one. For example, the
		/// first sample is at 0 ms, and a 40 ms gap puts the next at 400000 ticks.
		/// </summary>
		private void UploadMpegFrame(VideoFrame frame)
		{
			SetImageSize(new Size(frame.Width, frame.Height));
			UpdateNewFrameTime(frame);
			using (var stream = new MemoryStream(frame.FrameBytes))
			{
				var sampleAttributes = new Dictionary<MediaSampleAttributeKeys, string>();
				double dTimeDiff = 0;
				sampleAttributes[MediaSampleAttributeKeys.FrameWidth] = frame.Width.ToString();
				sampleAttributes[MediaSampleAttributeKeys.FrameHeight] = frame.Height.ToString();
				dTimeDiff = frame.DiffFromLastTimestamp;
				// Live streams shorten the gap depending on queue depth so playback catches up;
				// playback keeps its speed-scaled gap.
				if (_streamType != StreamType.PlaybackVideo)
				{
					dTimeDiff = AdjustMilisecondsDiff(dTimeDiff);
				}
				var timeStamp = TimeSpan.FromMilliseconds(_lastUploadedTimeStamp).Ticks;
				_lastUploadedTimeStamp += dTimeDiff;
				ReportGetSampleCompleted(new MediaStreamSample(_mediaStreamDescription, stream, 0, stream.Length, timeStamp, sampleAttributes));
				LogService.LogInfo("UploadMpegFrame: Timestamp is - " + timeStamp );
			}
		}

		/// <summary>
		/// The first 50 samples are untouched. After that the gap is cut by 2.5, 5, 10 or 20
		/// percent as the queue reaches under 10, under 50, under 100, or more frames. For example,
		/// 40 ms with 60 frames queued becomes 36.
		/// </summary>
		private double AdjustMilisecondsDiff(double milisecondsDiff)
		{
			double speedCorrection = 0;
			if (_nSamplesLoaded < 50)
			{
                speedCorrection = 0;
			}
			else if (_bufferedFrames.Count < 10)
			{
				speedCorrection = 0.025;
			}
			else if (_bufferedFrames.Count < 50)
			{
				speedCorrection = 0.05;
			}
			else if (_bufferedFrames.Count < 100)
			{
				speedCorrection = 0.1;
			}
			else
			{
				speedCorrection = 0.2;
			}
			milisecondsDiff -= (milisecondsDiff * speedCorrection);
			return milisecondsDiff;
		}


		private void UploadH264Frame(VideoFrame frame)
		{
			UploadMpegFrame(frame);
		}

		/// <summary>
		/// The clock advances by the payload's play time, which is bytes times 8 divided by bits
		/// per sample and by the rate. For example, 320 bytes at 16 bits and 8000 Hz is 160
		/// samples, or 0.02 s, which is 200000 ticks.
		/// </summary>
		private void UploadAudioFrame(AudioFrame frame)
		{
			Int64 sampleSizeInBits = 0;
			double timeAdded = 0;
			double sampleSizeInBitsDouble = 0;
			using (var stream = new MemoryStream(frame.FrameBytes))
			{
				ReportGetSampleCompleted(new MediaStreamSample(_mediaStreamDescription, stream, 0, stream.Length, (long)_lastUploadedTimeStamp, _emptySampleDictionary));

				sampleSizeInBits = stream.Length * 8;
				sampleSizeInBitsDouble = sampleSizeInBits;
				sampleSizeInBitsDouble = sampleSizeInBitsDouble / _waveFormat.BitsPerSample;
				timeAdded = sampleSizeInBitsDouble / _waveFormat.SamplesPerSec;
				timeAdded = TimeSpan.FromSeconds(timeAdded).Ticks;
				_lastUploadedTimeStamp += (ulong)timeAdded;
			}
		}

		/// <summary>
		/// The bitmap is built in UpdateImageSource on the dispatcher thread, not on the display
		/// thread that calls this.
		/// </summary>
		private void UploadJpegFrame(VideoFrame frame)
		{
			SetImageSize(new Size(frame.Width, frame.Height));
			UpdateNewFrameTime(frame);
			_dispatcherContext.Post(UpdateImageSource, frame);
		}

		/// <summary>
		/// A payload that fails to decode is logged and skipped, and the finally block still counts
		/// and acknowledges the frame.
		/// </summary>
		private void UpdateImageSource(object obj)
		{
			var frame = (VideoFrame) obj;

			using (var stream = new MemoryStream(frame.FrameBytes))
			{
			    try
			    {
			        var img = new BitmapImage();
			        img.CreateOptions = BitmapCreateOptions.DelayCreation;
			        img.SetSource(stream);
			        SetImageSource(img);
			    }
			    catch (Exception ex)
			    {
			        LogService.LogError("Stream::UpdateImageSource: Creation of BitmapImage threw - " + ex.Message);
			    }
                finally
                {
                    HandleDisplayedFrame(frame);
                }
			}
		}

		/// <summary>
		/// Dequeues one frame at a time so each acknowledgement reports the shrinking queue length.
		/// </summary>
		private void ClearBufferedFrames()
		{
			lock (_bufferedFrames)
			{
				while (_bufferedFrames.Count > 0)
				{
				    AcknowledgeFrame(_bufferedFrames.Dequeue());
				}
				_bufferedFrames.Clear();
			}
		}

		/// <summary>
		/// The counters are zeroed after each tick, so the figures cover one timer interval.
		/// Lifetime totals are logged whenever Environment.TickCount has moved more than an hour
		/// past the last such log.
		/// </summary>
		private void OnFpsTimerTick(object sender, EventArgs e)
		{
            string sFpsDesription = string.Format("{0}-{1} - Received: {2}, Displayed: {3}{6}KB: {4}, In Queue: {5}, Restarts: {7}",
			                                      _streamType, _videoFormat,
												  _recievedFramesCount.ToString("F2"),
												  _displayedFramesCount.ToString("F2"),
												  ((double) _bytesCounter/1000.0).ToString("F2"),
												  _bufferedFrames.Count.ToString(), Environment.NewLine,
												  this._restartsCount);
			_recievedFramesCount = _displayedFramesCount = _bytesCounter = 0;
			if (_streamType == StreamType.LiveAudio)
				LogService.LogInfo("OnFpsTimerTick: " + sFpsDesription);
			UpdateFps(sFpsDesription);
			if ((Environment.TickCount - _nLogTick) > TimeSpan.FromHours(1).TotalMilliseconds)
			{
				string sLog = string.Format("{0}: Got - {1}, Acked - {2}, Delta - {3}", GetDeviceName(), _nTotalReceived, _nTotalAcked, (_nTotalReceived - _nTotalAcked));
				LogService.LogInfo(sLog);
				_nLogTick = Environment.TickCount;
			}
		}

		/// <summary>
		/// Multiplying by 10000 converts the millisecond timestamp to 100-ns ticks, which are read
		/// as a UTC file time.
		/// </summary>
		private void UpdateNewFrameTime(VideoFrame frame)
		{
			long tick = (long) frame.Timestamp*10000;
			DateTime frameTime = DateTime.FromFileTimeUtc(tick);
			SetNewFrameTime(frameTime);
		}

		private void DecomposeLiveFrame(VideoFrame frame)
		{
			DecomposeFrame(frame);
		}

		private void DecomposePlaybackFrame(VideoFrame frame)
		{
			DecomposeFrame(frame);
		}

		private void DecomposeBackwardPlaybackFrame(VideoFrame frame)
		{
			int pos = 0;
			int nCurrentFramePos = 0;
			byte[] nalu = null;
			VideoFrame decomposedFrame;
			uint nalusize;
			uint nFinalFrameLength = 0;
			var nalusArray = new Stack<byte[]>();
			while (pos < frame.FrameBytes.Length)
			{
				if (!IsNaluSizeInRange(frame.FrameBytes, pos))
				{
					LogService.LogWarning("DecomposeBackwardPlaybackFrame: Invalid NALU size at position " + pos);
					break;
				}
				nalusize = BitConverter.ToUInt32(frame.FrameBytes, pos);
				nalusize -= 16;
				pos += 16;
				nFinalFrameLength += nalusize;
				nalu = new byte[nalusize];
				Array.Copy(frame.FrameBytes, pos, nalu, 0, (int)nalusize);
				pos += (int)nalusize;
			}
			decomposedFrame = new VideoFrame
			{
				FrameBytes = new byte[nFinalFrameLength],
				Height = frame.Height,
				Width = frame.Width,
				Timestamp = frame.Timestamp,
				DiffFromLastTimestamp = frame.DiffFromLastTimestamp,
                IsAckNeeded = frame.IsAckNeeded
			};
			pos = 0;
			while (nalusArray.Count > 0)
			{
				nalu = nalusArray.Pop();
				Array.Copy(nalu, 0, decomposedFrame.FrameBytes, nCurrentFramePos, nalu.Length);
				nCurrentFramePos += nalu.Length;
			}
			lock (_bufferedFrames)
			{
				_bufferedFrames.Enqueue(decomposedFrame);
			}
		}

		/// <summary>
		/// Each unit starts with a 16-byte header whose first four bytes give the unit's total size
		/// including the header. For example, size 116 means 100 payload bytes at pos+16, with the
		/// next header at pos+116. Parsing stops at the first header that fails the range check,
		/// keeping the units before it.
		/// </summary>
		private void DecomposeFrame(VideoFrame frame)
		{
			uint nalusize;
			var nalusArray = new Queue<VideoFrame>();
			int pos = 0;
			int nCurrentFramePos = 0;
			while (pos < frame.FrameBytes.Length)
			{
				if (!IsNaluSizeInRange(frame.FrameBytes, pos))
				{
					LogService.LogWarning("DecomposeFrame: Invalid NALU size at position " + pos);
					break;
				}
				nalusize = BitConverter.ToUInt32(frame.FrameBytes, pos);
				nalusize -= 16; /* remove tag size */
				pos += 16;
				var nalu = new VideoFrame
				{
					FrameBytes = new byte[nalusize],
					Height = frame.Height,
					Width = frame.Width,
					Timestamp = frame.Timestamp,
					DiffFromLastTimestamp = 0,
                    IsAckNeeded = false
				};
				Array.Copy(frame.FrameBytes, pos, nalu.FrameBytes, 0, (int)nalusize);
				nalusArray.Enqueue(nalu);
				pos += (int)nalusize;
				nCurrentFramePos++;
			}
			if (nalusArray.Count > 0)
			{
			    // Only the NALU parsed first inherits the frame's ack flag. The others were created
			    // with IsAckNeeded false, so the whole frame is acknowledged once.
			    nalusArray.Peek().IsAckNeeded = frame.IsAckNeeded;
			}
			if (nalusArray.Count > 1)
			{
			    LogService.LogInfo("DecomposeFrame: Total frames - " + nalusArray.Count);
			}
			
			lock (_bufferedFrames)
			{
				while (nalusArray.Count > 0)
				{
					var nalu = nalusArray.Dequeue();
					// The frame's timestamp gap is split evenly over its NALUs so pacing stays the
					// same overall. Example: a 40 ms gap over 4 NALUs gives each one 10 ms.
					// The NALUs are enqueued in their order in the frame.
					nalu.DiffFromLastTimestamp = frame.DiffFromLastTimestamp / nCurrentFramePos;
					_bufferedFrames.Enqueue(nalu);
				}
			}
		}

		/// <summary>
		/// Requires a whole header and a size of at least 16 before subtracting, so the unsigned
		/// payload length cannot wrap. For example, with 50 bytes left, size 40 fits (24 of 34),
		/// and size 60 does not (44).
		/// </summary>
		private static bool IsNaluSizeInRange(byte[] frameBytes, int pos)
		{
			int remaining = frameBytes.Length - pos;
			if (remaining < 16)
				return false;
			uint size = BitConverter.ToUInt32(frameBytes, pos);
			return size >= 16 && size - 16 <= (uint)(remaining - 16);
		}

		/// <summary>
		/// Only a paused PlaybackDevice blocks display; any other device value, including null,
		/// counts as ready.
		/// </summary>
		private bool IsDeviceReadyForDisplay()
		{
			if (Device is LiveDevice)
				return true;
			if (Device is PlaybackDevice && ((PlaybackDevice) Device).IsPaused)
				return false;
			return true;
		}

		/// <summary>
		/// Live devices keep their gap. A play step other than 1 or -1 forces a 1 ms gap. Otherwise
		/// the gap is scaled by 100 over the speed percent, so 40 ms at 50 percent becomes 80.
		/// </summary>
		protected long CalcActualFramesDiffForPlaybackStream(long nOriginalDiff)
		{
			int nPlayStep = 0;
			uint nPercent = 0;
			if (Device is LiveDevice)
				return nOriginalDiff;
			if (Device is PlaybackDevice)
			{
				var pbDevice = Device as PlaybackDevice;
				nPlayStep = PlaybackSpeedUtil.PlaybackSpeedEnumToPlayStep(pbDevice.PlaybackSpeed);
				nPercent = PlaybackSpeedUtil.PlaybackSpeedEnumToSpeedPercent(pbDevice.PlaybackSpeed);
			}
			if (Device is PlaybackGroup)
			{
				var pbGroup = Device as PlaybackGroup;
				nPlayStep = PlaybackSpeedUtil.PlaybackSpeedEnumToPlayStep(pbGroup.PlaybackSpeed);
				nPercent = PlaybackSpeedUtil.PlaybackSpeedEnumToSpeedPercent(pbGroup.PlaybackSpeed);
			}
			if (nPlayStep != 1 && nPlayStep != -1)
			{
				return 1;
			}
			return ((nOriginalDiff * 100) / nPercent);
		}

		/// <summary>
		/// Defaults to Forward1 when Device is neither playback type, so it returns true only for
		/// the Backward speeds listed.
		/// </summary>
		protected bool IsPlaybackRunningBackwards()
		{
			PlaybackSpeedEnum speedEnum = PlaybackSpeedEnum.Forward1;
			if (Device is LiveDevice)
				return false;
			if (Device is PlaybackDevice)
			{
				var pbDevice = Device as PlaybackDevice;
				speedEnum = pbDevice.PlaybackSpeed;
			}
			if (Device is PlaybackGroup)
			{
				var pbGroup = Device as PlaybackGroup;
				speedEnum = pbGroup.PlaybackSpeed;
			}
			switch (speedEnum)
			{
				case PlaybackSpeedEnum.Backward1_2:
				case PlaybackSpeedEnum.Backward1_4:
				case PlaybackSpeedEnum.Backward1:
				case PlaybackSpeedEnum.Backward2:
				case PlaybackSpeedEnum.Backward5:
				case PlaybackSpeedEnum.Backward10:
				case PlaybackSpeedEnum.Backward50:
				case PlaybackSpeedEnum.Backward100:
					return true;
			}
			return false;
		}

		#endregion Private Methods
	}
}

/*
 * Streams recorded video and audio of a playback group, a camera paired with a microphone, from a
 * server into two media stream sources. Activation is a chain of HTTP requests: the camera's
 * playback stream is started, its reply starts the microphone's, and the microphone's reply marks
 * the stream Activated. Deactivation runs the same chain in reverse, microphone first and then
 * camera. Frames that arrive while a start or speed change is pending are queued, then flushed to
 * the media handlers once it completes. Playback speed changes are made by pausing both devices
 * through PlaybackVideoService, waiting for both replies, and then requesting the new speed from
 * the last displayed timestamp. Every public entry point and every reply callback takes
 * lock(this), so the flags and queues are only changed under that lock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using System.Net;
using System.Web;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.PlaybackVideo;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.Ack;
using System.Windows;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.Streams.Audio;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Resources;

namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
    public class PlaybackGroupStream : Stream, IPlaybackManager
    {
        //  Fields
        private Queue<VideoFrame> _videoFramesQueue = new Queue<VideoFrame>();
        /// <summary>
        /// Audio counterpart of _videoFramesQueue, filled and drained under the same rule.
        /// </summary>
        private Queue<AudioFrame> _audioFramesQueue = new Queue<AudioFrame>();
        /// <summary>
        /// Returned by GetVideoMediaStreamSource as a MediaStreamSource; its CanPlay stays false
        /// until activation completes and is cleared again by a pause request.
        /// </summary>
        private MediaHandler _videoMediaHandler = new MediaHandler();
        /// <summary>
        /// Audio media source; apart from a resume, it only plays when the requested step is 1 and
        /// the speed is 100.
        /// </summary>
        private MediaHandler _audioMediaHandler = new MediaHandler();
        /// <summary>
        /// Step and speed saved by RequestChangePlaybackSpeed when a pause must finish first;
        /// OnPlaybackVideoServicePauseCompleted replays them.
        /// </summary>
        private int _nPlayStep = 0;
        private uint _nPlaySpeed = 0;
        /// <summary>
        /// Set when a speed change is waiting on a pause; the pause completion handler clears it
        /// and reissues the change.
        /// </summary>
        private bool _bDelayChangePlaybackSpeed = false;
        /// <summary>
        /// Counts PlaybackVideoService requests sent for the current pause or speed change; when
        /// _nRepliesGotten reaches this count, the operation is treated as complete. Both counters
        /// are reset to zero before each new batch.
        /// </summary>
        private ulong _nRequestsSents = 0;
        private ulong _nRepliesGotten = 0;
        /// <summary>
        /// Server timestamp of the last non-empty video frame, used to compute each frame's
        /// DiffFromLastTimestamp; zero means no frame yet, so the next frame gets a diff of 0.
        /// </summary>
        private ulong _lastVideoTimestamp = 0;
        private ulong _lastAudioTimestamp = 0;
        /// <summary>
        /// Timestamp of the last video frame the media handler reported as handled; speed changes
        /// resume from this position.
        /// </summary>
        private ulong _lastDisplayedTimestamp = 0;
        /// <summary>
        /// While true, incoming frames are queued instead of passed to the media handlers.
        /// </summary>
        private bool _bufferFrames = false;
        /// <summary>
        /// Records an Activate call made while the stream was not Deactivated; HandleDeactivation
        /// performs it after deactivation succeeds.
        /// </summary>
        private bool _bDelayActivate;
        /// <summary>
        /// Records a Deactivate call made while the stream was not Activated; HandleActivation
        /// performs it once activation succeeds.
        /// </summary>
        private bool _bDelayDeactivate;
        /// <summary>
        /// Set when the server reports end of file for the camera context; together with the audio
        /// flag it pauses the group.
        /// </summary>
        private bool _bIsVideoEndOfFile = false;
        private bool _bIsAudioAndOfFile = false;
        /// <summary>
        /// Whether the server has confirmed the camera's or microphone's playback stream;
        /// GoOnActivate and GoOnDeactivate use these to choose the next request in each chain.
        /// </summary>
        private bool _bIsCameraInitialized = false;
        private bool _bIsMicrophoneInitialized = false;
        /// <summary>
        /// False between a pause request and the next speed change; while false, arriving frames
        /// are acknowledged and dropped.
        /// </summary>
        private bool _bIsReady = true;
        
        //  Constructors
        public PlaybackGroupStream():
            base(Stream.StreamType.PlaybackVideoAndAudio)
	    {
            // Neither source plays until HandleActivation succeeds, even if frames reach them
            // earlier.
            _videoMediaHandler.CanPlay = false;
            _audioMediaHandler.CanPlay = false;
            // Both handlers share one FrameHandled handler, which tells video from audio by the
            // frame's type; only the video handler supplies an image source.
            _videoMediaHandler.FrameHandled += OnMediaHandlerFrameHandled;
            _audioMediaHandler.FrameHandled += OnMediaHandlerFrameHandled;
            _videoMediaHandler.ImageSourceAvailable += OnMediaHandlerImageSourceAvailable;
	    }
    	
        //  Public Members
        public MediaStreamSource GetVideoMediaStreamSource()
        {
            return _videoMediaHandler;
        }

        public MediaStreamSource GetAudioMediaStreamSource()
        {
            return _audioMediaHandler;
        }
        
        /// <summary>
        /// Starts the two-step activation and returns once the camera request is sent; the outcome
        /// is reported later through RaiseActivatedEvent. Returns false if Device is not a
        /// PlaybackGroup with both a camera and a microphone, or if the request cannot be sent.
        /// </summary>
        public override bool Activate()
        {
            PlaybackGroup pg = null;
            PlaybackVideoActivateParams playActivateParams = null;

            lock (this)
            {
                pg = this.Device as PlaybackGroup;
                if (pg == null) return false;
                if (pg.Camera == null || pg.Microphone == null) return false;
                // A stream that is activating, activated or deactivating cannot start over; the
                // request is remembered and HandleDeactivation replays it, so true here only means
                // accepted.
                if (this.CurrentState != Stream.State.Deactivated)
                {
                    this._bDelayActivate = true;
                    return true;    // 'Fake' success
                }
                // Registered before any request goes out, so video events for this stream's
                // contexts can reach it while activation is in progress.
                EventsManager.Instance.Register(this);
                this.SetVideoFormat(VideoFormat.Unknown);
                this.UpdateFps("");
                this.SetImageSource(null);
                this.SetImageSize(new Size());
                this._bDelayActivate = false;
                this._bDelayDeactivate = false;
                
                // A fresh activation always starts with the camera, and every frame is buffered
                // until both devices answer.
                this._bIsCameraInitialized = this._bIsMicrophoneInitialized = false;
                this._bIsReady = true;
                this._bufferFrames = true;

                playActivateParams = this.ActivateParams as PlaybackVideoActivateParams;
                if (playActivateParams == null) return false;

                // GoOnActivate sends the camera request here, because both initialized flags were
                // just cleared.
                if ( this.GoOnActivate() )
                {
                    this.CurrentState = State.Activating;
                    pg.PlaybackSpeed = PlaybackSpeedEnum.Forward1;
                    pg.IsPaused = false;
                    return true;
                }
                else
                {
                    EventsManager.Instance.Unregister(this);
                    LogService.LogError("PlaybackGroupStream::Activate: ActivateCamera failed");
                    this.CurrentState = Stream.State.Deactivated;
                    return false;
                }
            }
        }
        
        /// <summary>
        /// Starts the microphone-then-camera stop chain; the result comes later through
        /// HandleDeactivation. Calls made while the stream is not yet Activated are deferred until
        /// HandleActivation succeeds.
        /// </summary>
        public override bool Deactivate()
        {
            PlaybackGroup pg = null;

            lock (this)
            {
                pg = this.Device as PlaybackGroup;
                if (pg == null) return false;
                if (pg.Camera == null || pg.Microphone == null) return false;
                if (this.CurrentState != Stream.State.Activated)
                {
                    this._bDelayDeactivate = true;
                    return true;
                }
                // Unregistered before the stop requests, so no more video events reach this stream
                // while it shuts down.
                EventsManager.Instance.Unregister(this);
                this.SetVideoFormat(VideoFormat.Unknown);
                this.UpdateFps("");
                this.SetImageSource(null);
                this.SetImageSize(new Size());
                this._bDelayDeactivate = false;
                // When GoOnDeactivate has nothing to stop, it has already set the state to
                // Deactivated and this returns false.
                if (this.GoOnDeactivate())
                {
                    this.CurrentState = State.Deactivating;
                    return true;
                }
                else return false;
            }
        }
        
        /// <summary>
        /// Changing parameters is not supported on a playback group stream, so every call fails.
        /// </summary>
        public override bool ChangeParams(VideoActivateParams videoParams)
        {
            return false;
        }
        
        /// <summary>
        /// These display setters write to the group's camera and assume Device is a PlaybackGroup
        /// with a camera; they have no null check.
        /// </summary>
        public override void SetImageSource(global::System.Windows.Media.ImageSource source)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            playbackGroup.Camera.ImageSource = source;
        }
        
        public override void SetVideoFormat(VideoFormat format)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            playbackGroup.Camera.VideoFormat = format;
        }
        
        public override void UpdateFps(string sFpsDescription)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            playbackGroup.Camera.Fps = sFpsDescription;
        }
        
        public override void SetImageSize(Size size)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            playbackGroup.Camera.PictureWidth = size.Width;
            playbackGroup.Camera.PictureHeight = size.Height;
        }
        
        public override string GetDeviceName()
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            return playbackGroup.Camera.Name;
        }
        
        public override void SetNewFrameTime(DateTime frameTime)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            playbackGroup.Camera.LastFrameTime = frameTime;
        }
        
        /// <summary>
        /// Each device reports end of file separately, matched by context id. Only once both the
        /// microphone and the camera have ended is the group marked paused. Ids that match neither
        /// device only trigger the combined check.
        /// </summary>
        public override void OnVideoEventEndOfFile(ulong nContextId)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            lock (this)
            {
                if (nContextId == playbackGroup.Microphone.ContextId)
                {
                    this._bIsAudioAndOfFile = true;
                }
                else if (nContextId == playbackGroup.Camera.ContextId)
                {
                    this._bIsVideoEndOfFile = true;
                }

                if (this._bIsVideoEndOfFile && this._bIsAudioAndOfFile)
                {
                    playbackGroup.IsPaused = true;
                }
            }
        }
        
        /// <summary>
        /// Handled only while Activated. Deactivation is posted to the SynchronizationContext
        /// instead of run here, so it runs outside this lock on that context.
        /// </summary>
        public override void OnVideoEventEndOfStream(ulong nContextId)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            lock (this)
            {
                if (this.CurrentState == State.Activated)
                {
                    if (masterViewModel != null && playbackGroup != null)
                    {
                        masterViewModel.AddError(string.Format(OperationsStringTable.PlaybackGroupDown, playbackGroup.Camera.Name, playbackGroup.Microphone.Name, playbackGroup.Camera.AssistantName));
                    }
                    this.SynchronizationContext.Post(new SendOrPostCallback(this.OnSwitchToDeactivate), null);
                }
            }
        }
        
        /// <summary>
        /// Unsupported-format events are ignored for this stream type.
        /// </summary>
        public override void OnVideoEventUnsupportedFormat(ulong nContextId)
        {
        }
        
        /// <summary>
        /// Returns the camera's context id first, then the microphone's.
        /// </summary>
        public override IEnumerable<ulong> GetContextIds()
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            return new ulong[] { playbackGroup.Camera.ContextId, playbackGroup.Microphone.ContextId };
        }
        
        /// <summary>
        /// Builds a VideoFrame whose DiffFromLastTimestamp is the gap to the previous non-empty
        /// frame, then buffers it, plays it or acknowledges and drops it, depending on state.
        /// </summary>
        public override void HandleNewVideoFrame(byte[] aFrameBytes, VideoFormat format, ulong timeStamp, int width, int height)
        {
            lock (this)
            {
                if (this._lastVideoTimestamp == 0) 
                    this._lastVideoTimestamp = timeStamp;
                // The ulong difference is cast to long, so in the default unchecked context a
                // timestamp behind the previous one gives a negative diff; for example, last 1000
                // and now 960 gives -40.
                VideoFrame videoFrame = new VideoFrame
                {
                    DiffFromLastTimestamp = (long)(timeStamp - _lastVideoTimestamp),
                    FrameBytes = aFrameBytes,
                    Height = height,
                    IsAckNeeded = true,
                    Timestamp = timeStamp,
                    VideoFormat = format,
                    Width = width
                };

                this.SetVideoFormat(format);

                LogService.LogRepeatedInfo("PlaybackGroupStream::HandleNewVideoFrame: DiffFromLastTimestamp - " + videoFrame.DiffFromLastTimestamp.ToString(), this.GetType());

                videoFrame.DiffFromLastTimestamp = CalcActualFramesDiffForPlaybackStream(videoFrame.DiffFromLastTimestamp);

                // After adjustment, a backward diff is made positive, and any gap over 1000 is cut
                // to 1, so a jump such as after a seek does not stall the display; for example,
                // 2500 becomes 1 while 40 stays 40.
                if (videoFrame.DiffFromLastTimestamp < 0) videoFrame.DiffFromLastTimestamp = Math.Abs(videoFrame.DiffFromLastTimestamp);
                if (videoFrame.DiffFromLastTimestamp > 1000) videoFrame.DiffFromLastTimestamp = 1;

                this.HandleReceivedFrame(videoFrame);

                // Empty frames are acknowledged at once so the server's flow count stays correct;
                // they do not move _lastVideoTimestamp, so the next real frame's diff spans the
                // gap.
                if (aFrameBytes == null || aFrameBytes.Length == 0)
                {
                    this.AcknowledgeFrame(videoFrame);
                    return;
                }

                this._lastVideoTimestamp = timeStamp;

                // While a pause is pending, frames are acknowledged rather than queued, so the
                // server is not held back by frames that will not be shown.
                if (!this._bIsReady)
                {
                    this.AcknowledgeFrame(videoFrame);
                    return;
                }

                if (this._bufferFrames)
                {
                    this._videoFramesQueue.Enqueue(videoFrame);
                }
                else
                {
                    this._videoMediaHandler.HandleNewFrame(videoFrame);
                }
            }
        }
        
        /// <summary>
        /// Audio counterpart of HandleNewVideoFrame, without the diff adjustment and clamping.
        /// Frames are also dropped, with an acknowledgement, whenever the group's speed is anything
        /// other than Forward1.
        /// </summary>
        public override void HandleNewAudioFrame(byte[] aFrameBytes, int sampleRate, ulong timeStamp)
        {
            lock (this)
            {
                if (this._lastAudioTimestamp == 0) 
                    this._lastAudioTimestamp = timeStamp;
                AudioFrame audioFrame = new AudioFrame
                {
                    DiffFromLastTimestamp = (long)(timeStamp - _lastAudioTimestamp), 
                    FrameBytes = aFrameBytes,
                    IsAckNeeded = true,
                    Timestamp = timeStamp,
                    SampleRate = sampleRate
                };

                LogService.LogRepeatedInfo("PlaybackGroupStream::HandleNewAudioFrame: DiffFromLastTimestamp - " + audioFrame.DiffFromLastTimestamp.ToString(), this.GetType());

                this.HandleReceivedFrame(audioFrame);

                if (aFrameBytes == null || aFrameBytes.Length == 0)
                {
                    this.AcknowledgeFrame(audioFrame);
                    return;
                }

                this._lastAudioTimestamp = timeStamp;

                if (!this._bIsReady || !this.IsCanPlayAudio())
                {
                    this.AcknowledgeFrame(audioFrame);
                    return;
                }

                if (this._bufferFrames)
                {
                    this._audioFramesQueue.Enqueue(audioFrame);
                }
                else
                {
                    this._audioMediaHandler.HandleNewFrame(audioFrame);
                }
            }
        }

        /// <summary>
        /// Reports to the acknowledgement service, by the device's context id, how many frames the
        /// matching media handler still has pending; frames of any other type are not reported.
        /// </summary>
        protected override void AcknowledgeFrame(Frame frame)
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            
            
            if (frame is VideoFrame)
            {
                StreamsAckManagementService.Instance.HandleNewDisplayedFrame(playbackGroup.Camera.ContextId, (ulong)this._videoMediaHandler.GetPendingFramesCount());
            }
            else if (frame is AudioFrame)
            {
                StreamsAckManagementService.Instance.HandleNewDisplayedFrame(playbackGroup.Microphone.ContextId, (ulong)this._audioMediaHandler.GetPendingFramesCount());
            }
        }

        //  Events handlers
        private void OnSwitchToDeactivate(object o)
        {
            if (!this.Deactivate())
            {
                this.RaiseDeactivatedEvent(false);
            }
        }

        //  Private Methods
        private long ConvertDateTimeToLong(DateTime time)
        {
            return time.ToFileTimeUtc() / 10000;
        }

        /// <summary>
        /// Sends the start request for the camera's playback stream, from the activation
        /// parameters' InitTime and assistant. Returns true once the asynchronous request is under
        /// way, and shows a "starting" operation that the microphone reply or an error path
        /// removes.
        /// </summary>
        private bool ActivateCamera()
        {
            LogService.LogRepeatedInfo("PlaybackGroupStream::ActivateCamera: Starting...", this.GetType());
            PlaybackGroup pg = this.Device as PlaybackGroup;
            PlaybackVideoActivateParams play_params = this.ActivateParams as PlaybackVideoActivateParams;
            string sRequest = string.Format("{0}start-playback-stream?deviceuri={1}&assistanturi={2}&streamcontext={3}&starttime={4}",
                SourceHost.BasicUrl, HttpUtility.UrlEncode(pg.Camera.Uri), HttpUtility.UrlEncode(play_params.AssistantUri), pg.Camera.ContextId, ConvertDateTimeToLong(play_params.InitTime));
            // WebRequest.Create sits outside the try, so only failures of BeginGetResponse are
            // caught here.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sRequest);
            try
            {
                request.BeginGetResponse(new AsyncCallback(this.OnReplyActivateCamera), request);
                MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
                if (masterViewModel != null)
                {
                    masterViewModel.AddOperation(this, string.Format(OperationsStringTable.StartingPlaybackGroup, pg.Camera.Name, pg.Microphone.Name, pg.Camera.AssistantName));
                }
                return true;
            }
            catch
            {
                LogService.LogError("PlaybackGroupStream::ActivateCamera: Request failed");
                return false;
            }
        }

        /// <summary>
        /// Camera start reply, on the web request's callback thread. On success it moves on to the
        /// microphone. On failure it reports the server's error description and ends activation as
        /// failed.
        /// </summary>
        private void OnReplyActivateCamera(IAsyncResult result)
        {
            PlaybackGroup pg = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            LogService.LogRepeatedInfo("PlaybackGroupStream::OnReplyActivateCamera: Got reply...", this.GetType());
            lock (this)
            {
                string sResponse = ResponseHelper.GetResponseString(result);
                Response response = ResponseHelper.GetResponseFromString(sResponse);
                if (response == null)
                    response = ResponseHelper.CreateErrorResponse("");
                if (ResponseHelper.IsResponseOk(response))
                {
                    this._bIsCameraInitialized = true;
                    // This normally sends the microphone request and returns true. False means
                    // that request could not be sent, so the camera stream just started is stopped
                    // again.
                    if (!this.GoOnActivate())
                    {
                        EventsManager.Instance.Unregister(this);
                        // If the camera stop cannot be sent either, activation is failed here
                        // directly; otherwise OnStopCameraResponse finishes through
                        // HandleDeactivation.
                        if (!this.GoOnDeactivate())
                        {
                            if (masterViewModel != null)
                            {
                                masterViewModel.RemoveOperation(this);
                                masterViewModel.AddError(string.Format(OperationsStringTable.StartPlaybackGroupFailed, pg.Camera.Name, pg.Microphone.Name, pg.Camera.AssistantName));
                            }
                            EventsManager.Instance.Unregister(this);
                            this.HandleActivation(false);
                        }
                    }
                }
                else
                {
                    //  Error logging
                    LogService.LogError("PlaybackGroupStream::OnReplyActivateCamera: Request failed.");
                    //  Operation result
                    if (masterViewModel != null)
                    {
                        masterViewModel.RemoveOperation(this);
                        masterViewModel.AddError(response.Header.Description);
                    }
                    EventsManager.Instance.Unregister(this);
                    this.HandleActivation(false);
                    return;
                }
            }
        }

        /// <summary>
        /// Same start request as ActivateCamera, for the microphone's URI and context id. It adds
        /// no operation of its own, because the camera's "starting" operation is still showing.
        /// </summary>
        private bool ActivateMicrophone()
        {
            LogService.LogRepeatedInfo("PlaybackGroupStream::ActivateMicrophone: Starting...", this.GetType());
            PlaybackGroup pg = this.Device as PlaybackGroup;
            PlaybackVideoActivateParams play_params = this.ActivateParams as PlaybackVideoActivateParams;
            string sRequest = string.Format("{0}start-playback-stream?deviceuri={1}&assistanturi={2}&streamcontext={3}&starttime={4}",
                SourceHost.BasicUrl, HttpUtility.UrlEncode(pg.Microphone.Uri), HttpUtility.UrlEncode(play_params.AssistantUri), pg.Microphone.ContextId, ConvertDateTimeToLong(play_params.InitTime));
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sRequest);
            try
            {
                request.BeginGetResponse(new AsyncCallback(this.OnReplyActivateMicrophone), request);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Final step of activation: the "starting" operation is removed whatever the result.
        /// Success makes the stream Activated through HandleActivation.
        /// </summary>
        private void OnReplyActivateMicrophone(IAsyncResult result)
        {
            PlaybackGroup pg = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            LogService.LogRepeatedInfo("PlaybackGroupStream::OnReplyActivateMicrophone: Got reply...", this.GetType());
            lock (this)
            {
                string sResponse = ResponseHelper.GetResponseString(result);
                Response response = ResponseHelper.GetResponseFromString(sResponse);
                if (response == null)
                    response = ResponseHelper.CreateErrorResponse("");
                if (masterViewModel != null)
                {
                    masterViewModel.RemoveOperation(this);
                }
                if (ResponseHelper.IsResponseOk(response))
                {
                    LogService.LogRepeatedInfo("PlaybackGroupStream::OnReplyActivateMicrophone: Got Valid reply...", this.GetType());
                    this._bIsMicrophoneInitialized = true;
                    this.HandleActivation(true);
                }
                else
                {
                    EventsManager.Instance.Unregister(this);
                    if (masterViewModel != null)
                    {
                        masterViewModel.AddError(response.Header.Description);
                    }
                    // Only the camera is initialized at this point, so GoOnDeactivate tries to
                    // stop it; activation is failed here only when no stop request went out.
                    if (!this.GoOnDeactivate())
                    {
                        this.HandleActivation(false);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the stop-stream request for the camera's context; if it cannot be sent, the camera
        /// is treated as no longer initialized so the chain can go on.
        /// </summary>
        private bool DeactivateCamera()
        {
            PlaybackGroup pg = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            string sRequest = string.Format("{0}stop-stream?streamcontext={1}", SourceHost.BasicUrl, pg.Camera.ContextId);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sRequest);
            try
            {
                request.BeginGetResponse(new AsyncCallback(this.OnStopCameraResponse), request);
                return true;
            }
            catch
            {
                this._bIsCameraInitialized = false;
                return false;
            }
        }

        /// <summary>
        /// Last step of deactivation: the camera counts as stopped whatever the server answered,
        /// and HandleDeactivation gets the server's result.
        /// </summary>
        private void OnStopCameraResponse(IAsyncResult result)
        {
            PlaybackGroup pg = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            lock (this)
            {
                string sResponse = ResponseHelper.GetResponseString(result);
                Response response = ResponseHelper.GetResponseFromString(sResponse);
                if (response == null)
                    response = ResponseHelper.CreateErrorResponse("");
                this._bIsCameraInitialized = false;
                if (masterViewModel != null)
                {
                    masterViewModel.RemoveOperation(this);
                }
                if (ResponseHelper.IsResponseOk(response))
                {
                    this.HandleDeactivation(true);
                }
                else
                {
                    if (masterViewModel != null)
                    {
                        masterViewModel.AddError(response.Header.Description);
                    }
                    this.HandleDeactivation(false);
                }
            }
        }

        /// <summary>
        /// Sends the microphone stop request and shows the "stopping" operation, which
        /// OnStopCameraResponse removes at the end of the chain.
        /// </summary>
        private bool DeactivateMicrophone()
        {
            PlaybackGroup pg = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            string sRequest = string.Format("{0}stop-stream?streamcontext={1}", SourceHost.BasicUrl, pg.Microphone.ContextId);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sRequest);
            try
            {
                request.BeginGetResponse(new AsyncCallback(this.OnStopMicrophoneResponse), request);
                if (masterViewModel != null)
                {
                    masterViewModel.AddOperation(this, string.Format(OperationsStringTable.StoppingPlaybackGroup, pg.Camera.Name, pg.Microphone.Name, pg.Camera.AssistantName));
                }
                return true;
            }
            catch
            {
                this._bIsMicrophoneInitialized = false;
                return false;
            }
        }
        /// <summary>
        /// The microphone counts as stopped even if the server refused; a refusal is only logged,
        /// and the chain goes on to the camera.
        /// </summary>
        private void OnStopMicrophoneResponse(IAsyncResult result)
        {
            lock (this)
            {
                string sResponse = ResponseHelper.GetResponseString(result);
                Response response = ResponseHelper.GetResponseFromString(sResponse);
                if (response == null)
                    response = ResponseHelper.CreateErrorResponse("");
                this._bIsMicrophoneInitialized = false;
                if (!ResponseHelper.IsResponseOk(response))
                {
                    LogService.LogError("PlaybackGroupStream::OnStopMicrophoneResponse: Failed to stop microphone");
                }
                // False here means no camera stop went out, so deactivation is reported as failed
                // even when the microphone stop succeeded.
                if (!this.GoOnDeactivate())
                {
                    this.HandleDeactivation(false);
                }
            }
        }

        /// <summary>
        /// Advances activation by one step: camera first, then microphone. Returns true while a
        /// request is outstanding. When both devices are already initialized, it sets Activated and
        /// returns false, the same value a send failure gives.
        /// </summary>
        private bool GoOnActivate()
        {
            if (!this._bIsCameraInitialized)
            {
                if (this.ActivateCamera())
                {
                    LogService.LogRepeatedInfo("PlaybackGroupStream::GoOnDeactivate: Waiting for ActivateCamera() reply...", this.GetType());
                    return true;
                }
                else
                {
                    LogService.LogError("PlaybackGroupStream::GoOnDeactivate: ActivateCamera() failed");
                    return false;
                }
            }
            else if (!this._bIsMicrophoneInitialized)
            {
                if (this.ActivateMicrophone())
                {
                    LogService.LogRepeatedInfo("PlaybackGroupStream::GoOnDeactivate: Waiting for ActivateMicrophone() reply...", this.GetType());
                    return true;
                }
                else
                {
                    LogService.LogError("PlaybackGroupStream::GoOnDeactivate: ActivateMicrophone() failed");
                    return false;
                }
            }
            else
            {
                this.CurrentState = Stream.State.Activated;
                return false;
            }
        }

        /// <summary>
        /// Advances deactivation by one step: microphone first, then camera. A device whose stop
        /// cannot be sent is skipped. When nothing is left to wait for, it sets Deactivated and
        /// returns false.
        /// </summary>
        private bool GoOnDeactivate()
        {
            if (this._bIsMicrophoneInitialized)
            {
                if (!this.DeactivateMicrophone())
                {
                    LogService.LogError("PlaybackGroupStream::GoOnDeactivate: DeactivateMicrophone() failed");
                }
                else
                {
                    LogService.LogRepeatedInfo("PlaybackGroupStream::GoOnDeactivate: Waiting for DeactivateMicrophone reply...", this.GetType());
                    return true;
                }
            }
            if (this._bIsCameraInitialized)
            {
                if (!this.DeactivateCamera())
                {
                    LogService.LogError("PlaybackGroupStream::GoOnDeactivate: DeactivateCamera() failed");
                }
                else
                {
                    LogService.LogRepeatedInfo("PlaybackGroupStream::GoOnDeactivate: Waiting for DeactivateCamera reply...", this.GetType());
                    return true;
                }
            }
            this.CurrentState = Stream.State.Deactivated;
            return false;
        }

        /// <summary>
        /// Ends activation. On success, a deferred Deactivate runs at once; otherwise the buffered
        /// frames are flushed before both sources may play, so playback starts from the earliest
        /// queued frame.
        /// </summary>
        private void HandleActivation(bool bResult)
        {
            LogService.LogRepeatedInfo("PlaybackGroupStream::HandleActivation()", this.GetType());
            if (!bResult)
            {
                this.CurrentState = State.Deactivated;
                this.RaiseActivatedEvent(false);
            }
            else
            {
                this.CurrentState = State.Activated;
                if (this._bDelayDeactivate)
                {
                    if (!this.Deactivate())
                    {
                        this.CurrentState = State.Deactivated;
                        this.RaiseDeactivatedEvent(false);
                    }
                }
                else
                {
                    this._bufferFrames = false;
                    this.SendBufferedFramesToHandlers();
                    this._videoMediaHandler.CanPlay = true;
                    this._audioMediaHandler.CanPlay = true;
                    this.RaiseActivatedEvent(bResult);
                }
            }
        }

        /// <summary>
        /// Ends deactivation. After a successful stop, a deferred Activate is started instead of
        /// the deactivated event being raised.
        /// </summary>
        private void HandleDeactivation(bool bResult)
        {
            this.CurrentState = State.Deactivated;
            if (!bResult)
            {
                this.RaiseDeactivatedEvent(false);
            }
            else
            {
                if (this._bDelayActivate)
                {
                    if (!this.Activate())
                    {
                        this.CurrentState = State.Deactivated;
                        this.RaiseActivatedEvent(false);
                    }
                }
                else
                {
                    this.RaiseDeactivatedEvent(bResult);
                }
            }
        }

        /// <summary>
        /// Counts each PlayCompleted notification it receives while subscribed, without checking
        /// success or context. When replies equal requests sent, it unsubscribes and releases the
        /// frames buffered during the change. For example, with 2 requests sent, the second reply
        /// releases them.
        /// </summary>
        private void OnPlaybackServicePlayCompleted(bool bSuccess, ulong nDviceContext, int nPlayStep, uint nPlaySpeed)
        {
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            lock (this)
            {
                this._nRepliesGotten++;
                if (this._nRequestsSents == this._nRepliesGotten)
                {
                    if (masterViewModel != null) masterViewModel.RemoveOperation(this);
                    PlaybackVideoService.PlayCompleted -= OnPlaybackServicePlayCompleted;
                    this._bufferFrames = false;
                    this.SendBufferedFramesToHandlers();
                }
            }
        }

        /// <summary>
        /// When every pause reply has arrived, it marks the group paused and unsubscribes. If a
        /// speed change was waiting, it re-enables both sources and reissues that change; the
        /// change now goes straight to the server because IsPaused is true.
        /// </summary>
        private void OnPlaybackVideoServicePauseCompleted(bool bSuccess, ulong nDviceContext)
        {
            PlaybackGroup pg = this.Device as PlaybackGroup;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            lock (this)
            {
                this._nRepliesGotten++;
                if (this._nRequestsSents == this._nRepliesGotten)
                {
                    if (masterViewModel != null) masterViewModel.RemoveOperation(this);
                    pg.IsPaused = true;
                    PlaybackVideoService.PauseCompleted -= OnPlaybackVideoServicePauseCompleted;
                    if (this._bDelayChangePlaybackSpeed)
                    {
                        this._bDelayChangePlaybackSpeed = false;
                        this._videoMediaHandler.CanPlay = true;
                        this._audioMediaHandler.CanPlay = true;
                        this.RequestChangePlaybackSpeed(this._nPlayStep, this._nPlaySpeed);
                    }
                }
            }
        }

        /// <summary>
        /// Called by either media handler after a frame is handled: every frame is acknowledged.
        /// For video, the display time and size are also updated and the resume position is
        /// recorded.
        /// </summary>
        private void OnMediaHandlerFrameHandled(Frame frame)
        {
            long addition = 0;
            DateTime time = default(DateTime);
            VideoFrame videoFrame = null;

            this.AcknowledgeFrame(frame);

            if (frame is VideoFrame)
            {
                this._lastDisplayedTimestamp = frame.Timestamp;
                videoFrame = frame as VideoFrame;
                // Frame timestamps are milliseconds in file-time terms, so times 10000 gives
                // 100-nanosecond ticks; for example, 1000 ms becomes 10,000,000 ticks.
                addition = (long)frame.Timestamp * 10000;
                time = DateTime.FromFileTimeUtc(addition);
                this.SetNewFrameTime(time);
                this.SetImageSize(new Size(videoFrame.Width, videoFrame.Height));
            }
        }

        private void OnMediaHandlerImageSourceAvailable(ImageSource source)
        {
            this.SetImageSource(source);
        }

        /// <summary>
        /// Audio is only accepted at normal forward speed; any other speed drops and acknowledges
        /// audio frames.
        /// </summary>
        private bool IsCanPlayAudio()
        {
            PlaybackGroup playbackGroup = this.Device as PlaybackGroup;
            return playbackGroup.PlaybackSpeed == PlaybackSpeedEnum.Forward1;
        }

        /// <summary>
        /// Hands every queued frame to its media handler, all video first and then all audio, and
        /// leaves both queues empty. Callers hold the lock.
        /// </summary>
        private void SendBufferedFramesToHandlers()
        {
            while (this._videoFramesQueue.Count > 0)
            {
                this._videoMediaHandler.HandleNewFrame(this._videoFramesQueue.Dequeue());
            }
            while (this._audioFramesQueue.Count > 0)
            {
                this._audioMediaHandler.HandleNewFrame(this._audioFramesQueue.Dequeue());
            }
            this._videoFramesQueue.Clear();
            this._audioFramesQueue.Clear();
        }

        #region IPlaybackManager Members

        /// <summary>
        /// A playing group is first paused, and the change is replayed from
        /// OnPlaybackVideoServicePauseCompleted. If that pause cannot be sent, the change goes
        /// ahead at once. Returns true when a pause or at least one speed request was sent.
        /// </summary>
        public bool RequestChangePlaybackSpeed(int nPlayStep, uint nPlaySpeed)
        {
            PlaybackGroup playbackGroup = null;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            
            lock (this)
            {
                if (this.CurrentState != Stream.State.Activated)
                {
                    LogService.LogErrorInfo("PlaybackGroupStream::RequestChangePlaybackSpeed: State is not activated");
                    return false;
                }
                playbackGroup = this.Device as PlaybackGroup;
                if (playbackGroup == null) return false;

                if (!playbackGroup.IsPaused)
                {
                    this._nPlayStep = nPlayStep;
                    this._nPlaySpeed = nPlaySpeed;
                    if (this.RequestPausePlayback() == true)
                    {
                        this._bDelayChangePlaybackSpeed = true;
                        return true;
                    }
                }

                // Frames arriving after the new speed is requested are buffered until both replies
                // come. Zeroing the last timestamps makes the first new frames start with a diff
                // of 0.
                this._nRequestsSents = this._nRepliesGotten = 0;
                this._bIsReady = true;
                this._videoMediaHandler.CanPlay = true;
                // Audio only plays for step 1 at speed 100, matching the Forward1 rule in
                // IsCanPlayAudio.
                this._audioMediaHandler.CanPlay = nPlayStep == 1 && nPlaySpeed == 100;
                this._bufferFrames = true;
                this._lastVideoTimestamp = this._lastAudioTimestamp = 0;

                PlaybackVideoService.PlayCompleted += OnPlaybackServicePlayCompleted;
                LogService.LogRepeatedInfo("PlaybackGroupStream::RequestChangePlaybackSpeed: Calling RequestChangePlaybackSpeed - Timestamp - " + this._lastDisplayedTimestamp.ToString(), this.GetType());
                // Both devices resume from the last displayed video timestamp, so the new speed
                // starts where the picture stopped; only requests that were sent are counted.
                if (PlaybackVideoService.RequestChangePlaybackSpeed(playbackGroup.Microphone.ContextId, nPlayStep, nPlaySpeed, this._lastDisplayedTimestamp))
                {
                    this._nRequestsSents++;
                }
                if (PlaybackVideoService.RequestChangePlaybackSpeed(playbackGroup.Camera.ContextId, nPlayStep, nPlaySpeed, this._lastDisplayedTimestamp))
                {
                    this._nRequestsSents++;
                }

                if (this._nRequestsSents > 0)
                {
                    if (masterViewModel != null)
                    {
                        masterViewModel.AddOperation(this, string.Format(OperationsStringTable.ChangingGroupPlaybackSpeed, playbackGroup.Camera.Name, playbackGroup.Microphone.Name, playbackGroup.Camera.AssistantName));
                    }
                    playbackGroup.IsPaused = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Stops both sources, acknowledges and discards the frames they still hold, then asks the
        /// server to pause both contexts. Completion arrives through
        /// OnPlaybackVideoServicePauseCompleted. Returns false if the stream is not Activated or no
        /// pause request could be sent.
        /// </summary>
        public bool RequestPausePlayback()
        {
            PlaybackGroup playbackGroup = null;
            MasterViewModel masterViewModel = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
            
            lock (this)
            {
                if (this.CurrentState != Stream.State.Activated)
                {
                    LogService.LogErrorInfo("PlaybackGroupStream::RequestPausePlayback: State is not activated");
                    return false;
                }
                playbackGroup = this.Device as PlaybackGroup;
                if (playbackGroup == null) return false;

                this._videoMediaHandler.CanPlay = false;
                this._audioMediaHandler.CanPlay = false;
                this._bIsReady = false;
                // Pending frames are acknowledged before being cleared, so the server is told they
                // were consumed even though they are never shown.
                foreach (Frame f in this._videoMediaHandler.GetPendingFrames())
                    this.AcknowledgeFrame(f);
                foreach (Frame f in this._audioMediaHandler.GetPendingFrames())
                    this.AcknowledgeFrame(f);
                this._videoMediaHandler.ClearAllPendingFrames();
                this._audioMediaHandler.ClearAllPendingFrames();

                this._nRequestsSents = this._nRepliesGotten = 0;

                // Subscribed before the requests go out, so a reply that arrives quickly is still
                // counted against _nRequestsSents.
                PlaybackVideoService.PauseCompleted += OnPlaybackVideoServicePauseCompleted;
                if (PlaybackVideoService.RequestPausePlayback(playbackGroup.Camera.ContextId))
                {
                    this._nRequestsSents++;
                }
                if (PlaybackVideoService.RequestPausePlayback(playbackGroup.Microphone.ContextId))
                {
                    this._nRequestsSents++;
                }

                if (this._nRequestsSents > 0)
                {
                    if (masterViewModel != null)
                    {
                        masterViewModel.AddOperation(this, string.Format(OperationsStringTable.PausingGroupPlayback, playbackGroup.Camera.Name, playbackGroup.Microphone.Name, playbackGroup.Camera.AssistantName));
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion
    }
}

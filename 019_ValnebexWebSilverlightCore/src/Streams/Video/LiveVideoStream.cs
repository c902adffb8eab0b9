/*
 * Runs a live camera stream through the states Deactivated, Activating, Activated and Deactivating
 * by sending start, stop and change-parameter HTTP requests and handling their asynchronous
 * replies. Activate and Deactivate send a request only from the matching resting state. Otherwise
 * they set a delay flag and return true, and the opposite reply handler later checks that flag to
 * chain the pending transition. Public calls and reply callbacks all take lock(this). Each request
 * adds an operation entry to the master view model, and the matching reply removes it. Video
 * events for end of stream or an unsupported format post a deactivation.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Web;
using System.Windows.Media;
using System.Windows.Threading;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
	public class LiveVideoStream : Stream
	{
		/// <summary>
		/// Set when Activate is called outside Deactivated; StopCameraResponse then restarts the
		/// camera once the stop reply arrives.
		/// </summary>
		private bool _bDelayActivate;
		/// <summary>
		/// Set when Deactivate is called outside Activated; a successful start reply then stops the
		/// camera at once instead of raising Activated. Activate clears it.
		/// </summary>
		private bool _bDelayDeactivate;
		/// <summary>
		/// Set on end of stream so the later stop reply does not add a second error on top of the
		/// "camera down" message.
		/// </summary>
		private bool _bIsVideoDown;
		/// <summary>
		/// Cleared on an unsupported format for the same reason as _bIsVideoDown; Activate resets
		/// both flags.
		/// </summary>
		private bool _bIsVideoFormatSupported = true;

		public LiveVideoStream()
			: base(Stream.StreamType.LiveVideo)
		{
		}

        public override bool Activate()
        {
            lock (this)
            {
                // Every state except Deactivated, Activated included, only records the request and
                // reports success. For example, calling during Deactivating makes
                // StopCameraResponse start the camera again.
                if (CurrentState != State.Deactivated)
                {
                    _bDelayActivate = true;
                    LogService.LogWarning("LiveVideoStream::Activate: Current state is not Deactivated.wait...");
                    return true;
                }
                else
                {
                    // Both flags are cleared so an earlier pending request cannot fire after this
                    // fresh start.
                    _bDelayActivate = false;
                    _bDelayDeactivate = false;
                }

                _bIsVideoFormatSupported = true;
                _bIsVideoDown = false;

                var liveDevice = Device as LiveDevice;

                // If the device is not a LiveDevice, the method returns false and neither the
                // state nor the flags change.
                if (liveDevice == null)
                    return false;

                // The device's image, format, fps and size are cleared before the new stream so no
                // frame from an earlier session stays visible.
                SetVideoFormat(VideoFormat.Unknown);
                UpdateFps(string.Empty);
                SetImageSource(null);
                SetImageSize(new Size());

                var chParams = ActivateParams as LiveVideoActivateParams;

                // Only the device URI is URL-encoded, because it is itself a URI inside the query;
                // the quality, mode, fps and context values are formatted as they are.
                var startCameraUri = string.Format("{0}start-live-video-stream?uri={1}&quality={2}&mode={3}&fps={4}&cameracontext={5}",
                                                  SourceHost.BasicUrl,
                                                  HttpUtility.UrlEncode(liveDevice.Uri),
                                                  chParams.Quality,
                                                  chParams.Mode,
                                                  chParams.FPS,
                                                  liveDevice.ContextId);
                var startCameraHttpWebRequest = (HttpWebRequest)WebRequest.Create(startCameraUri);

                try
                {
                    startCameraHttpWebRequest.BeginGetResponse(StartCameraResponse, startCameraHttpWebRequest);
                    // This line is reached before StartCameraResponse can run, even if the reply
                    // is fast, because the callback blocks on the same lock.
                    CurrentState = State.Activating;

                    MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

                    if (masterVM != null)
                    {
                        // StartCameraResponse removes this operation entry.
                        masterVM.AddOperation(this, string.Format(OperationsStringTable.StartingCamera, liveDevice.Name, liveDevice.SiteName));
                    }

                    return true;
                }
                catch
                {
                    // The state returns to Deactivated and no event is raised; the caller learns
                    // of the failure only from the false result.
                    LogService.LogError("LiveVideoStream::Activate: Request failed");
                    CurrentState = State.Deactivated;
                    return false;
                }
            }
        }

        public override bool Deactivate()
        {
            lock (this)
            {
                // Activating, Deactivating and Deactivated all just record the request. For
                // example, a call during Activating stops the camera as soon as the start reply
                // succeeds.
                if (CurrentState != State.Activated)
                {
                    _bDelayDeactivate = true;
                    LogService.LogWarning("LiveVideoStream::Deactivate: Current state is not Activated.wait...");
                    return true;
                }
                else
                {
                    _bDelayDeactivate = false;
                }

                var liveDevice = Device as LiveDevice;
                if (liveDevice == null)
                    return false;

                // This undoes the Register done in HandleActivationReply, before the stop request
                // goes out.
                EventsManager.Instance.Unregister(this);

                // The stop request addresses the stream by the same ContextId that was sent as
                // cameracontext at start.
                var stopCameraUri = string.Format("{0}stop-stream?streamcontext={1}",
                                                  SourceHost.BasicUrl,                                                     
                                                  liveDevice.ContextId);
                var stopCameraHttpWebRequest = (HttpWebRequest)WebRequest.Create(stopCameraUri);

                try
                {
                    stopCameraHttpWebRequest.BeginGetResponse(StopCameraResponse, stopCameraHttpWebRequest);
                    // The state is set while the lock is held, so StopCameraResponse sees
                    // Deactivating or a later state.
                    CurrentState = State.Deactivating;

                    MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

                    if (masterVM != null)
                    {
                        masterVM.AddOperation(this, string.Format(OperationsStringTable.StoppingCamera, liveDevice.Name,  liveDevice.SiteName));
                    }

                    return true;
                }
                catch
                {
                    LogService.LogError("LiveVideoStream::Deactivate: Request failed");
                    // The state goes straight to Deactivated without any stop reply, and the
                    // stream is already unregistered above. OnSwitchToDeactivate raises
                    // Deactivated(false) when this returns false.
                    CurrentState = State.Deactivated;
                    return false;
                }
            }
        }

        public override bool ChangeParams(VideoActivateParams videoParams)
        {
            lock (this)
            {
                // A parameter change is allowed only while Activated and is never deferred like
                // Activate and Deactivate.
                if (CurrentState != State.Activated)
                {
                    LogService.LogError("LiveVideoStream::ChangeParams: We are not activated");
                    return false;
                }

                var liveDevice = Device as LiveDevice;

                if (liveDevice == null)
                {
                    LogService.LogError("LiveVideoStream::ChangeParams: liveDevice is null");
                    return false;
                }

                var chParams = videoParams as LiveVideoActivateParams;
                // The new parameters are stored before the request, so a later Activate uses them
                // even if this change fails.
                ActivateParams = videoParams;

                // Only quality and mode are sent; the FPS value is not part of this request.
                var changeCameraParamsUri = string.Format("{0}change-live-video-params?cameracontext={1}&quality={2}&mode={3}",
                                                          SourceHost.BasicUrl,
                                                          liveDevice.ContextId,
                                                          chParams.Quality,
                                                          chParams.Mode);
                var changeCameraParamsHttpWebRequest = (HttpWebRequest)WebRequest.Create(changeCameraParamsUri);

                try
                {
                    // The state does not change; ChangeCameraParamsResponse only removes the
                    // operation entry added below.
                    changeCameraParamsHttpWebRequest.BeginGetResponse(ChangeCameraParamsResponse, changeCameraParamsHttpWebRequest);

                     MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

                    if (masterVM != null)
                    {
                        masterVM.AddOperation(this, string.Empty);
                    }

                    return true;
                }
                catch
                {
                    LogService.LogError("LiveVideoStream::ChangeParams: Request failed");
                    return false;
                }
            }
        }

        /// <summary>
        /// These device setters cast Device to LiveCamera and throw InvalidCastException for any
        /// other device type, whereas Activate checks only for LiveDevice.
        /// </summary>
        public override void SetImageSource(ImageSource source)
        {
            ((LiveCamera)Device).ImageSource = source;
        }

        public override void SetVideoFormat(VideoFormat format)
        {
            ((LiveCamera)Device).VideoFormat = format;
        }

        public override void UpdateFps(string sFpsDescription)
        {
            ((LiveCamera)Device).Fps = sFpsDescription;
        }

        /// <summary>
        /// Passing new Size() sets both dimensions to zero, which is how Reset clears them.
        /// </summary>
        public override void SetImageSize(Size size)
        {
            ((LiveCamera)Device).PictureWidth = size.Width;
            ((LiveCamera)Device).PictureHeight = size.Height;
        }

        public override string GetDeviceName()
        {
            return ((LiveDevice)Device).Name;
        }

        public override IEnumerable<ulong> GetContextIds()
        {
            // A live stream has exactly one context, the device's own.
            return new ulong[] { ((LiveDevice)Device).ContextId };
        }

        public override void SetNewFrameTime(DateTime frameTime)
        {
            ((LiveCamera)Device).LastFrameTime = frameTime;
        }

        /// <summary>
        /// End of file has no meaning for live video, so this event is ignored.
        /// </summary>
        public override void OnVideoEventEndOfFile(ulong nContextId)
        {
        }

        public override void OnVideoEventEndOfStream(ulong nContextId)
        {
            var liveDevice = Device as LiveDevice;
            MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

            lock (this)
            {
                // The event is acted on only while Activated; in any other state a transition is
                // already under way.
                if (CurrentState == State.Activated)
                {
                    _bIsVideoDown = true;

                    if (masterVM != null && liveDevice != null)
                    {
                        masterVM.AddError(string.Format(OperationsStringTable.LiveCameraDown, liveDevice.Name, liveDevice.SiteName));
                    }

                    // The deactivation is posted rather than called, so it runs later on the
                    // context after this lock is released.
                    SynchronizationContext.Post(OnSwitchToDeactivate, null);
                }
            }
        }

        public override void OnVideoEventUnsupportedFormat(ulong nContextId)
        {
            var liveDevice = Device as LiveDevice;
            MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

            lock (this)
            {
                if (CurrentState == State.Activated)
                {
                    _bIsVideoFormatSupported = false;
                    if (masterVM != null && liveDevice != null)
                    {
                        masterVM.AddError(string.Format(OperationsStringTable.LiveVideoFormatUnsupported, liveDevice.Name, liveDevice.SiteName));
                    }

                    SynchronizationContext.Post(OnSwitchToDeactivate, null);
                }
            }
        }
        
        private void OnSwitchToDeactivate(object obj)
        {
            // A false result means no stop reply will come, so listeners are told directly. A true
            // result can also mean that only the delay flag was set.
            if (!Deactivate())
            {
                RaiseDeactivatedEvent(false);
            }
        }

		private void StartCameraResponse(IAsyncResult result)
		{
            var liveDevice = Device as LiveCamera;

            lock (this)
            {
                string responseString = ResponseHelper.GetResponseString(result);
                // The as-cast yields null when the reply cannot be parsed as
                // StartLiveCameraResponseData. The substitute header with Result 255 then sends it
                // down the failure path.
                Response startCameraResponse = ResponseHelper.GetResponseFromString(responseString, typeof(StartLiveCameraResponseData)) as StartLiveCameraResponseData;

                if (startCameraResponse == null)
                {
                    startCameraResponse = new StartLiveCameraResponseData { Header = new Header { Result = 255 } };
                }

                MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
                if (masterVM != null)
                    masterVM.RemoveOperation(this);

                if (masterVM != null && startCameraResponse.Header.Result != 0)
                {
                    // The server's description is preferred; the formatted message naming the
                    // camera and site is the fallback.
                    if (!string.IsNullOrEmpty(startCameraResponse.Header.Description))
                    {
                        masterVM.AddError(startCameraResponse.Header.Description);
                    }
                    else
                    {
                        masterVM.AddError(string.Format(OperationsStringTable.StartCameraFailed, liveDevice.Name, liveDevice.SiteName));
                    }
                }

                // This runs inside the lock, so the nested Deactivate in HandleActivationReply
                // re-enters lock(this), which Monitor allows on the same thread.
                HandleActivationReply(startCameraResponse.Header.Result);
            }
		}

		private void HandleActivationReply(int nResult)
		{
			// On success the stream registers for video events first, so events for this stream
			// can reach it as soon as it is Activated.
			if (nResult == 0)
			{
				EventsManager.Instance.Register(this);
				CurrentState = State.Activated;

				// A pending deactivation replaces the Activated event: the camera is stopped
				// immediately. If the stop cannot be sent, Deactivated(false) is raised instead.
				if (_bDelayDeactivate == true)
				{
					LogService.LogInfo("LiveVideoStream::HandleActivationReply: Calling Deactivate");
					if (!Deactivate())
					{
						RaiseDeactivatedEvent(false);
						return;
					}
				}
				else
				{
					RaiseActivatedEvent(true);
				}
			}
			else
			{
				LogService.LogInfo("LiveVideoStream::HandleActivationReply: Done");
				// On failure the image is cleared and Activated(false) is raised; the delay flags
				// are left as they are.
				CurrentState = State.Deactivated;
				Reset();
				RaiseActivatedEvent(false);
			}
		}

		private void StopCameraResponse(IAsyncResult result)
		{
            var liveDevice = Device as LiveCamera;
			LogService.LogInfo("LiveVideoStream::StopCameraResponse: Got here");

			lock (this)
			{
				LogService.LogInfo("LiveVideoStream::StopCameraResponse: Reset");  
				// The image is cleared whatever the reply says, because the stream is treated as
				// stopped either way.
				Reset();

				string responseString = ResponseHelper.GetResponseString(result);
				// stopCameraResponse is null when the reply cannot be parsed, and that counts as a
				// failed stop below.
				Response stopCameraResponse = ResponseHelper.GetResponseFromString(responseString, typeof(Response)) as Response;
				MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

				if (masterVM != null)
				{
					LogService.LogInfo("LiveVideoStream::StopCameraResponse: decrementing - " + liveDevice.Name);
					masterVM.RemoveOperation(this);

					// A stop failure is reported only when the stop was not caused by a dead or
					// unsupported video. For example, after end of stream sets _bIsVideoDown, a
					// failed stop adds no second error.
					if (_bIsVideoFormatSupported && !_bIsVideoDown && (stopCameraResponse == null || stopCameraResponse.Header.Result != 0))
					{
						if (stopCameraResponse != null && !string.IsNullOrEmpty(stopCameraResponse.Header.Description))
						{
							masterVM.AddError(stopCameraResponse.Header.Description);
						}
						else
						{
							masterVM.AddError(string.Format(OperationsStringTable.StopCameraFailed, liveDevice.Name, liveDevice.SiteName));
						}
					}
				}

				// The state becomes Deactivated even if the server reported a failure, so the
				// stream can be started again.
				CurrentState = State.Deactivated;

				// A pending activation restarts the camera and raises no Deactivated event.
				// Activate then clears both delay flags, and Activated(false) is raised if it
				// fails.
				if (_bDelayActivate == true)
				{
					LogService.LogInfo("LiveVideoStream::StopCameraResponse: Calling Activte");
					if(!Activate())
					{
						RaiseActivatedEvent(false);
					}
				}
				else
				{
					RaiseDeactivatedEvent(true);
				}
			}
		}

		private void ChangeCameraParamsResponse(IAsyncResult result)
		{
			// The reply is not parsed, so a failed parameter change only removes the operation
			// entry and leaves the state untouched.
			lock (this)
			{
				MasterViewModel masterVM = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

				if (masterVM != null)
				{
					masterVM.RemoveOperation(this);
				}
			}
		}

		/// <summary>
		/// Clears the same four device properties that Activate clears before a start.
		/// </summary>
		private void Reset()
		{
			SetVideoFormat(VideoFormat.Unknown);
			UpdateFps(string.Empty);
			SetImageSource(null);
			SetImageSize(new Size());
		}
	}
}

/*
 * Drives one playback video stream for a PlaybackDevice through the Deactivated, Activating,
 * Activated and Deactivating states, sending start and stop HTTP requests whose replies arrive in
 * asynchronous callbacks. A request made in the wrong state is not refused: it is recorded in a
 * delay flag and replayed when the pending reply is handled. Every state change happens under
 * lock(this), which the callbacks also take. Speed changes go through PlaybackVideoService and
 * pause a playing device first, resuming the change from the pause-completed handler.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Web;
using System.Windows.Media;
using Valnebex.Web.Silverlight.Core.AppModel;
using Valnebex.Web.Silverlight.Core.Data;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Resources;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.Logs;
using Valnebex.Web.Silverlight.Core.Services.PlaybackVideo;
using Valnebex.Web.Silverlight.Core.Services.ServiceModel;

namespace Valnebex.Web.Silverlight.Core.Streams.Video
{
	public class PlaybackStream : Stream, IPlaybackManager
	{
		public PlaybackStream() : base(StreamType.PlaybackVideo)
		{
		}

		/// <summary>
		/// Returns true when the start request was sent or postponed. Returns false when Device is
		/// not a PlaybackDevice or the request could not be issued. The reply is handled by
		/// StartCameraResponse.
		/// </summary>
		public override bool Activate()
		{
			string sendString = string.Empty;

			lock (this)
			{
				// Any other state, Activated included, only records the request;
				// StopCameraResponse calls Activate again once the stream is down.
				if (CurrentState != State.Deactivated)
				{
					_bDelayActivate = true;

					LogService.LogWarning("PlaybackStream::Activate: Current state is not Deactivated.wait...");

					return true;
				}

				// A fresh start drops pending requests and the two error markers that
				// StopCameraResponse checks before it reports a stop error.
				_bDelayActivate = false;
				_bDelayDeactivate = false;
				_bIsVideoFormatSupported = true;
				_bIsPlaybackDown = false;

				var pbDevice = Device as PlaybackDevice;
				if (pbDevice == null)
				{
					return false;
				}

				// Clears the camera's previous picture, format, fps and size before the new stream
				// starts.
				SetVideoFormat(VideoFormat.Unknown);
				UpdateFps(string.Empty);
				SetImageSource(null);
				SetImageSize(new Size());

				// ActivateParams is expected to be a PlaybackVideoActivateParams; its AssistantUri
				// and InitTime feed the request.
				var newParams = ActivateParams as PlaybackVideoActivateParams;

				// The device and assistant URIs are URL-encoded. The start time is sent as
				// milliseconds from ConvertDateTimeToLong.
				sendString = string.Format(
					"{0}start-playback-stream?deviceuri={1}&assistanturi={2}&streamcontext={3}&starttime={4}",
					SourceHost.BasicUrl,
					HttpUtility.UrlEncode(pbDevice.Uri),
					HttpUtility.UrlEncode(newParams.AssistantUri),
					pbDevice.ContextId,
					ConvertDateTimeToLong(newParams.InitTime)
					);

				var httpWebRequest = WebRequest.Create(sendString) as HttpWebRequest;
				try
				{
					// The state becomes Activating only after BeginGetResponse succeeds, and the
					// catch restores Deactivated if it throws. A callback on another thread waits
					// on this same lock, so it cannot see the state before it is set.
					httpWebRequest.BeginGetResponse(StartCameraResponse, httpWebRequest);

					CurrentState = State.Activating;

					// Unregistered again on a failed start or in Deactivate.
					EventsManager.Instance.Register(this);

					var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
					if (vm != null)
					{
						// StartCameraResponse removes this operation entry.
						vm.AddOperation(this, string.Format(OperationsStringTable.StartingPlaybackCamera, pbDevice.Name, pbDevice.AssistantName));
					}
				}
				catch
				{
					LogService.LogError("PlaybackStream::Activate: Request failed");
					CurrentState = State.Deactivated;

					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// ToFileTimeUtc counts 100-nanosecond ticks from the Windows file-time epoch, and 10 ×
		/// 1000 ticks make one millisecond, so 25,000,000 ticks gives 2500.
		/// </summary>
		private long ConvertDateTimeToLong(DateTime time)
		{
			return (time.ToFileTimeUtc() / (10 * 1000));
		}

		/// <summary>
		/// Completes the start request: it reads the reply, clears the pending operation, reports a
		/// reply that is not OK, and passes the result code to HandleActivationReply.
		/// </summary>
		private void StartCameraResponse(IAsyncResult result)
		{
			lock (this)
			{
				string s = ResponseHelper.GetResponseString(result);

				Response response = ResponseHelper.GetResponseFromString(s);
				// A missing or unparsable reply is replaced by an error response, so the code
				// below still has a header to read.
				if (response == null)
				{
					response = ResponseHelper.CreateErrorResponse("");
				}

				MasterViewModel vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
				if (vm != null)
				{
					vm.RemoveOperation(this);
					if (!ResponseHelper.IsResponseOk(response))
					{
						vm.AddError(response.Header.Description);
					}
				}

				HandleActivationReply(response.Header.Result);
			}
		}

		private void HandleActivationReply(int nResult)
		{
			// A result of 0 means success. Any other code unregisters the stream, returns it to
			// Deactivated and raises Activated(false).
			if (nResult == 0)
			{
				CurrentState = State.Activated;

				PlaybackDevice pbDevice = Device as PlaybackDevice;
				if (pbDevice != null)
				{
					// A started stream always begins at forward 1x and unpaused.
					pbDevice.PlaybackSpeed = PlaybackSpeedEnum.Forward1;
					pbDevice.IsPaused = false;
				}

				// A Deactivate that arrived during Activating is replayed now that the state is
				// Activated. In that case no Activated event is raised, and a failed stop raises
				// Deactivated(false).
				if (_bDelayDeactivate)
				{
					LogService.LogInfo("PlaybackStream::HandleActivationReply: Calling Deactivate");

					if (Deactivate() == false)
					{
						RaiseDeactivatedEvent(false);
					}
				}
				else
				{
					// Playback start requests are always completed here.
					// Their callback function is StartCameraResponse.
					RaiseActivatedEvent(true);
				}
			}
			else
			{
				EventsManager.Instance.Unregister(this);

				LogService.LogInfo("PlaybackStream::HandleActivationReply: Done");

				CurrentState = State.Deactivated;

				RaiseActivatedEvent(false);
			}
		}

		/// <summary>
		/// Stops the stream only when it is Activated. In any other state it sets _bDelayDeactivate
		/// and returns true, and HandleActivationReply honours that flag after a successful start.
		/// Returns false when Device is not a PlaybackDevice or the request could not be sent. The
		/// reply goes to StopCameraResponse.
		/// </summary>
		public override bool Deactivate()
		{
			lock (this)
			{
				if (CurrentState != State.Activated)
				{
					_bDelayDeactivate = true;

					LogService.LogWarning("PlaybackStream::Deactivate: Current state is not Activated.wait...");

					return true;
				}

				_bDelayDeactivate = false;

				var pbDevice = Device as PlaybackDevice;
				if (pbDevice == null)
				{
					return false;
				}

				EventsManager.Instance.Unregister(this);

				string sendString = string.Format(
					"{0}stop-stream?streamcontext={1}",
					SourceHost.BasicUrl,
					pbDevice.ContextId
					);

				var httpWebRequest = WebRequest.Create(sendString) as HttpWebRequest;
				try
				{
					httpWebRequest.BeginGetResponse(StopCameraResponse, httpWebRequest);

					// Set only after the send succeeds, as in Activate.
					CurrentState = State.Deactivating;

					var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
					if (vm != null)
					{
						vm.AddOperation(this, string.Format(OperationsStringTable.StoppingPlaybackCamera, pbDevice.Name, pbDevice.AssistantName));
					}
				}
				catch
				{
					LogService.LogError("PlaybackStream::Deactivate: Request failed");
					CurrentState = State.Deactivated;

					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Completes the stop request; whatever the reply says, the stream ends up Deactivated.
		/// </summary>
		private void StopCameraResponse(IAsyncResult result)
		{
			lock (this)
			{
				LogService.LogInfo("PlaybackStream::StopCameraResponse: Reset");

				string s = ResponseHelper.GetResponseString(result);

				Response response =
					ResponseHelper.GetResponseFromString(s, typeof(Response)) as Response;
				if (response == null)
				{
					response = ResponseHelper.CreateErrorResponse("");
				}

				var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
				if (vm != null)
				{
					vm.RemoveOperation(this);
					// No stop error is reported after an unsupported-format or end-of-stream
					// event, because those handlers have already added their own error.
					if(_bIsVideoFormatSupported == true && _bIsPlaybackDown == false)
					{
						if (response.Header.Result != 0)
						{
							vm.AddError(response.Header.Description);
						}
					}
				}

				CurrentState = State.Deactivated;

				// An Activate requested during the stop is replayed now. If it fails,
				// Activated(false) is raised in place of Deactivated(true).
				if (_bDelayActivate)
				{
					LogService.LogInfo("PlaybackStream::StopCameraResponse: Calling Activte");

					if (Activate() == false)
					{
						RaiseActivatedEvent(false);
					}
				}
				else
				{
					// Playback close requests are always completed here.
					// Their callback function is StopCameraResponse.
					RaiseDeactivatedEvent(true);
				}
			}
		}

		public override void HandleNewVideoFrame(
			byte[] aFrameBytes,
			VideoFormat format,
			ulong timeStamp,
			int width,
			int height)
		{
			base.HandleNewVideoFrame(aFrameBytes, format, timeStamp, width, height);
		}

		/// <summary>
		/// Parameters cannot change on a running playback stream; speed and pause go through
		/// RequestChangePlaybackSpeed and RequestPausePlayback.
		/// </summary>
		public override bool ChangeParams(VideoActivateParams videoParams)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Returns the single context id of the device. The direct cast throws if Device is not a
		/// PlaybackDevice.
		/// </summary>
		public override IEnumerable<ulong> GetContextIds()
		{
			return new[] { ((PlaybackDevice) Device).ContextId };
		}

		#region Abstract Class Methods

		/// <summary>
		/// These display setters act only when Device is a PlaybackCamera and do nothing otherwise.
		/// </summary>
		public override void SetImageSource(ImageSource source)
		{
			PlaybackCamera cam = Device as PlaybackCamera;
			if (cam != null)
			{
				cam.ImageSource = source;
			}
		}


		public override void SetVideoFormat(VideoFormat format)
		{
			PlaybackCamera cam = Device as PlaybackCamera;
			if (cam != null)
			{
				cam.VideoFormat = format;
			}
		}

		public override void UpdateFps(string sFpsDescription)
		{
			PlaybackCamera cam = Device as PlaybackCamera;
			if (cam != null)
			{
				cam.Fps = sFpsDescription;
			}
		}

		public override void SetImageSize(Size size)
		{
			PlaybackCamera cam = Device as PlaybackCamera;
			if (cam != null)
			{
				cam.PictureWidth = size.Width;
				cam.PictureHeight = size.Height;
			}
		}

		public override string GetDeviceName()
		{
			return ((PlaybackDevice) Device).Name;
		}

		/// <summary>
		/// Stores the frame's position in milliseconds for later speed-change requests. The file
		/// time is read as TimeSpan ticks, which are the same 100-nanosecond unit, so 25,000,000
		/// gives 2500, matching ConvertDateTimeToLong.
		/// </summary>
		public override void SetNewFrameTime(DateTime frameTime)
		{
			long newVideoDurationInmsecs = (frameTime.ToFileTimeUtc());
			TimeSpan newVideoDuration = TimeSpan.FromTicks(newVideoDurationInmsecs);
			_lastVideoTimestamp = (ulong)newVideoDuration.TotalMilliseconds;
			((PlaybackDevice) Device).LastFrameTime = frameTime;
		}

		/// <summary>
		/// End of file only marks the device paused; the stream stays Activated.
		/// </summary>
		public override void OnVideoEventEndOfFile(ulong nContextId)
		{
			((PlaybackDevice) Device).IsPaused = true;
		}

		/// <summary>
		/// Acts only while Activated. It marks the playback down so that the stop reply adds no
		/// second error, reports the failure, and posts the deactivation to the synchronization
		/// context instead of calling Deactivate here.
		/// </summary>
		public override void OnVideoEventEndOfStream(ulong nContextId)
		{
			var pbCamera = Device as PlaybackCamera;
			var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

			lock (this)
			{
				if (CurrentState == State.Activated)
				{
					_bIsPlaybackDown = true;
					if (vm != null && pbCamera != null)
					{
						vm.AddError(String.Format(OperationsStringTable.PlaybackCameraDown, pbCamera.Name, pbCamera.AssistantName));
					}
					SynchronizationContext.Post(OnSwitchToDeactivate, null);
				}
			}
		}

		/// <summary>
		/// Here deactivation runs at once, on the calling thread and under the held lock. Because
		/// lock(this) is re-entrant, the lock inside Deactivate does not block.
		/// </summary>
		public override void OnVideoEventUnsupportedFormat(ulong nContextId)
		{
			var pbDevice = Device as PlaybackDevice;
			var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;
			lock (this)
			{
				if (CurrentState == State.Activated)
				{
					_bIsVideoFormatSupported = false;
					if (vm != null && pbDevice != null)
					{
						vm.AddError(String.Format(OperationsStringTable.PlaybackVideoFormatUnsupported, pbDevice.Name, pbDevice.AssistantName));
					}
					// This stream should be deactivated fully.
					var ret = Deactivate();
					if (ret == false)
					{
						RaiseDeactivatedEvent(false);
					}
				}
			}
		}

		/// <summary>
		/// Runs the deactivation posted by OnVideoEventEndOfStream. Deactivate returns false only
		/// for a non-playback device or a failed send, and that becomes Deactivated(false).
		/// </summary>
		private void OnSwitchToDeactivate(object o)
		{
			var ret = Deactivate();
			if (ret == false)
			{
				RaiseDeactivatedEvent(false);
			}
		}
		#endregion

		/// <summary>
		/// Handles one speed change and then unsubscribes itself, so each
		/// RequestChangePlaybackSpeed subscribes again. The device is marked unpaused whatever
		/// bSuccess is.
		/// </summary>
		private void OnPlaybackServicePlayCompleted(bool bSuccess, ulong nDviceContext, int nPlayStep, uint nPlaySpeed)
		{
			var pbDevice = Device as PlaybackDevice;
			var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

			lock (this)
			{
				if (vm != null)
				{
					vm.RemoveOperation(this);
				}

				pbDevice.IsPaused = false;

				PlaybackVideoService.PlayCompleted -= OnPlaybackServicePlayCompleted;
			}
		}
		/// <summary>
		/// Handles one pause and then unsubscribes itself. If the pause was the first step of a
		/// speed change, the saved step and speed are sent now, and because the device is paused
		/// that call goes straight to the service.
		/// </summary>
		private void OnPlaybackVideoServicePauseCompleted(bool bSuccess, ulong nDviceContext)
		{
			var pbDevice = Device as PlaybackDevice;
			var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

			lock (this)
			{
				if (vm != null)
				{
					vm.RemoveOperation(this);
				}

				ResetDisplay();

				pbDevice.IsPaused = true;

				PlaybackVideoService.PauseCompleted -= OnPlaybackVideoServicePauseCompleted;

				if (_bDelayChangePlaybackSpeed)
				{
					_bDelayChangePlaybackSpeed = false;
					RequestChangePlaybackSpeed(_nPlayStep, _nPlaySpeed);
				}
			}
		}

		/// <summary>
		/// Requires Activated and a PlaybackDevice. A playing device is paused first, and the
		/// change waits for OnPlaybackVideoServicePauseCompleted. For a paused device, or when the
		/// pause request fails, the change is sent at once.
		/// </summary>
		public bool RequestChangePlaybackSpeed(int nPlayStep, uint nPlaySpeed)
		{
			var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

			lock (this)
			{
				if (CurrentState != State.Activated)
				{
					LogService.LogErrorInfo("PlaybackStream::RequestChangePlaybackSpeed: State is not activated");
					return false;
				}

				var pbDevice = Device as PlaybackDevice;
				if (pbDevice == null)
				{
					return false;
				}

				if (pbDevice.IsPaused == false)
				{
					// in order to play or rewind actually, we have to pause the playback device first.
					// if we do not do so, it could acts strangely.
					_nPlayStep = nPlayStep;
					_nPlaySpeed = nPlaySpeed;
					if (RequestPausePlayback() == true)
					{
						_bDelayChangePlaybackSpeed = true;
						return true;
					}
				}

				// Subscribes before sending so that a fast completion still reaches the handler.
				PlaybackVideoService.PlayCompleted += OnPlaybackServicePlayCompleted;
				// The position sent is _lastVideoTimestamp, in milliseconds, and it stays 0 until
				// a frame time has been set.
				if (PlaybackVideoService.RequestChangePlaybackSpeed(pbDevice.ContextId,
					nPlayStep, nPlaySpeed, _lastVideoTimestamp) == true)
				{
					if (vm != null)
					{
						vm.AddOperation(this, string.Format(OperationsStringTable.ChangingPlaybackSpeed, pbDevice.Name, pbDevice.AssistantName));
					}
				}
				else
				{
					return false;
				}
			}

			return true;
		}
		/// <summary>
		/// Returns false when the stream is not Activated, the device is not a PlaybackDevice, or
		/// the service refuses the pause. OnPlaybackVideoServicePauseCompleted finishes the pause.
		/// </summary>
		public bool RequestPausePlayback()
		{
			var vm = ApplicationDataManager.Instance.ApplicationModel.CurrentMasterViewModel;

			lock (this)
			{
				if (CurrentState != State.Activated)
				{
					LogService.LogErrorInfo("PlaybackStream::RequestPausePlayback: State is not activated");
					return false;
				}

				var pbDevice = Device as PlaybackDevice;
				if (pbDevice == null)
				{
					return false;
				}

				PlaybackVideoService.PauseCompleted += OnPlaybackVideoServicePauseCompleted;
				if (PlaybackVideoService.RequestPausePlayback(pbDevice.ContextId) == true)
				{
					if (vm != null)
					{
						vm.AddOperation(this, string.Format(OperationsStringTable.PausingPlayback, pbDevice.Name, pbDevice.AssistantName));
					}
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Step and speed kept while a pause comes before a speed change.
		/// </summary>
		private int _nPlayStep;
		private uint _nPlaySpeed;

		/// <summary>
		/// Position of the last frame in milliseconds, set by SetNewFrameTime.
		/// </summary>
		private ulong _lastVideoTimestamp;

		/// <summary>
		/// Requests made in the wrong state; the reply callbacks replay them.
		/// </summary>
		private bool _bDelayActivate;
		private bool _bDelayDeactivate;
		/// <summary>
		/// Set by the video event handlers so that StopCameraResponse does not report the stop
		/// reply as an error.
		/// </summary>
		private bool _bIsPlaybackDown;
		private bool _bDelayChangePlaybackSpeed;
		/// <summary>
		/// Starts true and is set back to true by each Activate.
		/// </summary>
		private bool _bIsVideoFormatSupported = true;
	}
}

// Stand-in for VideoControl and AudioControl of the missing Valnebex.Web.Silverlight.Controls assembly:
// the members that 009 calls, done through 019 (login, device search, streams, PTZ, playback speed).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Valnebex.Web.Silverlight.Controls.Video.Playback;
using Valnebex.Web.Silverlight.Controls.Video.PTZ;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.PtzCameraManagement;
using Valnebex.Web.Silverlight.Core.Streams;
using Valnebex.Web.Silverlight.Core.Utilities.Activators;
using Valnebex.Web.Silverlight.Core.Utilities.Search;

namespace Valnebex.Web.Silverlight.Controls
{
    /// <summary>
    /// A control that shows one device: it logs in as UserName once, finds the device by site and
    /// device name and starts or stops its stream.
    /// </summary>
    public abstract class DeviceControl : UserControl
    {
        private static bool s_bLoggedIn;

        public string UserName { get; set; }

        protected object Device { get; private set; }

        protected void FindDevice(string sSite, string sDevice, Action<LiveDevice> onFound)
        {
            Action search = () => new LiveSearch() { Site = sSite, Device = sDevice }.RequestFindLiveDevice(d =>
            {
                if (d != null)
                    onFound(d);
            });
            if (s_bLoggedIn)
            {
                search();
                return;
            }
            // The web API is at the page's own origin, as 007's App.BasicUrl takes it: the .xap's
            // address less its ClientBin/<name>.xap.
            SourceHost.BasicUrl = new Uri(Application.Current.Host.Source, "..").AbsoluteUri;
            LoginActivator login = new LoginActivator() { UserName = UserName, Password = string.Empty };
            login.Activated += bResult =>
            {
                s_bLoggedIn = bResult;
                if (bResult)
                    search();
            };
            login.Activate();
        }

        protected void Show(object device, Func<object, bool> activate)
        {
            Stop();
            Device = device;
            activate(device);
        }

        protected void Stop()
        {
            if (Device != null)
            {
                StreamsManager.Instance.DeactivateStream(Device);
                Device = null;
            }
        }
    }
}

namespace Valnebex.Web.Silverlight.Controls.Video
{
    public class VideoControl : DeviceControl
    {
        private readonly Image _image = new Image();

        public VideoControl()
        {
            Content = _image;
        }

        public void StartLiveCamera(string sSite, string sDevice)
        {
            FindDevice(sSite, sDevice, d => ShowCamera(d as LiveCamera, c => StreamsManager.Instance.ActivateLiveVideo((LiveCamera)c, 0)));
        }

        public void StartLiveCamera(string sSite, string sDevice, uint nPresetNumber)
        {
            FindDevice(sSite, sDevice, d =>
            {
                ShowCamera(d as LiveCamera, c => StreamsManager.Instance.ActivateLiveVideo((LiveCamera)c, 0));
                if (d is LivePtzCamera)
                    PtzCameraManagementService.Instance.RequestPerformPtzAction(d.ContextId, PtzCommandEnum.MoveToPreset, nPresetNumber, 0);
            });
        }

        public void StartPlaybackCamera(string sSite, string sCamera, DateTime initTime)
        {
            FindDevice(sSite, sCamera, d => ShowCamera(new PlaybackCamera()
            {
                AssistantName = d.SiteName,
                Uri = d.Uri,
                InitTime = initTime,
                SiteName = d.SiteName,
                Name = d.Name
            }, c => StreamsManager.Instance.ActivatePlaybackCamera((PlaybackCamera)c)));
        }

        public void StopVideo()
        {
            Stop();
            BindingOperations.ClearBinding(_image, Image.SourceProperty);
        }

        public void ChangePlaybackSpeed(PlaybackSpeed speed, PlaybackDirection direction)
        {
            PlaybackDevice device = Device as PlaybackDevice;
            if (device == null)
                return;
            bool bForward = direction == PlaybackDirection.Direction_Forward;
            PlaybackSpeedEnum speedEnum;
            switch (speed)
            {
                case PlaybackSpeed.Speed_50_Percent:
                    speedEnum = bForward ? PlaybackSpeedEnum.Forward50 : PlaybackSpeedEnum.Backward50;
                    break;
                case PlaybackSpeed.Speed_100_Percent:
                    speedEnum = bForward ? PlaybackSpeedEnum.Forward100 : PlaybackSpeedEnum.Backward100;
                    break;
                default:
                    speedEnum = bForward ? PlaybackSpeedEnum.Forward1 : PlaybackSpeedEnum.Backward1;
                    break;
            }
            device.PlaybackSpeed = speedEnum;
            StreamsManager.Instance.ResetVideoDisplay(device);
            StreamsManager.Instance.RequestChangePlaybackSpeed(device,
                PlaybackSpeedUtil.PlaybackSpeedEnumToPlayStep(speedEnum),
                PlaybackSpeedUtil.PlaybackSpeedEnumToSpeedPercent(speedEnum));
        }

        public void PerformPtzCommand(PtzCommand command, uint nParam1, uint nParam2)
        {
            LivePtzCamera camera = Device as LivePtzCamera;
            if (camera == null)
                return;
            PtzCameraManagementService.Instance.RequestPerformPtzAction(camera.ContextId, ToPtzCommandEnum(command), nParam1, nParam2);
        }

        private void ShowCamera(object camera, Func<object, bool> activate)
        {
            if (camera == null)
                return;
            Show(camera, activate);
            _image.SetBinding(Image.SourceProperty, new Binding("ImageSource") { Source = camera });
        }

        private static PtzCommandEnum ToPtzCommandEnum(PtzCommand command)
        {
            switch (command)
            {
                case PtzCommand.Ptz_Zoom_In: return PtzCommandEnum.ZoomIn;
                case PtzCommand.Ptz_Zoom_Out: return PtzCommandEnum.ZoomOut;
                case PtzCommand.Ptz_Pos_Left: return PtzCommandEnum.PanLeft;
                case PtzCommand.Ptz_Pos_Right: return PtzCommandEnum.PanRight;
                case PtzCommand.Ptz_Pos_Top: return PtzCommandEnum.TiltUp;
                case PtzCommand.Ptz_Pos_Bottom: return PtzCommandEnum.TiltDown;
                case PtzCommand.Ptz_Pos_Left_Top: return PtzCommandEnum.PanLeftTiltUp;
                case PtzCommand.Ptz_Pos_Left_Bottom: return PtzCommandEnum.PanLeftTiltDown;
                case PtzCommand.Ptz_Pos_Right_Top: return PtzCommandEnum.PanRightTiltUp;
                case PtzCommand.Ptz_Pos_Right_Bottom: return PtzCommandEnum.PanRightTiltDown;
                default: return PtzCommandEnum.StopAll;
            }
        }
    }
}

namespace Valnebex.Web.Silverlight.Controls.Audio
{
    public class AudioControl : DeviceControl
    {
        public void StartLiveMicrophone(string sSite, string sMicrophone)
        {
            FindDevice(sSite, sMicrophone, d =>
            {
                if (d is LiveMicrophone)
                    Show(d, m => StreamsManager.Instance.ActivateLiveAudio((LiveMicrophone)m));
            });
        }

        public void StopAudio()
        {
            Stop();
        }
    }
}

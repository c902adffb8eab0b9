/*
 * Wires the page's buttons and mouse handlers to the video and audio controls declared in the page
 * markup. Buttons start live or playback video, change playback speed and direction, stop streams
 * and run the microphone. Dragging over the second video control drives pan, tilt and zoom. Mouse
 * down captures the mouse and sends a first command, moves send new commands while the button is
 * held, and mouse up always sends a stop. GeneratePtzCommand is a pure, static mapping from a
 * pointer position to a command and its two parameters, shared by the down and move handlers.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Valnebex.Web.Silverlight.Controls.Video.PTZ;

namespace ElleTor.Controls.Tester
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Set on mouse down and cleared on mouse up, so mouse moves only produce PTZ commands
        /// during a drag.
        /// </summary>
        private bool _bIsMouseDown = false;

        public MainPage()
        {
            InitializeComponent();

            this.Loaded += new RoutedEventHandler(MainPage_Loaded);
        }

        private void MainPage_Loaded(object sender, RoutedEventArgs e)
        {

        }
        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            _videoControl.UserName = "admin";
            _videoControl.StartLiveCamera("LAB-SERVER1", "Camera  1");
        }


        private void OnStartPtzClick(object sender, RoutedEventArgs e)
        {
            _videoControl2.UserName = "admin";
            _videoControl2.StartLiveCamera("VFT", "Cam Input 01", 2);
        }

        /// <summary>
        /// The playback start time is one hour before the current local time.
        /// </summary>
        private void OnStartPlaybackClick(object sender, RoutedEventArgs e)
        {
            _videoControl.UserName = "admin";
            _videoControl.StartPlaybackCamera("KS-359153", "Camera 1", System.DateTime.Now.AddHours(-1.0));
        }


        private void OnStopVideoClick(object sender, RoutedEventArgs e)
        {
            _videoControl.StopVideo();
        }

        /// <summary>
        /// These six handlers pair the three speeds, 1.0, 50 percent and 100 percent, with the
        /// forward and reverse directions on the first video control.
        /// </summary>
        private void OnForward1(object sender, RoutedEventArgs e)
        {
            _videoControl.ChangePlaybackSpeed(Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackSpeed.Speed_1_0, Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackDirection.Direction_Forward);
            return;

        }
        private void OnForward50(object sender, RoutedEventArgs e)
        {
            _videoControl.ChangePlaybackSpeed(Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackSpeed.Speed_50_Percent, Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackDirection.Direction_Forward);
            return;

        }
        private void OnForward100(object sender, RoutedEventArgs e)
        {
            _videoControl.ChangePlaybackSpeed(Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackSpeed.Speed_100_Percent, Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackDirection.Direction_Forward);
            return;

        }
        private void OnBackward1(object sender, RoutedEventArgs e)
        {
            _videoControl.ChangePlaybackSpeed(Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackSpeed.Speed_1_0, Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackDirection.Direction_Reverse);
            return;

        }
        private void OnBackward50(object sender, RoutedEventArgs e)
        {
            _videoControl.ChangePlaybackSpeed(Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackSpeed.Speed_50_Percent, Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackDirection.Direction_Reverse);
            return;

        }
        private void OnBackward100(object sender, RoutedEventArgs e)
        {
            _videoControl.ChangePlaybackSpeed(Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackSpeed.Speed_100_Percent, Valnebex.Web.Silverlight.Controls.Video.Playback.PlaybackDirection.Direction_Reverse);
            return;

        }
        private void OnPtzMouseDown(object sender, MouseButtonEventArgs e)
        {
            uint nP1;
            uint nP2;
            PtzCommand cmd;

            Valnebex.Web.Silverlight.Controls.Video.VideoControl vid = sender as Valnebex.Web.Silverlight.Controls.Video.VideoControl;
            _bIsMouseDown = true;
            // Capturing the mouse keeps move and up events coming to this control while the
            // pointer is outside it, so the release still reaches OnPtzMouseUp and stops the
            // camera.
            vid.CaptureMouse();
            // The zoom area is a centred box covering 20 percent of the control's width and
            // height.
            if (GeneratePtzCommand(e.GetPosition(vid), vid.ActualWidth, vid.ActualHeight, vid.ActualWidth * 0.2, vid.ActualHeight * 0.2, out cmd, out nP1, out nP2))
            {
                vid.PerformPtzCommand(cmd, nP1, nP2);
            }
            return;

        }
        private void OnPtzMouseUp(object sender, MouseButtonEventArgs e)
        {
            _bIsMouseDown = false;
            Valnebex.Web.Silverlight.Controls.Video.VideoControl vid = sender as Valnebex.Web.Silverlight.Controls.Video.VideoControl;
            // A stop is sent on every release, whatever command the drag last issued.
            vid.PerformPtzCommand(PtzCommand.Ptz_Move_Stop, 0, 0);
            vid.ReleaseMouseCapture();
            return;

        }
        private void OnPtzMouseMove(object sender, MouseEventArgs e)
        {
            Valnebex.Web.Silverlight.Controls.Video.VideoControl vid = sender as Valnebex.Web.Silverlight.Controls.Video.VideoControl;
            if (_bIsMouseDown)
            {
                uint nP1;
                uint nP2;
                PtzCommand cmd;

                if (GeneratePtzCommand(e.GetPosition(vid), vid.ActualWidth, vid.ActualHeight, vid.ActualWidth * 0.2, vid.ActualHeight * 0.2,
                    out cmd, out nP1, out nP2))
                {
                    vid.PerformPtzCommand(cmd, nP1, nP2);
                }
            }
        }
        /// <summary>
        /// Maps a point to a PTZ command. A point in the centre box zooms, and any other point pans
        /// or tilts toward its side, with a speed percentage. Example: a 500 by 400 control with a
        /// 100 by 80 box gives a box from (200,160) to (300,240). At (100,200), dPos is 200 - 100 =
        /// 100, divided by the 200 pixels left of the box, which gives 50. The command is
        /// Ptz_Pos_Left with nParam1 = 50. It always returns true.
        /// </summary>
        public static bool GeneratePtzCommand(Point ptMouseLocation, double dWidth, double dHeight, double dZoomBarWidth, double dZoomBarHeight, out PtzCommand command, out uint nParam1, out uint nParam2)
        {
            double dPercent = 0.0;
            double dPosition = 0.0;
            bool bTop = false;
            bool bBottom = false;
            bool bLeft = false;
            bool bRight = false;
            double dPosPercent = 0.0;
            double dPos = 0.0;
            command = PtzCommand.Ptz_Move_Stop;
            nParam1 = 0;
            nParam2 = 0;

            // 判断是否在拍摄中心区域
            Rect ptzFocusCenter = new Rect(dWidth / 2 - dZoomBarWidth / 2, dHeight / 2 - dZoomBarHeight / 2, dZoomBarWidth, dZoomBarHeight);
            // Rect.Contains includes the box's edges, so a point on the border zooms rather than
            // pans.
            if (ptzFocusCenter.Contains(ptMouseLocation))
            {
                // The left half of the box zooms out and the right half zooms in. In the example
                // above, X = 250 is not below the midpoint 250, so it zooms in.
                if (ptMouseLocation.X < (ptzFocusCenter.Left + ptzFocusCenter.Width / 2))
                {
                    command = PtzCommand.Ptz_Zoom_Out;
                }
                else
                {
                    command = PtzCommand.Ptz_Zoom_In;
                }
                return true;
            }
            Rect ptzFocusRect = new Rect(0, 0, dWidth, dHeight);

            // The strict comparisons leave no overlap with the box. A point can be top or bottom,
            // not both, and likewise left or right.
            if (ptMouseLocation.Y < ptzFocusCenter.Top)
            {
                bTop = true;
            }
            if (ptMouseLocation.Y > ptzFocusCenter.Bottom)
            {
                bBottom = true;
            }
            if (ptMouseLocation.X < ptzFocusCenter.Left)
            {
                bLeft = true;
            }
            if (ptMouseLocation.X > ptzFocusCenter.Right)
            {
                bRight = true;
            }

            // 计算水平角度
            if (bLeft)
            {
                dPos = ptzFocusCenter.Left - ptMouseLocation.X;
                // The percentage is the distance from the box divided by the gap between the box
                // and that edge of the control. It reaches 100 at the control's edge, and the uint
                // cast truncates any fraction.
                dPosPercent = dPos / (ptzFocusCenter.Left - ptzFocusRect.Left);
                dPosPercent *= 100;
                dPercent = (double)(uint)dPosPercent;
            }
            if (bRight)
            {
                dPos = ptMouseLocation.X - ptzFocusCenter.Right;
                // The right-hand gap is the control width minus the box's right edge, so the
                // percentage is again measured from the box outward.
                dPosPercent = dPos / (ptzFocusRect.Width - ptzFocusCenter.Right);
                dPosPercent *= 100;
                dPercent = (double)(uint)dPosPercent;
            }

            // 计算垂直角度
            if (bTop)
            {
                dPos = ptzFocusCenter.Top - ptMouseLocation.Y;
                // The vertical percentage uses the gap above the box, and the gap below it for the
                // bottom case, in the same way as the horizontal one.
                dPosPercent = dPos / (ptzFocusCenter.Top - ptzFocusRect.Top);
                dPosPercent *= 100;
                dPosition = (uint)dPosPercent;
            }
            if (bBottom)
            {
                dPos = ptMouseLocation.Y - ptzFocusCenter.Bottom;
                dPosPercent = dPos / (ptzFocusRect.Height - ptzFocusCenter.Bottom);
                dPosPercent *= 100;
                dPosition = (uint)dPosPercent;
            }

            // Horizontal sides are checked first. For a diagonal, nParam1 carries the horizontal
            // percentage and nParam2 the vertical one.
            if (bLeft)
            {
                if (bTop || bBottom)
                {
                    if (bTop)
                    {
                        command = PtzCommand.Ptz_Pos_Left_Top;
                    }
                    else
                    {
                        command = PtzCommand.Ptz_Pos_Left_Bottom;
                    }
                    nParam1 = (uint)dPercent;
                    nParam2 = (uint)dPosition;
                }
                else
                {
                    command = PtzCommand.Ptz_Pos_Left;
                    nParam1 = (uint)dPercent;
                }
            }
            else if (bRight)
            {
                if (bTop || bBottom)
                {
                    if (bTop)
                    {
                        command = PtzCommand.Ptz_Pos_Right_Top;
                    }
                    else
                    {
                        command = PtzCommand.Ptz_Pos_Right_Bottom;
                    }
                    nParam1 = (uint)dPercent;
                    nParam2 = (uint)dPosition;
                }
                else
                {
                    command = PtzCommand.Ptz_Pos_Right;
                    nParam1 = (uint)dPercent;
                }
            }
            else if (bTop)
            {
                // For a pure up or down move, the vertical percentage goes in nParam1, and nParam2
                // stays 0.
                command = PtzCommand.Ptz_Pos_Top;
                nParam1 = (uint)dPosition;
            }
            else if (bBottom)
            {
                command = PtzCommand.Ptz_Pos_Bottom;
                nParam1 = (uint)dPosition;
            }

            return true;
        }

        /// <summary>
        /// Gives the second video control a fixed 1280 by 670 size.
        /// </summary>
        private void OnAspectClick(object sender, RoutedEventArgs e)
        {
            _videoControl2.Width = 1280;
            _videoControl2.Height = 670;
        }

        /// <summary>
        /// The audio control follows the same pattern as the video buttons: it sets a user name and
        /// then starts a live source by server and device name.
        /// </summary>
        private void OnStartMicrophoneClick(object sender, RoutedEventArgs e)
        {
            _audioControl.UserName = "admin";
            
            _audioControl.StartLiveMicrophone("LAB-SERVER1", "Microphone  1");
        }
        private void OnStopAudioClick(object sender, RoutedEventArgs e)
        {
            _audioControl.StopAudio();
        }
    }
}

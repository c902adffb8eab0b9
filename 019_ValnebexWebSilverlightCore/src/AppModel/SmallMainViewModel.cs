/*
 * Turns a dictionary of startup parameters into queued activators that log in, load playback sites
 * and open live or playback streams, and lets the host drive the video grid afterwards. Most
 * control methods find the VideoMatrix element named "_videoMatrix" under the root visual and act
 * on the selected item or on an item matched by URI or by site and name: they stop streams, change
 * playback speed, pause playback or send PTZ commands. InitParams must be assigned before
 * Initialize runs, because Initialize and SetParams call ContainsKey on it. Every activator
 * created here shares the same live and playback roots. After a successful login the object
 * registers itself for events, so HandleNewAlarm fills a bounded queue that GetAlarm drains one
 * entry per call.
 */
using System;
using System.Collections.Generic;
using Valnebex.Web.Silverlight.Core;
using Valnebex.Web.Silverlight.Core.Actions.Utilities;
using Valnebex.Web.Silverlight.Core.Controls;
using Valnebex.Web.Silverlight.Core.DomainModel.Alarms;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
using Valnebex.Web.Silverlight.Core.DomainModel.PTZ;
using Valnebex.Web.Silverlight.Core.DomainModel.Video;
using Valnebex.Web.Silverlight.Core.Events;
using Valnebex.Web.Silverlight.Core.Presentation;
using Valnebex.Web.Silverlight.Core.Services.PtzCameraManagement;
using Valnebex.Web.Silverlight.Core.Streams;
using Valnebex.Web.Silverlight.Core.Utilities.Activators;
using System.Windows;
using Valnebex.Web.Silverlight.Core.Services;
using System.Windows.Threading;

namespace Valnebex.Web.Silverlight.Core.AppModel
{
    /// <summary>
    /// Serves as both the view model and an IEventHandler; the handler side only receives alarms
    /// after OnLoginCompleted registers it with the events manager.
    /// </summary>
    [DataTemplateAttribute("SmallMainViewTemplate")]
    public class SmallMainViewModel : MasterViewModel, IEventHandler
    {
        private static DispatcherSynchronizationContext _dispatcherContext = new DispatcherSynchronizationContext();
        /// <summary>
        /// Capacity of the alarm queue; HandleNewAlarm drops the oldest entry before adding a new
        /// one, so at most 100 alarms are held.
        /// </summary>
        private static int MAX_ALARMS = 100;
        /// <summary>
        /// Initialize probes device indices 0 through 15 only, so a key such as LiveDevice16 is
        /// never read; this also matches the largest grid size of 16.
        /// </summary>
        private static int MAX_DEVICES_NUMBER = 16;
        private static string SERVER_ADDRESS_KEY = "ServerAddress";
        private static string USER_NAME_KEY = "UserName";
        private static string PASSWORD_KEY = "Password";
        /// <summary>
        /// Device keys get the index appended with no separator, e.g. LiveDevice0, PlaybackDevice3,
        /// PlaybackSourceDevice15.
        /// </summary>
        private static string LIVE_DEVICE_KEY = "LiveDevice";
        private static string PLAYBACK_DEVICE_KEY = "PlaybackDevice";
        private static string PLAYBACK_SOURCE_DEVICE_KEY = "PlaybackSourceDevice";
        private static string MODE_KEY = "Mode";
        private static string ON_SCREEN_PTZ_KEY = "OnScreenPtzControl";
        private static string ON_SCREEN_PLAYBACK_KEY = "OnScreenPlaybackControl";

        /// <summary>
        /// Shared between HandleNewAlarm and GetAlarm; both methods lock on this queue object
        /// before touching it.
        /// </summary>
        Queue<Alarm> _alarmsQueue = new Queue<Alarm>();
        /// <summary>
        /// Passed to every live and playback stream activator, so all of them share one live tree.
        /// </summary>
        LiveRoot _liveRoot = new LiveRoot() { Name = "Root" };
        /// <summary>
        /// Shared by the playback sites activator and every playback stream activator created here.
        /// </summary>
        PlaybackRoot _playbackRoot = new PlaybackRoot() { Name = "Root" };

        public SmallMainViewModel()
        {
            // These defaults are written to the shared VideoSettings instance. SetParams later
            // reads OverlayPtzControls and AllowPlaybackOnScreenControl as its starting values, so
            // they stay in force unless the init params override them.
            VideoSettings.OverlayPtzControls = true;
            VideoSettings.AllowQuickPlaybackOnly = true;
            VideoSettings.AllowMenuBarControl = false;
            VideoSettings.AllowPlaybackOnScreenControl = true;
        }

        #region Public Properties

        public LiveRoot LiveRoot
        {
            get
            {
                return _liveRoot;
            }
        }

        /// <summary>
        /// Returns the process-wide instance rather than a copy, so every setting changed here is
        /// seen by anything else that reads VideoSettings.Intance.
        /// </summary>
        public VideoSettings VideoSettings
        {
            get
            {
                return VideoSettings.Intance;
            }
        }

        /// <summary>
        /// Must be set before Initialize; a null dictionary makes the first ContainsKey call throw.
        /// </summary>
        public IDictionary<string, string> InitParams { get; set; }
        #endregion

        #region Sample Methods

        /// <summary>
        /// Runs in a fixed order: grid and overlay settings, server URL, credentials, login and
        /// playback-site activators, up to 16 device activators, then a possible grid enlargement.
        /// Without a user name it stops after the credentials and queues nothing.
        /// </summary>
        public void Initialize()
        {
            int nDevicesNum = 0;
            string sDeviceKey;
            string[] sDevicesInitArray;

            // Runs first so a Mode parameter is applied before the device count check at the end,
            // which can only enlarge the grid.
            SetParams();

            string sAddress;

            if (InitParams.ContainsKey(SERVER_ADDRESS_KEY))
            {
                sAddress = InitParams[SERVER_ADDRESS_KEY];
                if (!String.IsNullOrEmpty(sAddress))
                {
                    // Appends a trailing slash when one is missing, e.g. "abc" becomes "abc/" and
                    // "abc/" is kept as is. An empty value leaves BasicUrl unchanged.
                    if (sAddress[sAddress.Length - 1] != '/')
                    {
                        sAddress += "/";
                    }

                    Valnebex.Web.Silverlight.Core.Services.SourceHost.BasicUrl = sAddress;
                }
            }

            string sUserName = String.Empty;

            if (InitParams.ContainsKey(USER_NAME_KEY))
            {
                sUserName = InitParams[USER_NAME_KEY];
            }

            string sPassword = String.Empty;

            if (InitParams.ContainsKey(PASSWORD_KEY))
            {
                // The password parameter is Base64 of UTF-8 bytes. Invalid Base64 makes
                // FromBase64String throw a FormatException, which is not caught here.
                byte[] bytes = Convert.FromBase64String(InitParams[PASSWORD_KEY]);
                sPassword = global::System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            }

            // With no user name, no login, site or stream activators are queued and the grid size
            // is not adjusted.
            if (String.IsNullOrEmpty(sUserName))
            {
                return;
            }

            LoginActivator loginActivator = new LoginActivator()
            {
                UserName = sUserName,
                Password = sPassword
            };

            // OnLoginCompleted only registers for alarms when the login reports success.
            loginActivator.Activated += new Valnebex.Web.Silverlight.Core.Utilities.Activators.Activator.ActivatedEventHandler(OnLoginCompleted);
            ActivatorsManager.Instance.AddActivator(loginActivator);

            ActivatorsManager.Instance.AddActivator(new PlaybackSitesActivator() { PlaybackRoot = _playbackRoot });

            bool bMoveToPreset;
            uint nPresetNumber = 0;

            // Each index uses at most one entry. A live key wins over a playback key, which wins
            // over a source playback key, so if both LiveDevice2 and PlaybackDevice2 exist only
            // the live one is used.
            for (int i = 0; i < MAX_DEVICES_NUMBER; i++)
            {
                sDeviceKey = string.Format("{0}{1}", LIVE_DEVICE_KEY, i);
                string sDevicePlaybackKey = string.Format("{0}{1}", PLAYBACK_DEVICE_KEY, i);
                string sDeviceSourcePlaybackKey = string.Format("{0}{1}", PLAYBACK_SOURCE_DEVICE_KEY, i);

                if (InitParams.ContainsKey(sDeviceKey))
                {
                    string sDeviceInit = InitParams[sDeviceKey];

                    // Live format is "site;device" with an optional preset as the third field;
                    // fields past the third are ignored. "A;B;7" moves to preset 7, while "A;B;x"
                    // fails TryParse, which leaves 0 and no preset move.
                    sDevicesInitArray = sDeviceInit.Split(';');
                    if (sDevicesInitArray != null && sDevicesInitArray.Length >= 2)
                    {
                        bMoveToPreset = false;

                        // Reset for each entry because a two-field entry skips TryParse and would
                        // otherwise reuse the previous device's preset number.
                        nPresetNumber = 0;

                        string sSiteNameOrUri = sDevicesInitArray[0];
                        string sDeviceNameOrUri = sDevicesInitArray[1];

                        if ((sDevicesInitArray.Length > 2) && UInt32.TryParse(sDevicesInitArray[2], out nPresetNumber))
                        {
                            bMoveToPreset = true;
                        }

                        ActivatorsManager.Instance.AddActivator(new LiveStreamActivator()
                                                                    {
                                                                        LiveRoot = _liveRoot,
                                                                        Site = sSiteNameOrUri,
                                                                        Device = sDeviceNameOrUri,
                                                                        MoveToPreset = bMoveToPreset,
                                                                        PresetNumber = nPresetNumber
                                                                    });
                        // Only well-formed entries are counted, so malformed ones do not enlarge
                        // the grid.
                        nDevicesNum++;
                    }
                }
                else if (InitParams.ContainsKey(sDevicePlaybackKey))
                {
                    string sDeviceInit = InitParams[sDevicePlaybackKey];

                    sDevicesInitArray = sDeviceInit.Split(';');
                    // Requires exactly three fields, "site;device;time"; any other count skips the
                    // entry.
                    if (sDevicesInitArray != null && sDevicesInitArray.Length == 3)
                    {
                        string sSiteNameOrUri = sDevicesInitArray[0];
                        string sDeviceNameOrUri = sDevicesInitArray[1];
                        string sTime = sDevicesInitArray[2];

                        DateTime dt;

                        // An unparseable time falls back to the current local time rather than
                        // skipping the stream.
                        if (!DateTime.TryParse(sTime, out dt))
                        {
                            dt = DateTime.Now;
                        }

                        ActivatorsManager.Instance.AddActivator
                            (new PlaybackStreamActivator()
                             {
                                 LiveRoot = _liveRoot,
                                 Site = sSiteNameOrUri,
                                 Device = sDeviceNameOrUri,
                                 InitTime = dt,
                                 PlaybackRoot = _playbackRoot
                             });

                        nDevicesNum++;
                    }
                }
                else if (InitParams.ContainsKey(sDeviceSourcePlaybackKey))
                {
                    string sDeviceInit = InitParams[sDeviceSourcePlaybackKey];

                    sDevicesInitArray = sDeviceInit.Split(';');
                    // Same as the playback format plus a fourth field naming the assistant site,
                    // which turns on UseDifferentAssistant.
                    if (sDevicesInitArray != null && sDevicesInitArray.Length == 4)
                    {
                        string sSiteNameOrUri = sDevicesInitArray[0];
                        string sDeviceNameOrUri = sDevicesInitArray[1];
                        string sTime = sDevicesInitArray[2];
                        string sAssistantNameOrUri = sDevicesInitArray[3];

                        DateTime dt;

                        if (!DateTime.TryParse(sTime, out dt))
                        {
                            dt = DateTime.Now;
                        }

                        ActivatorsManager.Instance.AddActivator
                            (new PlaybackStreamActivator()
                            {
                                LiveRoot = _liveRoot,
                                Site = sSiteNameOrUri,
                                Device = sDeviceNameOrUri,
                                InitTime = dt,
                                UseDifferentAssistant = true,
                                AssistantSite = sAssistantNameOrUri,
                                PlaybackRoot = _playbackRoot
                            });

                        nDevicesNum++;
                    }
                }
            }

            // check VideoMode
            if (nDevicesNum > VideoSettings.VideoSize)
            {
                // Picks the smallest of 1, 4, 6, 9 and 16 that holds all devices, and only when
                // the count exceeds the current size. For example, 5 devices with size 4 become 6,
                // and 12 become 16. At most 16 devices can be counted, so 16 always fits.
                if (nDevicesNum > 9)
                {
                    VideoSettings.VideoSize = 16;
                }
                else if (nDevicesNum > 6)
                {
                    VideoSettings.VideoSize = 9;
                }
                else if (nDevicesNum > 4)
                {
                    VideoSettings.VideoSize = 6;
                }
                else if (nDevicesNum > 1)
                {
                    VideoSettings.VideoSize = 4;
                }
                else
                {
                    VideoSettings.VideoSize = 1;
                }
            }
        }

        /// <summary>
        /// Queues a live stream with no preset move. The activator resolves the site and device
        /// later, so nothing is checked here.
        /// </summary>
        public void StartLiveDevice(string sSiteNameOrUri, string sDeviceNameOrUri)
        {
            ActivatorsManager.Instance.AddActivator
                (new LiveStreamActivator()
                     {
                         LiveRoot = _liveRoot,
                         Site = sSiteNameOrUri,
                         Device = sDeviceNameOrUri
                     });
        }

        /// <summary>
        /// Same as the two-argument overload but always moves to the given preset, as a third init
        /// field would.
        /// </summary>
        public void StartLiveDevice(string sSiteNameOrUri, string sDeviceNameOrUri, uint nPresetNumber)
        {
            ActivatorsManager.Instance.AddActivator
                                            (new LiveStreamActivator()
                                            {
                                                LiveRoot = _liveRoot,
                                                Site = sSiteNameOrUri,
                                                Device = sDeviceNameOrUri,
                                                MoveToPreset = true,
                                                PresetNumber = nPresetNumber
                                            });
        }

        /// <summary>
        /// Builds a probe camera carrying only the URI and leaves the comparison to
        /// FindMatchingItem. A missing matrix or no match returns silently, and only the first
        /// matching item is removed.
        /// </summary>
        public void StopLiveDevice(string sDeviceUri)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if(_videoMatrix == null)
            {
                return;
            }

            LiveCamera cameraToRemove = new LiveSimpleCamera()
            {
                Uri = sDeviceUri
            };

            object objToRemove = _videoMatrix.FindMatchingItem(cameraToRemove);

            if (objToRemove == null)
            {
                return;
            }

            _videoMatrix.RemoveItem(objToRemove);
        }

        /// <summary>
        /// Matches by site name and device name instead of URI; otherwise the same as the URI
        /// overload.
        /// </summary>
        public void StopLiveDevice(string sSiteName, string sDeviceName)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            LiveCamera cameraToRemove = new LiveSimpleCamera()
            {
                SiteName = sSiteName,
                Name = sDeviceName
            };

            object objToRemove = _videoMatrix.FindMatchingItem(cameraToRemove);

            if (objToRemove == null)
            {
                return;
            }

            _videoMatrix.RemoveItem(objToRemove);
        }

        /// <summary>
        /// Same effect as a PlaybackDevice init entry, but takes a DateTime directly, so there is
        /// no fallback to the current time.
        /// </summary>
        public void StartPlaybackCamera(string sSiteNameOrUri, string sDeviceNameOrUri, DateTime initTime)
        {
            ActivatorsManager.Instance.AddActivator
                (new PlaybackStreamActivator()
                {
                    LiveRoot = _liveRoot,
                    Site = sSiteNameOrUri,
                    Device = sDeviceNameOrUri,
                    InitTime = initTime,
                    PlaybackRoot = _playbackRoot
                });
        }

        /// <summary>
        /// Same as a PlaybackSourceDevice init entry; the stream's site and the assistant site can
        /// differ.
        /// </summary>
        public void StartPlaybackSourceCamera(string sSiteNameOrUri, string sDeviceNameOrUri, DateTime initTime, string sAssistantNameOrUri)
        {
            ActivatorsManager.Instance.AddActivator
                (new PlaybackStreamActivator()
                {
                    LiveRoot = _liveRoot,
                    Site = sSiteNameOrUri,
                    Device = sDeviceNameOrUri,
                    InitTime = initTime,
                    UseDifferentAssistant = true,
                    AssistantSite = sAssistantNameOrUri,
                    PlaybackRoot = _playbackRoot
                });
        }

        /// <summary>
        /// Uses a PlaybackCamera as the probe, so FindMatchingItem compares against a playback
        /// camera rather than a live one.
        /// </summary>
        public void StopPlaybackCamera(string sCameraUri)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackCamera cameraToRemove = new PlaybackCamera()
            {
                Uri = sCameraUri
            };

            object objToRemove = _videoMatrix.FindMatchingItem(cameraToRemove);

            if (objToRemove == null)
            {
                return;
            }

            _videoMatrix.RemoveItem(objToRemove);
        }

        /// <summary>
        /// Playback counterpart of StopLiveDevice by site and name.
        /// </summary>
        public void StopPlaybackCamera(string sSiteName, string sCameraName)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackCamera cameraToRemove = new PlaybackCamera()
            {
                SiteName = sSiteName,
                Name = sCameraName
            };

            object objToRemove = _videoMatrix.FindMatchingItem(cameraToRemove);

            if (objToRemove == null)
            {
                return;
            }

            _videoMatrix.RemoveItem(objToRemove);
        }

        /// <summary>
        /// Removes whatever item is selected, whether live or playback; nothing happens when no
        /// item is selected.
        /// </summary>
        public void StopSelectedStream()
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            if (_videoMatrix.SelectedItem == null)
            {
                return;
            }

            _videoMatrix.RemoveItem(_videoMatrix.SelectedItem);
        }

        /// <summary>
        /// Clears the whole grid in one call; the only precondition is that the matrix element
        /// exists.
        /// </summary>
        public void StopAllStreams()
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            _videoMatrix.RemoveAllItems();
        }

        /// <summary>
        /// Acts on the selected item only when it is a PlaybackDevice; a selected live camera is
        /// ignored.
        /// </summary>
        public void ChangePlaybackSpeed(string sSpeed)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;
            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackDevice playbackDevice = _videoMatrix.SelectedItem as PlaybackDevice;

            if (playbackDevice == null)
            {
                return;
            }

            ChangePlaybackSpeedForDevice(playbackDevice, sSpeed);
        }

        /// <summary>
        /// The matched item must be a PlaybackDevice; a match of any other type is treated as not
        /// found.
        /// </summary>
        public void ChangePlaybackSpeed(string sDeviceUri, string sSpeed)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackCamera cameraToFind = new PlaybackCamera()
            {
                Uri = sDeviceUri
            };

            PlaybackDevice playbackDevice = _videoMatrix.FindMatchingItem(cameraToFind) as PlaybackDevice;

            if (playbackDevice == null)
            {
                return;
            }

            ChangePlaybackSpeedForDevice(playbackDevice, sSpeed);
        }

        /// <summary>
        /// Same as the URI overload, but matches by site and camera name.
        /// </summary>
        public void ChangePlaybackSpeed(string sSiteName, string sCameraName, string sSpeed)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackCamera cameraToFind = new PlaybackCamera()
            {
                SiteName = sSiteName,
                Name = sCameraName
            };

            PlaybackDevice playbackDevice = _videoMatrix.FindMatchingItem(cameraToFind) as PlaybackDevice;

            if (playbackDevice == null)
            {
                return;
            }

            ChangePlaybackSpeedForDevice(playbackDevice, sSpeed);
        }

        /// <summary>
        /// Pauses the selected item only when it is a PlaybackDevice.
        /// </summary>
        public void PausePlayback()
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;
            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackDevice playbackDevice = _videoMatrix.SelectedItem as PlaybackDevice;

            if (playbackDevice == null)
            {
                return;
            }

            PausePlaybackDevice(playbackDevice);
        }

        /// <summary>
        /// Looks up the playback item by URI, then pauses it through PausePlaybackDevice.
        /// </summary>
        public void PausePlayback(string sDeviceUri)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;
            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackCamera cameraToFind = new PlaybackCamera()
            {
                Uri = sDeviceUri
            };

            PlaybackDevice playbackDevice = _videoMatrix.FindMatchingItem(cameraToFind) as PlaybackDevice;

            if (playbackDevice == null)
            {
                return;
            }

            PausePlaybackDevice(playbackDevice);
        }

        /// <summary>
        /// Site and name variant of PausePlayback; an unmatched camera is ignored.
        /// </summary>
        public void PausePlayback(string sSiteName, string sCameraName)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            PlaybackCamera cameraToFind = new PlaybackCamera()
            {
                SiteName = sSiteName,
                Name = sCameraName
            };

            PlaybackDevice playbackDevice = _videoMatrix.FindMatchingItem(cameraToFind) as PlaybackDevice;

            if (playbackDevice == null)
            {
                return;
            }

            PausePlaybackDevice(playbackDevice);
        }

        /// <summary>
        /// Accepts the same grid sizes as the Mode init parameter; any other value, such as 5, is
        /// silently ignored.
        /// </summary>
        public void ChangeMode(int nNewMode)
        {
            // allowed values are: 1, 4, 6, 9, 16

            bool bChange = false;

            switch (nNewMode)
            {
                case 1:
                case 4:
                case 6:
                case 9:
                case 16:
                    bChange = true;
                    break;
            }

            if (bChange)
            {
                VideoSettings.VideoSize = nNewMode;
            }
        }

        /// <summary>
        /// Sends the command only when the selected item is a LivePtzCamera; other selections and
        /// an empty selection do nothing.
        /// </summary>
        public void PerformPtzCommand(string sCommandName, uint nParam1, uint nParam2)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            LivePtzCamera camToFind = _videoMatrix.SelectedItem as LivePtzCamera;

            if (camToFind == null)
            {
                return;
            }

            PerformPtzCommand(camToFind, sCommandName, nParam1, nParam2);
        }

        /// <summary>
        /// The probe is a LivePtzCamera with only a URI, and the matched item must itself be a
        /// LivePtzCamera.
        /// </summary>
        public void PerformPtzCommand(string sDeviceUri, string sCommandName, uint nParam1, uint nParam2)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            LivePtzCamera camToFind = new LivePtzCamera()
            {
                Uri = sDeviceUri                 
            };

            LivePtzCamera cameraToPerformCommand = _videoMatrix.FindMatchingItem(camToFind) as LivePtzCamera;

            if (cameraToPerformCommand == null)
            {
                return;
            }
            
            PerformPtzCommand(cameraToPerformCommand, sCommandName, nParam1, nParam2);
        }

        /// <summary>
        /// Site and device name variant; the command goes out only if the match is a PTZ-capable
        /// live camera.
        /// </summary>
        public void PerformPtzCommand(string sSiteName, string sDeviceName, string sCommandName, uint nParam1, uint nParam2)
        {
            VideoMatrix _videoMatrix = VisualHelpers.FindElementByName(Application.Current.RootVisual as FrameworkElement, "_videoMatrix") as VideoMatrix;

            if (_videoMatrix == null)
            {
                return;
            }

            LivePtzCamera camToFind = new LivePtzCamera()
            {
                SiteName = sSiteName,
                Name = sDeviceName
            };

            LivePtzCamera cameraToPerformCommand = _videoMatrix.FindMatchingItem(camToFind) as LivePtzCamera;

            if (cameraToPerformCommand == null)
            {
                return;
            }

            PerformPtzCommand(cameraToPerformCommand, sCommandName, nParam1, nParam2);
        }

        /// <summary>
        /// Returns null when the queue is empty. Otherwise it returns nine strings in a fixed
        /// order: type name, value, site name, device name, site URI, device URI, local time,
        /// remote time and time zone id. The lock covers only the dequeue, and formatting runs
        /// outside it.
        /// </summary>
        public string[] GetAlarm()
        {
            Alarm alarmToGet = null;

            lock (_alarmsQueue)
            {
                if (_alarmsQueue.Count == 0)
                {
                    return null;
                }

                alarmToGet = _alarmsQueue.Dequeue();
            }

            string[] alarmArray = new string[9];

            FriendlyNameConverter converter = new FriendlyNameConverter();

            // Any type with the VA bit set is reduced to that bit alone, so the converter yields a
            // single name. This changes the dequeued Alarm object itself.
            if ((alarmToGet.AlarmType & AlarmType.AlarmVaBit) != 0)
            {
                alarmToGet.AlarmType = AlarmType.AlarmVaBit;
            }

            alarmArray[0] = converter.Convert(alarmToGet.AlarmType, typeof(string), null, null) as string;

            alarmArray[1] = alarmToGet.AlarmValue.ToString();

            alarmArray[2] = alarmToGet.SiteName;

            alarmArray[3] = alarmToGet.DeviceName;

            alarmArray[4] = alarmToGet.SiteUri;

            alarmArray[5] = alarmToGet.DeviceUri;

            // Both times use year-month-day, a literal T, 24-hour time and three-digit
            // milliseconds, so the host gets a fixed layout.
            alarmArray[6] = alarmToGet.LocalTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

            alarmArray[7] = alarmToGet.RemoteTime.ToString("yyyy-MM-ddTHH:mm:ss.fff");

            alarmArray[8] = alarmToGet.TimeZoneId.ToString();

            return alarmArray;
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Matching is exact and case-sensitive. For example, "B-X5" gives Backward5 and returns
        /// true, while "f-x1" returns false and leaves the out value at Forward1.
        /// </summary>
        internal static bool StringToPlaybackSpeed(string sPlaybackSpeed, out PlaybackSpeedEnum playbackSpeed)
        {
            playbackSpeed = PlaybackSpeedEnum.Forward1;

            switch (sPlaybackSpeed)
            {
                case "F-X1":
                {
                    playbackSpeed = PlaybackSpeedEnum.Forward1;
                    return true;
                }
                case "F-X5":
                {
                    playbackSpeed = PlaybackSpeedEnum.Forward5;
                    return true;
                }
                case "F-X50":
                {
                    playbackSpeed = PlaybackSpeedEnum.Forward50;
                    return true;
                }
                case "B-X5":
                {
                    playbackSpeed = PlaybackSpeedEnum.Backward5;
                    return true;
                }
                case "B-X10":
                {
                    playbackSpeed = PlaybackSpeedEnum.Backward10;
                    return true;
                }
                case "B-X50":
                {
                    playbackSpeed = PlaybackSpeedEnum.Backward50;
                    return true;
                }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Applies Mode only when it is 1, 4, 6, 9 or 16; a missing or other value leaves VideoSize
        /// unchanged.
        /// </summary>
        private void SetParams()
        {
            int nNewMode = 0;

            bool bPtzOverlay = false;

            bool bPlaybackOverlay = false;

            if (InitParams.ContainsKey(MODE_KEY))
            {
                // A non-numeric value makes TryParse yield 0, which the switch below ignores.
                int.TryParse(InitParams[MODE_KEY], out nNewMode);
            }

            switch (nNewMode)
            {
                case 1:
                case 4:
                case 6:
                case 9:
                case 16:
                    VideoSettings.VideoSize = nNewMode;
                    break;
            }

            bPtzOverlay = VideoSettings.OverlayPtzControls;

            if (InitParams.ContainsKey(ON_SCREEN_PTZ_KEY))
            {
                // bool.TryParse writes false when it fails, so a present but unparseable value
                // such as "yes" turns the overlay off instead of keeping the default. Only a
                // missing key keeps the default.
                bool.TryParse(InitParams[ON_SCREEN_PTZ_KEY], out bPtzOverlay);
            }

            VideoSettings.OverlayPtzControls = bPtzOverlay;

            bPlaybackOverlay = VideoSettings.AllowPlaybackOnScreenControl;

            if (InitParams.ContainsKey(ON_SCREEN_PLAYBACK_KEY))
            {
                // Same rule as the PTZ flag: an unparseable value disables on-screen playback
                // control.
                bool.TryParse(InitParams[ON_SCREEN_PLAYBACK_KEY], out bPlaybackOverlay);
            }

            VideoSettings.AllowPlaybackOnScreenControl = bPlaybackOverlay;
        }

        /// <summary>
        /// An unknown speed string returns before the device is touched. Otherwise the local state
        /// is updated first (speed set, paused flag cleared, display reset), and then the play step
        /// and speed percent derived from the enum are sent to the streams manager.
        /// </summary>
        internal static void ChangePlaybackSpeedForDevice(PlaybackDevice playbackDevice, string sNewSpeed)
        {
            PlaybackSpeedEnum psEnum = PlaybackSpeedEnum.Forward1;

            if (!StringToPlaybackSpeed(sNewSpeed, out psEnum))
            {
                // invalid speed parameter
                return;
            }

            playbackDevice.PlaybackSpeed = psEnum;

            playbackDevice.IsPaused = false;

            StreamsManager.Instance.ResetVideoDisplay(playbackDevice);

            StreamsManager.Instance.RequestChangePlaybackSpeed(playbackDevice,
                PlaybackSpeedUtil.PlaybackSpeedEnumToPlayStep(psEnum),
                PlaybackSpeedUtil.PlaybackSpeedEnumToSpeedPercent(psEnum));
        }

        /// <summary>
        /// Marks the device paused and resets its display before the pause request is sent,
        /// mirroring the order used for speed changes.
        /// </summary>
        internal static void PausePlaybackDevice(PlaybackDevice device)
        {
            device.IsPaused = true;

            StreamsManager.Instance.ResetVideoDisplay(device);

            StreamsManager.Instance.RequestPausePlayback(device);
        }

        /// <summary>
        /// Parsing ignores case, so "panleft" and "PanLeft" name the same member. Enum.Parse also
        /// accepts numeric strings. A null, empty or unknown name throws; the throw is caught here
        /// and the command is dropped.
        /// </summary>
        private void PerformPtzCommand(LivePtzCamera livePtzCamera, string sCommandName, uint nParam1, uint nParam2)
        {
            PtzCommandEnum commandEnum;

            try
            {
                commandEnum = (PtzCommandEnum)Enum.Parse(typeof(PtzCommandEnum), sCommandName, true);
            }
            catch
            {
                // invalid parameter -> command id
                return;
            }

            // The command is addressed by the camera's ContextId, not by its URI or name.
            PtzCameraManagementService.Instance.RequestPerformPtzAction(livePtzCamera.ContextId, commandEnum, nParam1, nParam2);
        }

        /// <summary>
        /// A failed login leaves the object unregistered, so no alarms are queued and GetAlarm
        /// keeps returning null.
        /// </summary>
        private void OnLoginCompleted(bool bResult)
        {
            if (!bResult)
            {
                return;
            }

            // login successful
            EventsManager.Instance.Register(this);
        }

        #endregion

        #region IEventHandler

        /// <summary>
        /// Keeps a first-in, first-out buffer. Once it holds 100 alarms, each new one evicts the
        /// oldest, so the 101st alarm pushes out the first. The equality test is enough because the
        /// count can never exceed 100.
        /// </summary>
        public void HandleNewAlarm(Alarm alarm)
        {
            lock (_alarmsQueue)
            {
                if (_alarmsQueue.Count == MAX_ALARMS)
                {
                    _alarmsQueue.Dequeue();
                }

                _alarmsQueue.Enqueue(alarm);
            }
        }

        #endregion
    }
}

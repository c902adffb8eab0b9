/*
 * Runs the main window of an archive playback application as two chained state machines.
 * GoOnInitialize walks InitializationState one value per call; each step either advances at once
 * or sends an asynchronous request whose reply handler bumps the state and calls GoOnInitialize
 * again. GoOnTerminate does the same over TerminationState, releasing objects in roughly reverse
 * order. m_eCurrentState tracks the overall phase, and OnClosing uses it to refuse closing until
 * termination has started. Once started, the window forwards video area events to the playback
 * controller and devices list, and handles volume, layout, full screen and window dragging.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Xml;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms.Integration;
using System.Windows.Threading;
using LorraVel.ManagedUtil;
using DalvaTo;

namespace ArchivePlayer
{
	public partial class CapMain : CapWindowBase
	{
		/// <summary>
		/// Virtual-key code tested in OnKeyHooked; it is the only key that code reacts to.
		/// </summary>
		private const int VK_ESCAPE = 27;

		/// <summary>
		/// Steps run in numeric order because every step advances with +1, so startup goes
		/// Recorder, VideoArea, Login, DevicesList, Settings, GetBookmarkSettings, Done, whatever
		/// order the cases appear in GoOnInitialize; reordering members here reorders startup.
		/// </summary>
		private enum InitializationState
		{
			Notstarted = 0,
			Recorder = 1,
			VideoArea = 2,
			Login = 3,
			DevicesList = 4,
			Settings = 5,
			GetBookmarkSettings = 6,
			Done = 7
		}

		/// <summary>
		/// OnClosing cancels closing in eInitializing and eInitialized, so the window can only
		/// close after GoOnTerminate has moved the phase to eTerminating.
		/// </summary>
		private enum State
		{
			eTerminated = 0,
			eInitializing = 1,
			eInitialized = 2,
			eTerminating = 3
		}

		/// <summary>
		/// Teardown order, also advanced by +1: Settings, VideoArea, DevicesList, Recorder, and
		/// Done closes the window.
		/// </summary>
		private enum TerminationState
		{
			Notstarted = 0,
			Settings = 1,
			VideoArea = 2,
			DevicesList = 3,
			Recorder = 4,
			Done = 5
		}

		/// <summary>
		/// Created in InitializeRecorder and handed to the video area, devices list, settings and
		/// dialogs; disposed only in the Recorder termination step.
		/// </summary>
		private CvnRecorder m_Recorder;
		private MQS_DebugStream m_DebugStream;
		private Logger m_Logger;
		/// <summary>
		/// Created only when the devices list reports an assistant site; otherwise it stays null
		/// and TerminateSettings skips it.
		/// </summary>
		private CvnSettings m_Settings;
		private State m_eCurrentState;
		private InitializationState m_eInitializationState;
		private TerminationState m_eTerminationState;
		private CapVideoArea m_VideoArea;
		private bool m_bIsInFullScreen;
		private CapKeyboardHooker m_KeyboardHooker;
		private Storyboard m_sbBeginFullScreen;
		private Storyboard m_sbEndFullScreen;
		private CapFullScreenSplash m_FullScreenSplash;
		/// <summary>
		/// Set on the first nonempty layout so auto play starts only once per run.
		/// </summary>
		private bool m_bStartedAutoPlay;
		private string m_sBookmarkSettingsXml;
		private bool m_bCheckDBAuthentication;
		private bool m_bShowAuthentication;
		private bool m_bAutoLogin;
		private bool m_bStartPlayAutomaticlly;
		private string m_sUserName;
		private string m_sPassword;

		/// <summary>
		/// winmm volume calls with a null device handle; the dword holds the left channel in the
		/// low word and the right channel in the high word.
		/// </summary>
		[DllImport("winmm.dll")]
		public static extern int waveOutGetVolume(IntPtr hwo, out uint dwVolume);
		[DllImport("winmm.dll")]
		public static extern int waveOutSetVolume(IntPtr hwo, uint dwVolume);

		/// <summary>
		/// Sets up everything that can be done before the window handle exists; the asynchronous
		/// startup waits for OnSourceInitialized.
		/// </summary>
		public CapMain()
		{
			m_Recorder = null;
			m_VideoArea = null;
			m_eCurrentState = State.eTerminated;
			m_eInitializationState = InitializationState.Notstarted;
			m_eTerminationState = TerminationState.Notstarted;

			m_KeyboardHooker = new CapKeyboardHooker();
			m_KeyboardHooker.OnKeyHooked += new CapKeyboardHooker.KeyHookedEventHandler(this.OnKeyHooked);

			// Creating Debug output etc.
			m_DebugStream = new MQS_DebugStream();
			m_DebugStream.Initialize(null, "ArchivePlayer");
			m_Logger = new Logger();

			// Registered under the key DebugStream before InitializeComponent loads the markup;
			// ResourceDictionary.Add throws on a duplicate key, so a second CapMain in the same
			// application would fail here.
			Application.Current.Resources.Add("DebugStream", m_DebugStream);

			InitializeComponent();

			Left = 0;
			Top = 0;
			m_bIsInFullScreen = false;

			// Runs after InitializeComponent; the flags and credentials it sets are read later by
			// the startup steps.
			ReadPlayerDefinitions();

			// FindResource throws if either storyboard is missing. Only the begin storyboard gets
			// a Completed handler, which shows the splash.
			m_sbBeginFullScreen = (Storyboard)FindResource("BeginFullScreen");
			m_sbEndFullScreen = (Storyboard)FindResource("EndFullScreen");
			m_sbBeginFullScreen.Completed += new EventHandler(OnBeginFullScreenCompleted);

			// Stays disabled until OnPlaybackLayoutChanged reports at least one device.
			m_PlaybackController.IsEnabled = false;

			// Attached to the current application, so exceptions from any code on its dispatcher
			// reach this handler.
			Application.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(OnUnhandledException);
		}

		/// <summary>
		/// Logs the exception and releases the CD eject lock; e.Handled is left unset, so the
		/// exception still goes on to the default handling.
		/// </summary>
		void OnUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
		{
			m_Logger.Error("Catched application exception\n", m_DebugStream);
			m_Logger.Error(String.Format("Thread which generated the exception is: {0}\n", e.Dispatcher.Thread.Name), m_DebugStream);
			m_Logger.Error(String.Format("Exception Message: {0}\n", e.Exception.Message), m_DebugStream);
			m_Logger.Error(String.Format("Exception Source: {0}\n", e.Exception.Source), m_DebugStream);
			m_Logger.Error(String.Format("Exception StackTrace: {0}\n", e.Exception.StackTrace), m_DebugStream);

            PreventEjectCd(false);
		}
		

		/// <summary>
		/// The debug stream is torn down after the base close; any logging after this point would
		/// pass a null stream.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			m_DebugStream.Terminate();
			m_DebugStream.Dispose();
			m_DebugStream = null;
		}

		/// <summary>
		/// Runs once the window handle exists: shows the current volume, starts the wait animation,
		/// locks the CD drive when running from CD, and starts the first initialization step.
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			
			InitializeVolumeSlider();
			StartWaitAnimation();
			PreventEjectCd(true);
            GoOnInitialize();
		}

		/// <summary>
		/// The maximum 0xFFFF is one channel's range, and the cast to UInt16 keeps only the low
		/// (left) word of the read value, e.g. 0x40008000 shows as 0x8000.
		/// </summary>
		void InitializeVolumeSlider()
		{
			uint dwVolume = 0;
			m_sliderVolume.Maximum = 0xFFFF;
			waveOutGetVolume(IntPtr.Zero, out dwVolume);
			m_sliderVolume.Value = (UInt16)dwVolume;
		}

		void OnVolumeValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
		{
			// Sets the same volume for both left and right speakers:
			UInt16 usCurrentVolume = (UInt16)m_sliderVolume.Value;
			// Example: a slider value of 0x8000 gives 0x80008000, the same level in the low (left)
			// and high (right) words.
			uint dwVolume = (((uint)usCurrentVolume) & 0xFFFF) | (((uint)usCurrentVolume) << 16);
			waveOutSetVolume(IntPtr.Zero, dwVolume);
		}

		/// <summary>
		/// Defaults are set first, so a missing file, a file that fails to load, or an absent node
		/// all leave them in place; only node text exactly "1" turns a flag on, and any other text
		/// keeps the default.
		/// </summary>
		void ReadPlayerDefinitions()
		{
			XmlNode pDbResNode = null;
			string sXmlFullPath = "";

			m_bCheckDBAuthentication = false;
			m_bShowAuthentication = true;
			m_bAutoLogin = false;
			m_sUserName = "";
			m_sPassword = "";
			m_bStartPlayAutomaticlly = false;

			FileManipulation fileManipulation = new FileManipulation();
			// Resolves the config file name against the configuration directory; the result comes
			// back through the ref argument.
			fileManipulation.GetLorravelFullPath(FileManipulation.MQS_PathType.MQS_PATHTYPE_CONFIG, "ArchivePlayer.cfg", ref sXmlFullPath);
			if (fileManipulation.DoesFileExist(sXmlFullPath))
			{
				XmlDocument XmlFile = new XmlDocument();
				try
				{
					XmlFile.Load(sXmlFullPath);
				}
				catch
				{
					// Returns with the defaults already set; Dispose is called here because this
					// return skips the one at the end.
					m_Logger.Error("CapMain.ReadPlayerDefinitions: Failed to load the xml file\n", m_DebugStream);
					fileManipulation.Dispose();
					return;
				}
				
				pDbResNode = XmlFile.DocumentElement.SelectSingleNode("CheckDBAuthentication");
				if (pDbResNode != null)
					if (pDbResNode.InnerText == "1")
						m_bCheckDBAuthentication = true;

				pDbResNode = XmlFile.DocumentElement.SelectSingleNode("ShowAuthenticationMark");
				if (pDbResNode != null)
					if (pDbResNode.InnerText == "1")
						m_bShowAuthentication = true;

				pDbResNode = XmlFile.DocumentElement.SelectSingleNode("StartPlayingDataAutomaticaly");
				if (pDbResNode != null)
					if (pDbResNode.InnerText == "1")
						m_bStartPlayAutomaticlly = true;

				pDbResNode = XmlFile.DocumentElement.SelectSingleNode("LoginAutomaticly");
				if (pDbResNode != null)
					if (pDbResNode.InnerText == "1")
						m_bAutoLogin = true;

				// Credentials are read only when auto login is on; otherwise they stay empty
				// strings.
				if (m_bAutoLogin == true)
				{
					pDbResNode = XmlFile.DocumentElement.SelectSingleNode("UserName");
					if (pDbResNode != null)
						m_sUserName = pDbResNode.InnerText;
					pDbResNode = XmlFile.DocumentElement.SelectSingleNode("Password");
					if (pDbResNode != null)
					{
                        // The Password text is Base64 decoded, each byte is XORed with 53, and the
                        // bytes are read with the system default code page; text that is not valid
                        // Base64 makes FromBase64String throw.
                        byte[] buffer = System.Convert.FromBase64String(pDbResNode.InnerText);
                        for (int i=0; i<buffer.Length; i++)
                            buffer[i] = (byte)(buffer[i] ^ 53);
                        m_sPassword = System.Text.Encoding.Default.GetString(buffer);
					}
				}
			}

			fileManipulation.Dispose();
		}

		/// <summary>
		/// Handles one step per call: synchronous steps advance and call back in, asynchronous
		/// steps return and let their reply handler advance and call back in. A failing step calls
		/// GoOnTerminate instead, which ends the chain.
		/// </summary>
		void GoOnInitialize()
		{
			switch(m_eInitializationState)
			{
				// Notstarted only marks the phase and moves straight on to Recorder.
				case InitializationState.Notstarted:
					m_eCurrentState = State.eInitializing;
					m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
					GoOnInitialize();
					break;

				case InitializationState.Recorder:
					bool bResult = InitializeRecorder();
					if (!bResult)
					{
						StopWaitAnimation();
						CapMessageBox.Show("Failed to load archive playback application\r\nApplication will be closed.", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Warning);
						// OnClosing cancels this Close because the phase is still eInitializing;
						// Shutdown is what ends the application.
						Close();
						Application.Current.Shutdown();
					}
					// On success nothing more happens here; OnReplyInitializeRecorder advances the
					// step.
					break;

				case InitializationState.Login:
					Login();
					break;

				case InitializationState.DevicesList:
					InitializeDevicesList();
					break;

				case InitializationState.VideoArea:
					InitializeVideoArea();
					break;

				case InitializationState.Settings:
					InitializeSettings();
					break;

				case InitializationState.GetBookmarkSettings:
					GetBookmarkSettings();
					break;

				case InitializationState.Done:
					OnInitializationCompleted();
					break;
			}
		}

		/// <summary>
		/// Runs after the last step; the phase becomes eInitialized, so OnClosing refuses closing
		/// until GoOnTerminate is called.
		/// </summary>
		void OnInitializationCompleted()
		{
            bool bContinueInvestigateData = false;
			m_eCurrentState = State.eInitialized;
			
			StopWaitAnimation();

			List<CapDeviceInfo> devices = m_DevicesList.GetDevices();
            // With no devices the player terminates; the teardown chain ends in Close.
            if (devices == null || devices.Count == 0)
			{
				CapMessageBox.Show("No devices are available for Archive Playing.\r\nApplication will be closed.", "Archive Player", MessageBoxButton.OK, MessageBoxImage.Warning, this);
				GoOnTerminate();
				return;
			}

            // Only a Camera device makes the authentication check relevant, and the loop stops at
            // the first one.
            foreach (CapDeviceInfo device in devices)
            {
                if (device.DeviceAddress.deviceAddress.deviceType == MqsDeviceType.Camera)
                {
                    // As soon as it finds just one ARCHIVED_VIDEO in the data, there is a reason to
                    // continue the investigation to check authentication.
                    bContinueInvestigateData = true;
                    break;
                }
            }

            if (bContinueInvestigateData)
            {
                // Only if the data contains ARCHIVED_VIDEO ask question about authentication:
                if (m_bCheckDBAuthentication ||
                    CapMessageBox.Show("Do you want your archive frames to be checked\r\nfor authentication?", "Archive Player", MessageBoxButton.YesNo, MessageBoxImage.Question, this) == MessageBoxResult.Yes)
                {
                    // When the config forces the check, the question is skipped because ||
                    // short-circuits; the modal dialog gets the recorder, all devices and the site
                    // data from the devices list.
                    CapCheckDbAuthentication dlg = new CapCheckDbAuthentication(m_Recorder, devices, m_DevicesList.AssistantSiteIp, m_DevicesList.AssistantSiteType, m_DevicesList.AssistantSiteId, m_DevicesList.DbInformation);
                    dlg.Owner = this;
                    dlg.ShowDialog();
                }
            }

            // Auto play hands every device to the video area; the Play call itself waits for
            // OnPlaybackLayoutChanged.
            if (m_bStartPlayAutomaticlly)
                m_VideoArea.AddPlaybackDevices(devices, m_DevicesList.AssistantSiteIp, m_DevicesList.AssistantSiteType, m_DevicesList.AssistantSiteId, m_DevicesList.DbInformation);
		}

		/// <summary>
		/// Returns false without starting anything when a recorder already exists; true means only
		/// that the request was sent, and the result arrives in OnReplyInitializeRecorder.
		/// </summary>
		bool InitializeRecorder()
		{
			string sRadarPath = "";

			if (m_Recorder != null)
				return(false);

			// always remove the Radar data from the Archive Player when running from CD. 
			if (Debug.IsRunningFromCD())
			{
				FileManipulation fileManipulation = new FileManipulation();
				fileManipulation.GetLorravelFullPath(FileManipulation.MQS_PathType.MQS_PATHTYPE_SHARED_MODEL_DATA_RADARS, null, ref sRadarPath);
				if (fileManipulation.DoesDirectoryExist(sRadarPath))
				{
					// The contents are made writable and cleared, then the now-empty directory is
					// removed.
					fileManipulation.SetAllDirContentsWritable(sRadarPath);
					fileManipulation.ClearDirectory(sRadarPath, false);
					fileManipulation.RemoveDirectory(sRadarPath);
				}
				fileManipulation.Dispose();
			}
			
			m_Recorder = new CvnRecorder(true);
			bool result = m_Recorder.RequestInitialize(OnReplyInitializeRecorder);
			if (result == true)
				return(true);

			// A refused request disposes the recorder and resets the field, so this failure path
			// leaves no half-built recorder behind.
			m_Recorder.Dispose();
			m_Recorder = null;
			return(false);
		}


		/// <summary>
		/// Any non-OK result starts teardown; the recorder stays set, so the Recorder termination
		/// step still terminates and disposes it.
		/// </summary>
		void OnReplyInitializeRecorder(MqsResult eResult)
		{
			if (eResult != MqsResult.OK)
			{
				GoOnTerminate();
				return;
			}

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
		}

		/// <summary>
		/// Auto login: a sent request returns at once and OnReplyLogin continues; a request that
		/// cannot be sent falls back to the dialog. Only an explicit false from the dialog aborts,
		/// so a null or true dialog result goes on to DevicesList.
		/// </summary>
		bool Login()
		{
			bool? bLoginResult;
            if (m_bAutoLogin)
			{
				bool result = m_Recorder.RequestLogin(m_sUserName, m_sPassword, OnReplyLogin);
				if (result == false)
					bLoginResult = ShowLoginDialog();
                else
                    return (true);   // continue only when waiting for login reply
			}
			else
			{
				// The wait animation is paused only for the manual dialog; in the auto login
				// fallback above, the dialog opens while the animation keeps running.
				StopWaitAnimation();
				bLoginResult = ShowLoginDialog();
				StartWaitAnimation();
			}

			if (bLoginResult == false)
			{
				GoOnTerminate();
				return (false);
			}

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
			return (true);
		}

		/// <summary>
		/// Modal login dialog owned by the main window; callers treat its result as failure only
		/// when it is false.
		/// </summary>
		bool? ShowLoginDialog()
		{
			CapLogin dlgLogin = new CapLogin(m_Recorder);
			dlgLogin.Owner = this;
			return dlgLogin.ShowDialog();
		}



		/// <summary>
		/// A failed auto login falls back to the manual dialog; the wait animation is stopped
		/// before the message box and restarted only if the user did not cancel.
		/// </summary>
		void OnReplyLogin(MqsResult eResult, MqsAuthorizationInfo info)
		{
			if (eResult != MqsResult.OK)
			{
				StopWaitAnimation();
				CapMessageBox.Show("Auto login failed.", "LorraVel Archive Player", MessageBoxButton.OK, MessageBoxImage.Error, this);
				bool? bResult = ShowLoginDialog();
				if (bResult == false)
				{
					GoOnTerminate();
					return;
				}
				StartWaitAnimation();
			}

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
		}

		/// <summary>
		/// Synchronous step: builds the video area on the shared recorder, places it in m_Host with
		/// tab stop and focus off, and wires its events before the devices list and playback
		/// controller get it as their playback interface.
		/// </summary>
		void InitializeVideoArea()
		{
			m_VideoArea = new CapVideoArea(m_Recorder, this, m_DebugStream);
			m_Host.Child = m_VideoArea;
			m_VideoArea.TabStop = false;
			m_Host.Focusable = false;

			m_VideoArea.ShowAuthentication = m_bShowAuthentication;
			// Must follow the ShowAuthentication assignment, because the button text reads that
			// property.
			SetAuthenticationButtonText();

			m_VideoArea.PlaybackLimitsChanged += new CapVideoArea.PlaybackLimitsChangedEventHandler(this.OnPlaybackLimitsChanged);
			m_VideoArea.PlaybackLayoutChanged += new CapVideoArea.PlaybackLayoutChangedEventHandler(this.OnPlaybackLayoutChanged);
			m_VideoArea.PlaybackTimeChanged += new CapVideoArea.CurrentPlaybackTimeChangedEventHandler(this.OnCurrentPlaybackTimeChanged);
			m_VideoArea.PlaybacksStopped += new CapVideoArea.PlaybacksStoppedEventHandler(this.OnPlaybacksStopped);

			m_DevicesList.SetPlaybackInterface(m_VideoArea);
			m_PlaybackController.SetPlaybackInterface(m_VideoArea);

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
		}


		/// <summary>
		/// Without both the site id and IP the step jumps straight to Done, skipping
		/// GetBookmarkSettings and leaving m_Settings null.
		/// </summary>
		void InitializeSettings()
		{
			if ((m_DevicesList.AssistantSiteId != null) && (m_DevicesList.AssistantSiteIp != null))
			{
				m_Settings = new CvnSettings(m_Recorder, MqsStatusEventFlags.Recording, true);
				m_Settings.SetSiteKeyData(m_DevicesList.AssistantSiteType, m_DevicesList.AssistantSiteId, m_DevicesList.AssistantSiteIp);

				bool bResult = m_Settings.RequestActivate(OnReplyActivateSettings);

				if (bResult == false)
				{
					m_Settings.Dispose();
					m_Settings = null;
					GoOnTerminate();
				}
			}
			else
			{
				// Jumps to Done rather than adding 1, because GetBookmarkSettings would call a
				// method on the null m_Settings.
				m_eInitializationState = InitializationState.Done;
				GoOnInitialize();
			}

		}

		/// <summary>
		/// Failure disposes and clears m_Settings before teardown, so TerminateSettings sees null
		/// and skips deactivation.
		/// </summary>
		void OnReplyActivateSettings(MqsResult eResult)
		{
			if (eResult != MqsResult.OK)
			{
				m_Settings.Dispose();
				m_Settings = null;
				GoOnTerminate();
				return;
			}

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
		}

		/// <summary>
		/// Depends on m_Settings, which exists only when InitializeSettings took the site branch.
		/// </summary>
		void GetBookmarkSettings()
		{
			bool bResult;

			bResult = m_Settings.RequestGetBookmarkSettings(OnReplyGetBookmarkSettings);

			if (bResult == false)
			{
				GoOnTerminate();
			}
		}

		/// <summary>
		/// Stores the XML and passes it to the video area even when it is empty; only nonempty XML
		/// is parsed for the text and border display flags, otherwise those keep the video area's
		/// current values.
		/// </summary>
		void OnReplyGetBookmarkSettings(MqsResult eResult, string sBookmarkSettingsXml)
		{
			if (eResult != MqsResult.OK)
			{
				GoOnTerminate();
				return;
			}

			m_sBookmarkSettingsXml = sBookmarkSettingsXml;
			m_VideoArea.BookmarkSettingsXml = sBookmarkSettingsXml;

			if (string.IsNullOrEmpty(m_sBookmarkSettingsXml) == false)
			{
				m_VideoArea.DisplayBookmarkText = ApiWinFormsBase.CqwBookmarkUtil.IsDisplayTextDefinedInSettings(m_sBookmarkSettingsXml);
				m_VideoArea.DisplayBookmarkTextBorder = ApiWinFormsBase.CqwBookmarkUtil.IsBorderAroundTextDefinedInSettings(m_sBookmarkSettingsXml);
			}

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
		}

		/// <summary>
		/// Forwards the end of playback from the video area to the controller.
		/// </summary>
		void OnPlaybacksStopped()
		{
			m_PlaybackController.HandlePlaybackEndOfFile();
		}

		void OnCurrentPlaybackTimeChanged(DateTime playbackTime)
		{
			m_PlaybackController.SetCurrentPlaybackTime(playbackTime);
		}

		/// <summary>
		/// A null or empty layout resets and disables the controls; a nonempty one enables them and
		/// starts auto play once. The devices list is updated in both cases with the list exactly
		/// as given, null included.
		/// </summary>
		void OnPlaybackLayoutChanged(List<CapDeviceInfo> aDevices)
		{
			// disable the Playback advance controls
			if (aDevices == null || aDevices.Count == 0)
			{
				m_PlaybackController.Reset();
				m_PlaybackController.IsEnabled = false;
			}
			else
			{
				// enable the Playback advance controls
				m_PlaybackController.IsEnabled = true;

				if (m_bStartPlayAutomaticlly == true)
                {
                    if (m_bStartedAutoPlay == false)
                    {
                        m_bStartedAutoPlay = true;
                        m_PlaybackController.Play();
                    }
                }
			}

            // Mark the devices that are currently played
            m_DevicesList.SetActiveDevices(aDevices);
		}

		/// <summary>
		/// time1 and time2 become the controller's limits in that order.
		/// </summary>
		void OnPlaybackLimitsChanged(DalvaTo.TimePair playbackTime)
		{
			m_PlaybackController.SetPlaybackLimits(playbackTime.time1, playbackTime.time2);
		}

		/// <summary>
		/// Asynchronous step: a refused request terminates, and a reply goes to
		/// OnReplyInitializeDevicesList.
		/// </summary>
		void InitializeDevicesList()
		{
			bool bResult = m_DevicesList.Initialize(m_Recorder, OnReplyInitializeDevicesList);

			if (bResult == false)
			{
				GoOnTerminate();
			}
		}

		void OnReplyInitializeDevicesList(MqsResult eResult)
		{
			if (eResult != MqsResult.OK)
			{
				GoOnTerminate();
				return;
			}

			m_eInitializationState = (InitializationState)((int)(m_eInitializationState) + 1);
			GoOnInitialize();
		}

		/// <summary>
		/// Uses the same one-step-per-call scheme as GoOnInitialize, but each step advances even
		/// when its teardown fails, so later objects are still released; values past Done fall to
		/// default and do nothing.
		/// </summary>
		void GoOnTerminate()
		{
			switch(m_eTerminationState)
			{
				default:
					break;

				// Can be reached from any initialization step, so later steps must cope with
				// objects that were never created; eTerminating lets OnClosing allow the final
				// Close.
				case TerminationState.Notstarted:
					StartWaitAnimation();
                    PreventEjectCd(false);
					m_eCurrentState = State.eTerminating;
					m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
					GoOnTerminate();
					break;

				case TerminationState.Settings:
					TerminateSettings();
					break;

				case TerminationState.VideoArea:
					TerminateVideoArea();
					break;

				case TerminationState.DevicesList:
					TerminateDevicesList();
					break;

				case TerminationState.Recorder:
					TerminateRecorder();
					break;

				case TerminationState.Done:
					OnTerminationCompleted();
					break;
			}
		}

		/// <summary>
		/// Refuses every close while initializing or initialized; closing goes through
		/// GoOnTerminate, which ends in OnTerminationCompleted.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (m_eCurrentState == State.eInitialized || m_eCurrentState == State.eInitializing)
				e.Cancel = true;

			base.OnClosing(e);
		}

		/// <summary>
		/// Sets eTerminated first so OnClosing does not cancel this Close.
		/// </summary>
		void OnTerminationCompleted()
		{
			m_eCurrentState = State.eTerminated;
			Close();

		}

		/// <summary>
		/// Null when the site branch was skipped or activation failed; the step then just advances.
		/// </summary>
		void TerminateSettings()
		{
			if (m_Settings ==  null)
			{
				m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
				GoOnTerminate();
				return;
			}

			bool bResult = m_Settings.RequestDeactivate(OnReplyDeactivateSettings);

			if (bResult == false)
			{
				m_Settings.Dispose();
				m_Settings = null;
				m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
				GoOnTerminate();
			}
		}

		/// <summary>
		/// The result is ignored: the settings object is disposed and the chain continues either
		/// way.
		/// </summary>
		void OnReplyDeactivateSettings(MqsResult eResult)
		{
			m_Settings.Dispose();
			m_Settings = null;
			m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
			GoOnTerminate();
		}

		void TerminateVideoArea()
		{
			// Termination can start before the VideoArea step has created the video area.
			if (m_VideoArea == null)
			{
				m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
				GoOnTerminate();
				return;
			}

			// This request returns an MqsResult rather than a bool; OK means the reply will arrive
			// in OnReplyTerminateVideoArea.
			MqsResult result = m_VideoArea.RequestTerminate(OnReplyTerminateVideoArea);

			if (result == MqsResult.OK)
				return;

			// In case of failure set the next state and keep going
			m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
			GoOnTerminate();
		}

		/// <summary>
		/// Restarts the wait animation before going on to the devices list and recorder.
		/// </summary>
		void OnReplyTerminateVideoArea(MqsResult eResult)
		{
			m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
			StartWaitAnimation();
			GoOnTerminate();
		}

		/// <summary>
		/// The close button only starts teardown; the window closes when Done is reached.
		/// </summary>
		void OnButtonCloseClick(object sender, RoutedEventArgs e)
		{
			GoOnTerminate();
		}


		/// <summary>
		/// A refused request advances directly; otherwise the reply advances.
		/// </summary>
		void TerminateDevicesList()
		{
			bool bResult = m_DevicesList.Terminate(OnReplyTerminateDevicesList);

			if (bResult == false)
			{
				m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
				GoOnTerminate();
			}
		}

		void OnReplyTerminateDevicesList(MqsResult eResult)
		{
			m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
			GoOnTerminate();
		}


		/// <summary>
		/// m_Recorder is disposed on both paths, here when the request is refused or in the reply.
		/// </summary>
		void TerminateRecorder()
		{
			bool bResult = m_Recorder.RequestTerminate(OnReplyTerminateRecorder);

			if (bResult == false)
			{
				m_Recorder.Dispose();
				m_Recorder = null;
				m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
				GoOnTerminate();
			}
		}

		void OnReplyTerminateRecorder(MqsResult eResult)
		{
			m_Recorder.Dispose();
			m_Recorder = null;
			m_eTerminationState = (TerminationState)((int)(m_eTerminationState) + 1);
			GoOnTerminate();
		}


		void OnButtonMinimizeClick(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Minimized;
		}

		/// <summary>
		/// The layout buttons set the number of video rectangles and use m_VideoArea directly.
		/// </summary>
		void OnButton1(object sender, RoutedEventArgs e)
		{
			m_VideoArea.NumberOfRectangles = 1;
		}

		void OnButton4(object sender, RoutedEventArgs e)
		{
			m_VideoArea.NumberOfRectangles = 4;
		}

		void OnButton6(object sender, RoutedEventArgs e)
		{
			m_VideoArea.NumberOfRectangles = 6;
		}

		void OnButton9(object sender, RoutedEventArgs e)
		{
			m_VideoArea.NumberOfRectangles = 9;
		}

		void OnButton16(object sender, RoutedEventArgs e)
		{
			m_VideoArea.NumberOfRectangles = 16;
		}

		void OnButtonFs(object sender, RoutedEventArgs e)
		{
			SwitchToFullScreen();
		}

		/// <summary>
		/// The flag is set right away, before the storyboard finishes; the splash is shown by
		/// OnBeginFullScreenCompleted.
		/// </summary>
		void SwitchToFullScreen()
		{
			if (m_bIsInFullScreen == false)
			{
				m_sbBeginFullScreen.Begin();
				m_bIsInFullScreen = true;
			}

		}

		/// <summary>
		/// The splash is created lazily and reused until SwitchFromFullScreen drops it.
		/// </summary>
		void OnBeginFullScreenCompleted(object sender, EventArgs e)
		{
			if (m_FullScreenSplash == null)
				m_FullScreenSplash = new CapFullScreenSplash();

			m_FullScreenSplash.Owner = this;
			m_FullScreenSplash.Show();
		}

		/// <summary>
		/// Called by the keyboard hook for each hooked key; only Escape in full screen acts, and
		/// bHandled is never set.
		/// </summary>
		void OnKeyHooked(int nKeyCode, int nFlags, ref bool bHandled)
		{
			switch(nKeyCode)
			{
				case VK_ESCAPE:
					if (m_bIsInFullScreen ==  true)
					{
						HandleEscKeyDown();
					}
					break;
			}
		}

		void OnButtonBackFromFullScreen(object sender, RoutedEventArgs e)
		{
			SwitchFromFullScreen();
		}

		void HandleEscKeyDown()
		{
			SwitchFromFullScreen();
		}

		/// <summary>
		/// Guarded by the flag, so repeated Escape or button presses do nothing; clearing the
		/// splash reference makes the next full screen create a new one.
		/// </summary>
		void SwitchFromFullScreen()
		{
			if (m_bIsInFullScreen == true)
			{
				m_sbEndFullScreen.Begin();
				m_bIsInFullScreen = false;

				if (m_FullScreenSplash != null)
				{
					if (m_FullScreenSplash.IsVisible == true)
						m_FullScreenSplash.Close();
					m_FullScreenSplash = null;
				}
			}

		}

		/// <summary>
		/// Swaps which of the two buttons is visible, so only the action that applies is offered.
		/// </summary>
		void OnButtonMaximize(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Maximized;
			m_btnMaximize.Visibility = System.Windows.Visibility.Collapsed;
			m_btnRestore.Visibility = System.Windows.Visibility.Visible;
		}


		void OnButtonRestore(object sender, RoutedEventArgs e)
		{
			WindowState = WindowState.Normal;
			m_btnRestore.Visibility = System.Windows.Visibility.Collapsed;
			m_btnMaximize.Visibility = System.Windows.Visibility.Visible;
		}

		/// <summary>
		/// Forwards the lock only once the video area exists and has a handle; a lock change before
		/// that does not reach it.
		/// </summary>
		protected override void OnWindowLockChanged()
		{
			base.OnWindowLockChanged();

			if (m_VideoArea != null && m_VideoArea.IsHandleCreated)
			{
				// Lock Video Area:
				if (IsLocked)
					m_VideoArea.Lock();
				else m_VideoArea.Unlock();
			}
		}

		/// <summary>
		/// Drags the window when the click lands in a rectangle the size of m_ProductInfo at the
		/// window's top-left corner, e.g. a 200x40 product info makes clicks from (0,0) to (200,40)
		/// start a drag.
		/// </summary>
		protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);

			Point mousePosition = Mouse.GetPosition(this);
            
			Rect productInfoRectangle = new Rect();
			productInfoRectangle.X = 0;
			productInfoRectangle.Y = 0;
			productInfoRectangle.Width = m_ProductInfo.ActualWidth;
			productInfoRectangle.Height = m_ProductInfo.ActualHeight;

			if(productInfoRectangle.Contains(mousePosition))
			{
                DragMove();
			}
		}

		void OnProductInfoMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			DragMove();
		}

		/// <summary>
		/// Toggles the mark and updates the button text; it relies on m_VideoArea existing.
		/// </summary>
		void OnShowAuthenticationMark(object sender, RoutedEventArgs e)
		{
			m_VideoArea.ShowAuthentication = !m_VideoArea.ShowAuthentication;
			SetAuthenticationButtonText();
		}

		void SetAuthenticationButtonText()
		{
			if (m_VideoArea.ShowAuthentication)
				m_btnShowAuthentication.Content = "Hide Authentication Mark";
			else
				m_btnShowAuthentication.Content = "Show Authentication Mark";
		}

		/// <summary>
		/// Acts only when running from CD, locking or unlocking ejection of the drive that holds
		/// the executing assembly.
		/// </summary>
		void PreventEjectCd(bool bPrevent)
		{
			Environment.GetLogicalDrives();
            if (!Debug.IsRunningFromCD())
                return;

			FileManipulation fileManipulation = new FileManipulation();

			// Get the directory where the Application is located and extract the drive letter from this dir string
			Assembly currentAssembly = Assembly.GetExecutingAssembly();
			// Path.GetPathRoot gives the drive root, e.g. D:\ for an assembly at
			// D:\Player\App.exe.
			string drive = Path.GetPathRoot(currentAssembly.Location);

			fileManipulation.PreventEjectForCdrom(drive, bPrevent);
			fileManipulation.Dispose();
		}


        //End of file
	}

}

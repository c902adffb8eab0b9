/*
 * Drives a strip of toggle buttons that choose playback direction and speed, each button keyed by
 * a "step;speed" string in its Tag. Outside calls such as SetPlaybackSpeed and MoveFrame press
 * buttons by sending click messages, so they take the same Click path as a user. Replies handed to
 * the OnReply methods are moved to the UI thread with BeginInvoke. When a reply is successful and
 * for the current playback handle, the method updates m_strCurrentSpeedValue, highlights the
 * matching button and raises OnEventPlaybackSpeedChanged. An empty m_strCurrentSpeedValue stands
 * for pause throughout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	public partial class PlaybackManager : UserControl
	{
		/// <summary>
		/// Raised through NotifySpeedChanged with IntPtr zero as the first argument and the
		/// "step;speed" string, or an empty string after a pause.
		/// </summary>
		public delegate void PlaybackSpeedChanged(IntPtr pNotUsed, string sstrSpeedValue);

		/// <summary>
		/// Handlers receive a pointer to a flag; raise_OnPlayRequest passes it on unchanged, so
		/// whatever a handler writes there is seen by the caller through the same pointer.
		/// </summary>
		public unsafe delegate void PlayRequestEventHandler(uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent, bool* bHandled);

		public unsafe delegate void PauseRequestEventHandler(uint nPlaybackHandle, bool* bHandled);

		public unsafe delegate void NextFrameRequestEventHandler(uint nPlaybackHandle, e_QS_MoveType eMoveType, bool* bHandled, IntPtr ptrNotUsed);

		public delegate void SwitchMain();

		/// <summary>
		/// Win32 button-click message; sending it to a button's handle makes the control raise its
		/// Click event as if it were pressed.
		/// </summary>
		private const int BM_CLICK = 0xF5;

		public unsafe PlaybackManager(CqRecorder* pRecorder, VelverioAttributes hAttibutes, IPlaybackService playbackService)
		{
			m_bInitialized = false;
			m_hAttributes = hAttibutes;
			m_pRecorder = pRecorder;
			int* pLockObject = (int*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(int)).ToPointer();
			*pLockObject = 1;
			m_pLockObject = pLockObject;
			m_pInterface = playbackService;
			InitializeComponent();
			if (m_hAttributes != null)
			{
				BackColor = m_hAttributes.m_backGroundColor;
			}
			// Handlers are hooked before the pause buttons are checked below, so checking them
			// moves both from image 18 to the active image 19.
			RegisterCheckedChangedEvents();
			m_strCurrentSpeedValue = "";
			m_pSwitchToMainDelegate = new SwitchMain(UpdateCurrentPlaybackSpeed);
			m_btnPause.Checked = true;
			m_btnPause2.Checked = true;
			m_pCurrentChecked = m_btnPause;
			// The exact type test skips any control derived from VelverioCheckBox as well as the two
			// shade buttons, which get their own corners below.
			foreach (Control control in Controls)
			{
				if (control.GetType() == typeof(VelverioCheckBox))
				{
					((VelverioCheckBox)control).SetRoundFlags(VelverioControlSkin.eRoundNone);
				}
			}
			m_btnNext.SetRoundFlags(VelverioControlSkin.eRoundTopRight | VelverioControlSkin.eRoundBottomRight);
			m_btnPrevious.SetRoundFlags(VelverioControlSkin.eRoundTopLeft | VelverioControlSkin.eRoundBottomLeft);
			m_InitialSize = Size;
			// m_bInitialized turns true only here, so size changes raised while
			// InitializeComponent sets Size skip MatchSize.
			m_bInitialized = true;
			// Runs last and overwrites the Tags set in InitializeComponent, several of which
			// differ; for example, Forward *5 changes from "21;100" to "1;350". FindCheckBox
			// matches against these final values.
			SetButtonsTags();
		}

		public void OnEndOfFile(uint nPlaybackHandle)
		{
			// An end of file for any other playback handle is ignored.
			if (nPlaybackHandle == m_nPlaybackHandle)
			{
				m_strCurrentSpeedValue = "";
				SwapSelection(m_btnPause);
			}
		}

		public unsafe void SetRecorder(CqRecorder* pRecorder)
		{
			m_pRecorder = pRecorder;
		}

		public void SetAttributes(VelverioAttributes hAttributes)
		{
			m_hAttributes = hAttributes;
		}

		public uint PlaybackHandle
		{
			get
			{
				return m_nPlaybackHandle;
			}
		}

		public string CurrentPlaybackSpeedValues
		{
			get
			{
				return m_strCurrentSpeedValue;
			}
		}

		public void SetPlaybackSpeed(int nPlayStep, uint nPlaySpeed)
		{
			// Maps a step and speed pair to its button and clicks it through a window message, so
			// the button's Click handler runs as it would for a user click. Example: step 1 with
			// speed 350 clicks Forward *5, while a pair with no button, such as 1 and 400, clicks
			// Pause.
			if (nPlayStep == 1 && nPlaySpeed == 25)
			{
				Win32Util.SendMessage(m_btnFoward_1_4.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 1 && nPlaySpeed == 50)
			{
				Win32Util.SendMessage(m_btnFoward_1_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 1 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnFoward_1.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 1 && nPlaySpeed == 200)
			{
				Win32Util.SendMessage(m_btnFoward_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 1 && nPlaySpeed == 350)
			{
				Win32Util.SendMessage(m_btnFoward_5.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 1 && nPlaySpeed == 600)
			{
				Win32Util.SendMessage(m_btnFoward_10.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 25 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnFoward_50.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == 50 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnFoward_100.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -1 && nPlaySpeed == 25)
			{
				Win32Util.SendMessage(m_btnBack_1_4.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -1 && nPlaySpeed == 50)
			{
				Win32Util.SendMessage(m_btnBack_1_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -1 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnBack_1.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -1 && nPlaySpeed == 200)
			{
				Win32Util.SendMessage(m_btnBack_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -5 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnBack_5.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -25 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnBack_10.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -50 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnBack_50.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else if (nPlayStep == -100 && nPlaySpeed == 100)
			{
				Win32Util.SendMessage(m_btnBack_100.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
			else
			{
				Win32Util.SendMessage(m_btnPause.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
			}
		}

		public void MoveFrame(e_QS_MoveType eMoveType)
		{
			// Only next and previous are handled; any other move type sends nothing.
			switch (eMoveType)
			{
				case e_QS_MoveType.e_QS_MoveNext:
					Win32Util.SendMessage(m_btnNext.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
					break;
				case e_QS_MoveType.e_QS_MovePrevious:
					Win32Util.SendMessage(m_btnPrevious.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
					break;
			}
		}

		public void SetPauseForNewPlayback()
		{
			m_strCurrentSpeedValue = "";
			SwapSelection(m_btnPause);
		}

		public void StartPlayImmediately()
		{
			// Calls the Click handler directly with null event args, instead of posting a click
			// message as SetPlaybackSpeed does.
			OnButtonPlay(m_btnFoward_1, null);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// MatchSize is skipped while the constructor is still laying out, but m_InitialSize is
			// refreshed on every size change either way.
			if (m_bInitialized)
			{
				MatchSize();
			}
			m_InitialSize = Size;
		}

		private void SetButtonsTags()
		{
			m_btnFoward_1_4.Tag = CreatePlaybackString(1, 25);
			m_btnFoward_1_2.Tag = CreatePlaybackString(1, 50);
			m_btnFoward_1.Tag = CreatePlaybackString(1, 100);
			m_btnFoward_2.Tag = CreatePlaybackString(1, 200);
			m_btnFoward_5.Tag = CreatePlaybackString(1, 350);
			m_btnFoward_10.Tag = CreatePlaybackString(1, 600);
			m_btnFoward_50.Tag = CreatePlaybackString(25, 100);
			m_btnFoward_100.Tag = CreatePlaybackString(50, 100);
			m_btnBack_1_4.Tag = CreatePlaybackString(-1, 25);
			m_btnBack_1_2.Tag = CreatePlaybackString(-1, 50);
			m_btnBack_1.Tag = CreatePlaybackString(-1, 100);
			m_btnBack_2.Tag = CreatePlaybackString(-1, 200);
			m_btnBack_5.Tag = CreatePlaybackString(-5, 100);
			m_btnBack_10.Tag = CreatePlaybackString(-25, 100);
			m_btnBack_50.Tag = CreatePlaybackString(-50, 100);
			m_btnBack_100.Tag = CreatePlaybackString(-100, 100);
		}

		private string CreatePlaybackString(int nPlayStep, int nSpeedPercent)
		{
			// Example: (-5, 100) gives "-5;100". This is the same text that OnPostReplyPlay and
			// FindCheckBox build by concatenation, so all three must keep the same format for
			// lookups to match.
			return string.Format("{0};{1}", nPlayStep, nSpeedPercent);
		}

		private void RegisterCheckedChangedEvents()
		{
			foreach (Control control in Controls)
			{
				VelverioCheckBox checkBox = control as VelverioCheckBox;
				if (checkBox == null)
				{
					continue;
				}
				// Every VelverioCheckBox, derived types included because the as cast is used, gets
				// the handler, and so does the hidden m_btnPause2.
				checkBox.CheckedChanged += new EventHandler(OnRadioButtonCheckChange);
			}
		}

		private void OnRadioButtonCheckChange(object sender, EventArgs e)
		{
			VelverioCheckBox checkBox = sender as VelverioCheckBox;
			if (checkBox == null)
			{
				return;
			}
			// The image list stores each icon as an inactive/active pair at even/odd indexes, so
			// checking moves 6 to 7 and unchecking moves 7 back to 6. The icon stays in step only
			// while checks and unchecks alternate.
			if (checkBox.Checked)
			{
				checkBox.ImageIndex = checkBox.ImageIndex + 1;
			}
			else
			{
				checkBox.ImageIndex = checkBox.ImageIndex - 1;
			}
		}

		private void NotifySpeedChanged(string strSpeedValues)
		{
			if (OnEventPlaybackSpeedChanged != null)
			{
				OnEventPlaybackSpeedChanged(new IntPtr(0), strSpeedValues);
			}
		}

		private void UpdateCurrentPlaybackSpeed()
		{
			// An empty value means pause, and the current selection is left as it is.
			if (string.IsNullOrEmpty(m_strCurrentSpeedValue))
			{
				return;
			}
			string[] values = m_strCurrentSpeedValue.Split(new char[] { ';' });
			if (values.Length != 2)
			{
				return;
			}
			// Convert.ToInt32 throws FormatException if either part is not a number.
			int nPlayStep = Convert.ToInt32(values[0]);
			int nSpeed = Convert.ToInt32(values[1]);
			// Uses the same pair-to-button table as SetPlaybackSpeed, but selects the button
			// directly with SwapSelection rather than clicking it. Example: "-25;100" selects
			// Backward *10, and an unlisted pair selects Pause.
			if (nPlayStep == 1 && nSpeed == 25)
			{
				SwapSelection(m_btnFoward_1_4);
			}
			else if (nPlayStep == 1 && nSpeed == 50)
			{
				SwapSelection(m_btnFoward_1_2);
			}
			else if (nPlayStep == 1 && nSpeed == 100)
			{
				SwapSelection(m_btnFoward_1);
			}
			else if (nPlayStep == 1 && nSpeed == 200)
			{
				SwapSelection(m_btnFoward_2);
			}
			else if (nPlayStep == 1 && nSpeed == 350)
			{
				SwapSelection(m_btnFoward_5);
			}
			else if (nPlayStep == 1 && nSpeed == 600)
			{
				SwapSelection(m_btnFoward_10);
			}
			else if (nPlayStep == 25 && nSpeed == 100)
			{
				SwapSelection(m_btnFoward_50);
			}
			else if (nPlayStep == 50 && nSpeed == 100)
			{
				SwapSelection(m_btnFoward_100);
			}
			else if (nPlayStep == -1 && nSpeed == 25)
			{
				SwapSelection(m_btnBack_1_4);
			}
			else if (nPlayStep == -1 && nSpeed == 50)
			{
				SwapSelection(m_btnBack_1_2);
			}
			else if (nPlayStep == -1 && nSpeed == 100)
			{
				SwapSelection(m_btnBack_1);
			}
			else if (nPlayStep == -1 && nSpeed == 200)
			{
				SwapSelection(m_btnBack_2);
			}
			else if (nPlayStep == -5 && nSpeed == 100)
			{
				SwapSelection(m_btnBack_5);
			}
			else if (nPlayStep == -25 && nSpeed == 100)
			{
				SwapSelection(m_btnBack_10);
			}
			else if (nPlayStep == -50 && nSpeed == 100)
			{
				SwapSelection(m_btnBack_50);
			}
			else if (nPlayStep == -100 && nSpeed == 100)
			{
				SwapSelection(m_btnBack_100);
			}
			else
			{
				SwapSelection(m_btnPause);
			}
		}

		private string ParseKeyPress(string strValue)
		{
			// strValue is not read; the text comes only from m_strCurrentSpeedValue. A null value
			// returns null, an empty one falls to the Pause text, and "1;350" gives the Foward * 5
			// text followed by "Button\n".
			string strMessage = "Playback Manager: Preesed the ";
			if (m_strCurrentSpeedValue == null)
			{
				return null;
			}
			if (m_strCurrentSpeedValue == CreatePlaybackString(1, 25))
			{
				strMessage += "Foward * 1/4 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(1, 50))
			{
				strMessage += "Foward * 1/2 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(1, 100))
			{
				strMessage += "Foward * 1 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(1, 200))
			{
				strMessage += "Foward * 2 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(1, 350))
			{
				strMessage += "Foward * 5 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(1, 600))
			{
				strMessage += "Foward * 10 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(25, 100))
			{
				strMessage += "Foward * 50 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(50, 100))
			{
				strMessage += "Foward * 100 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-1, 25))
			{
				strMessage += "Back * 1/4 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-1, 50))
			{
				strMessage += "Back * 1/2 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-1, 100))
			{
				strMessage += "Back * 1 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-1, 200))
			{
				strMessage += "Back * 2 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-5, 100))
			{
				strMessage += "Back * 5 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-25, 100))
			{
				strMessage += "Back * 10 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-50, 100))
			{
				strMessage += "Back * 50 ";
			}
			else if (m_strCurrentSpeedValue == CreatePlaybackString(-100, 100))
			{
				strMessage += "Back * 100 ";
			}
			else
			{
				strMessage += "Pause ";
			}
			strMessage += "Button\n";
			return strMessage;
		}

		private void MatchSize()
		{
		}

		private void SetFowardButtonsState(bool bEnabled)
		{
			VelverioCheckBox[] fowardButtons = new VelverioCheckBox[]
			{
				m_btnFoward_1_4,
				m_btnFoward_1_2,
				m_btnFoward_1,
				m_btnFoward_2,
				m_btnFoward_5,
				m_btnFoward_10,
				m_btnFoward_50,
				m_btnFoward_100
			};
			// Only the eight forward buttons are switched; the backward, pause and frame buttons
			// keep their state.
			for (int i = 0; i < fowardButtons.Length; i++)
			{
				fowardButtons[i].Enabled = bEnabled;
			}
		}

		private void OnReplyPlay(e_QS_RESULT eResult, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent)
		{
			object[] args = new object[] { eResult, nPlaybackHandle, nPlayStep, nSpeedPrecent };
			// BeginInvoke queues the reply onto the control's UI thread without waiting and needs
			// the control's window handle to exist. The args array must follow the order of
			// OnPostReplyPlay's parameters.
			BeginInvoke(new PlayCompletedEventHandler(OnPostReplyPlay), args);
		}

		private void OnPostReplyPlay(e_QS_RESULT eResult, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent)
		{
			// Failed replies, and replies for a handle other than the current one, are dropped
			// with no change.
			if (eResult == e_QS_RESULT.e_QS_OK && nPlaybackHandle == m_nPlaybackHandle)
			{
				VelverioCheckBox checkBox = FindCheckBox(nPlayStep, nSpeedPrecent);
				// A pair that no button's Tag matches leaves the speed, the selection and the
				// listeners untouched.
				if (checkBox == null)
				{
					return;
				}
				// The string is stored before UpdateCurrentPlaybackSpeed, which reads it to choose
				// the button, and is then sent to listeners.
				m_strCurrentSpeedValue = nPlayStep.ToString() + ";" + nSpeedPrecent.ToString();
				UpdateCurrentPlaybackSpeed();
				NotifySpeedChanged(m_strCurrentSpeedValue);
			}
		}

		private void OnReplyPause(e_QS_RESULT eResult, uint nPlaybackHandle)
		{
			object[] args = new object[] { eResult, nPlaybackHandle };
			BeginInvoke(new PauseCompletedEventHandler(OnPostReplyPause), args);
		}

		private void OnPostReplyPause(e_QS_RESULT eResult, uint nPlaybackHandle)
		{
			if (eResult == e_QS_RESULT.e_QS_OK && m_nPlaybackHandle == nPlaybackHandle)
			{
				// Listeners receive an empty string for pause.
				m_strCurrentSpeedValue = "";
				SwapSelection(m_btnPause);
				NotifySpeedChanged(m_strCurrentSpeedValue);
			}
		}

		private void OnReplyNextFrame(e_QS_RESULT eResult, uint nPlaybackHandle, e_QS_MoveType eMoveType)
		{
			object[] args = new object[] { eResult, nPlaybackHandle, eMoveType };
			// Queued on the UI thread the same way as the play and pause replies.
			BeginInvoke(new NextFrameCompletedEventHandler(OnPostReplyNextFrame), args);
		}

		private void OnPostReplyNextFrame(e_QS_RESULT eResult, uint nPlaybackHandle, e_QS_MoveType eMoveType)
		{
		}

		private VelverioCheckBox FindCheckBox(int nPlayStep, uint nSpeedPrecent)
		{
			// Example: (-25, 100) builds "-25;100", which matches the Tag that SetButtonsTags
			// gives Backward *10. The pause buttons carry no Tag, so they are never returned.
			string strKey = nPlayStep.ToString() + ";" + nSpeedPrecent.ToString();
			foreach (Control control in Controls)
			{
				// Controls with a type derived from VelverioCheckBox are skipped by this exact type
				// test.
				if (control.GetType() != typeof(VelverioCheckBox))
				{
					continue;
				}
				VelverioCheckBox checkBox = control as VelverioCheckBox;
				if (checkBox != null && checkBox.Tag != null)
				{
					if (checkBox.Tag.ToString() == strKey)
					{
						return checkBox;
					}
				}
			}
			return null;
		}
	}
}

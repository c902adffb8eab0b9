using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
	public partial class PlaybackManager : UserControl
	{
		/// <summary>
		/// Raised with a zero pointer and the new "step;percent" string after a confirmed play, and
		/// with an empty string after a confirmed pause.
		/// </summary>
		public PlaybackSpeedChanged OnEventPlaybackSpeedChanged;

		private PlayRequestEventHandler m_playRequestHandler;

		private PauseRequestEventHandler m_pauseRequestHandler;

		private NextFrameRequestEventHandler m_nextFrameRequestHandler;

		private IContainer components;

		private bool m_bInitialized;

		private Size m_InitialSize;

		private VelverioShadeButton m_btnNext;

		private VelverioShadeButton m_btnPrevious;

		private ImageList m_playbackImageList;

		private VelverioCheckBox m_btnFoward_1_4;

		private VelverioCheckBox m_btnFoward_1_2;

		private VelverioCheckBox m_btnFoward_1;

		private VelverioCheckBox m_btnFoward_2;

		private VelverioCheckBox m_btnFoward_5;

		private VelverioCheckBox m_btnFoward_10;

		private VelverioCheckBox m_btnFoward_50;

		private VelverioCheckBox m_btnFoward_100;

		private VelverioCheckBox m_btnPause;

		private VelverioCheckBox m_btnPause2;

		private VelverioCheckBox m_btnBack_1_4;

		private VelverioCheckBox m_btnBack_1_2;

		private VelverioCheckBox m_btnBack_1;

		private VelverioCheckBox m_btnBack_2;

		private VelverioCheckBox m_btnBack_5;

		private VelverioCheckBox m_btnBack_10;

		private VelverioCheckBox m_btnBack_50;

		private VelverioCheckBox m_btnBack_100;

		private ToolTip m_btnToolTip;

		private IPlaybackService m_pInterface;

		private uint m_nPlaybackHandle;

		private unsafe void* m_pLockObject;

		private string m_strCurrentSpeedValue;

		private SwitchMain m_pSwitchToMainDelegate;

		private unsafe CqRecorder* m_pRecorder;

		private VelverioAttributes m_hAttributes;

		private VelverioCheckBox m_pCurrentChecked;

		public event PlayRequestEventHandler OnPlayRequest
		{
			// Synchronized locks this instance, so adds and removes from different threads do not
			// lose handlers to the read-modify-write.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_playRequestHandler = (PlayRequestEventHandler)Delegate.Combine(m_playRequestHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_playRequestHandler = (PlayRequestEventHandler)Delegate.Remove(m_playRequestHandler, value);
			}
		}

		/// <summary>
		/// value3 points at the caller's handled flag; handlers may set it through the pointer.
		/// </summary>
		protected unsafe void raise_OnPlayRequest(uint value0, int value1, uint value2, bool* value3)
		{
			PlayRequestEventHandler playRequestEventHandler = null;
			// Copying the field first means a handler removed on another thread between the null
			// test and the call cannot turn into a null call.
			playRequestEventHandler = m_playRequestHandler;
			if (playRequestEventHandler != null)
			{
				playRequestEventHandler(value0, value1, value2, value3);
			}
		}

		public event PauseRequestEventHandler OnPauseRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_pauseRequestHandler = (PauseRequestEventHandler)Delegate.Combine(m_pauseRequestHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_pauseRequestHandler = (PauseRequestEventHandler)Delegate.Remove(m_pauseRequestHandler, value);
			}
		}

		protected unsafe void raise_OnPauseRequest(uint value0, bool* value1)
		{
			PauseRequestEventHandler pauseRequestEventHandler = null;
			pauseRequestEventHandler = m_pauseRequestHandler;
			if (pauseRequestEventHandler != null)
			{
				pauseRequestEventHandler(value0, value1);
			}
		}

		public event NextFrameRequestEventHandler OnNextFrameRequest
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				m_nextFrameRequestHandler = (NextFrameRequestEventHandler)Delegate.Combine(m_nextFrameRequestHandler, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				m_nextFrameRequestHandler = (NextFrameRequestEventHandler)Delegate.Remove(m_nextFrameRequestHandler, value);
			}
		}

		protected unsafe void raise_OnNextFrameRequest(uint value0, e_QS_MoveType value1, bool* value2, IntPtr value3)
		{
			NextFrameRequestEventHandler nextFrameRequestEventHandler = null;
			nextFrameRequestEventHandler = m_nextFrameRequestHandler;
			if (nextFrameRequestEventHandler != null)
			{
				nextFrameRequestEventHandler(value0, value1, value2, value3);
			}
		}

		/// <summary>
		/// Only managed components are released here; the block allocated in the constructor is not
		/// freed by this method.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (!disposing)
			{
				base.Dispose(false);
				return;
			}
			try
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			finally
			{
				base.Dispose(true);
			}
		}

		/// <summary>
		/// Each speed button's ImageIndex is its idle icon, and the active icon sits at the next
		/// index, because the CheckedChanged handler adds or subtracts one.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(PlaybackManager));
			this.m_playbackImageList = new ImageList(this.components);
			this.m_btnToolTip = new ToolTip(this.components);
			this.m_btnFoward_1_4 = new VelverioCheckBox();
			this.m_btnFoward_1_2 = new VelverioCheckBox();
			this.m_btnFoward_1 = new VelverioCheckBox();
			this.m_btnFoward_2 = new VelverioCheckBox();
			this.m_btnFoward_5 = new VelverioCheckBox();
			this.m_btnFoward_10 = new VelverioCheckBox();
			this.m_btnFoward_50 = new VelverioCheckBox();
			this.m_btnFoward_100 = new VelverioCheckBox();
			this.m_btnPause = new VelverioCheckBox();
			this.m_btnBack_1_4 = new VelverioCheckBox();
			this.m_btnBack_1_2 = new VelverioCheckBox();
			this.m_btnBack_1 = new VelverioCheckBox();
			this.m_btnBack_2 = new VelverioCheckBox();
			this.m_btnBack_5 = new VelverioCheckBox();
			this.m_btnBack_10 = new VelverioCheckBox();
			this.m_btnBack_50 = new VelverioCheckBox();
			this.m_btnBack_100 = new VelverioCheckBox();
			this.m_btnNext = new VelverioShadeButton();
			this.m_btnPrevious = new VelverioShadeButton();
			this.m_btnPause2 = new VelverioCheckBox();
			this.SuspendLayout();
			// 
			// m_playbackImageList
			// 
			this.m_playbackImageList.ImageStream = (ImageListStreamer)resources.GetObject("m_playbackImageList.ImageStream");
			this.m_playbackImageList.TransparentColor = Color.Transparent;
			this.m_playbackImageList.Images.SetKeyName(0, "next.ico");
			this.m_playbackImageList.Images.SetKeyName(1, "next_act.ico");
			this.m_playbackImageList.Images.SetKeyName(2, "ff_1_4_u.ico");
			this.m_playbackImageList.Images.SetKeyName(3, "ff_1_4_a.ico");
			this.m_playbackImageList.Images.SetKeyName(4, "ff_1_2_u.ico");
			this.m_playbackImageList.Images.SetKeyName(5, "ff_1_2_a.ico");
			this.m_playbackImageList.Images.SetKeyName(6, "play.ico");
			this.m_playbackImageList.Images.SetKeyName(7, "play_active.ico");
			this.m_playbackImageList.Images.SetKeyName(8, "ff2_up.ico");
			this.m_playbackImageList.Images.SetKeyName(9, "ff2_act.ico");
			this.m_playbackImageList.Images.SetKeyName(10, "ff5_up.ico");
			this.m_playbackImageList.Images.SetKeyName(11, "ff5_act.ico");
			this.m_playbackImageList.Images.SetKeyName(12, "ff10_up.ico");
			this.m_playbackImageList.Images.SetKeyName(13, "ff10_act.ico");
			this.m_playbackImageList.Images.SetKeyName(14, "ff50_up.ico");
			this.m_playbackImageList.Images.SetKeyName(15, "ff50_act.ico");
			this.m_playbackImageList.Images.SetKeyName(16, "ff100_up.ico");
			this.m_playbackImageList.Images.SetKeyName(17, "ff100_ac.ico");
			this.m_playbackImageList.Images.SetKeyName(18, "pause_up.ico");
			this.m_playbackImageList.Images.SetKeyName(19, "pause_ac.ico");
			this.m_playbackImageList.Images.SetKeyName(20, "prev.ico");
			this.m_playbackImageList.Images.SetKeyName(21, "prev_act.ico");
			this.m_playbackImageList.Images.SetKeyName(22, "fb_1_4_u.ico");
			this.m_playbackImageList.Images.SetKeyName(23, "fb_1_4_a.ico");
			this.m_playbackImageList.Images.SetKeyName(24, "fb_1_2_u.ico");
			this.m_playbackImageList.Images.SetKeyName(25, "fb_1_2_a.ico");
			this.m_playbackImageList.Images.SetKeyName(26, "play_fr.ico");
			this.m_playbackImageList.Images.SetKeyName(27, "play_fr_active.ico");
			this.m_playbackImageList.Images.SetKeyName(28, "fb2_up.ico");
			this.m_playbackImageList.Images.SetKeyName(29, "fb2_act.ico");
			this.m_playbackImageList.Images.SetKeyName(30, "fb5_up.ico");
			this.m_playbackImageList.Images.SetKeyName(31, "fb5_act.ico");
			this.m_playbackImageList.Images.SetKeyName(32, "fb10_up.ico");
			this.m_playbackImageList.Images.SetKeyName(33, "fb10_act.ico");
			this.m_playbackImageList.Images.SetKeyName(34, "fb50_up.ico");
			this.m_playbackImageList.Images.SetKeyName(35, "fb50_act.ico");
			this.m_playbackImageList.Images.SetKeyName(36, "fb100_up.ico");
			this.m_playbackImageList.Images.SetKeyName(37, "fb100_ac.ico");
			// 
			// m_btnFoward_1_4
			// 
			this.m_btnFoward_1_4.Appearance = Appearance.Button;
			this.m_btnFoward_1_4.ImageIndex = 2;
			this.m_btnFoward_1_4.ImageList = this.m_playbackImageList;
			this.m_btnFoward_1_4.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_1_4.Location = new Point(204, 1);
			this.m_btnFoward_1_4.Name = "m_btnFoward_1_4";
			this.m_btnFoward_1_4.Size = new Size(19, 26);
			this.m_btnFoward_1_4.TabIndex = 1;
			this.m_btnFoward_1_4.Tag = "1;25";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_1_4, "Forward 1/4");
			this.m_btnFoward_1_4.UseVisualStyleBackColor = true;
			this.m_btnFoward_1_4.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_1_2
			// 
			this.m_btnFoward_1_2.Appearance = Appearance.Button;
			this.m_btnFoward_1_2.ImageIndex = 4;
			this.m_btnFoward_1_2.ImageList = this.m_playbackImageList;
			this.m_btnFoward_1_2.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_1_2.Location = new Point(222, 1);
			this.m_btnFoward_1_2.Name = "m_btnFoward_1_2";
			this.m_btnFoward_1_2.Size = new Size(19, 26);
			this.m_btnFoward_1_2.TabIndex = 2;
			this.m_btnFoward_1_2.Tag = "1;50";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_1_2, "Forward 1/2");
			this.m_btnFoward_1_2.UseVisualStyleBackColor = true;
			this.m_btnFoward_1_2.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_1
			// 
			this.m_btnFoward_1.Appearance = Appearance.Button;
			this.m_btnFoward_1.ImageIndex = 6;
			this.m_btnFoward_1.ImageList = this.m_playbackImageList;
			this.m_btnFoward_1.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_1.Location = new Point(240, 1);
			this.m_btnFoward_1.Name = "m_btnFoward_1";
			this.m_btnFoward_1.Size = new Size(30, 26);
			this.m_btnFoward_1.TabIndex = 3;
			this.m_btnFoward_1.Tag = "1;100";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_1, "Forward");
			this.m_btnFoward_1.UseVisualStyleBackColor = true;
			this.m_btnFoward_1.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_2
			// 
			this.m_btnFoward_2.Appearance = Appearance.Button;
			this.m_btnFoward_2.ImageIndex = 8;
			this.m_btnFoward_2.ImageList = this.m_playbackImageList;
			this.m_btnFoward_2.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_2.Location = new Point(270, 1);
			this.m_btnFoward_2.Name = "m_btnFoward_2";
			this.m_btnFoward_2.Size = new Size(19, 26);
			this.m_btnFoward_2.TabIndex = 4;
			this.m_btnFoward_2.Tag = "1;200";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_2, "Forward *2");
			this.m_btnFoward_2.UseVisualStyleBackColor = true;
			this.m_btnFoward_2.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_5
			// 
			this.m_btnFoward_5.Appearance = Appearance.Button;
			this.m_btnFoward_5.ImageIndex = 10;
			this.m_btnFoward_5.ImageList = this.m_playbackImageList;
			this.m_btnFoward_5.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_5.Location = new Point(288, 1);
			this.m_btnFoward_5.Name = "m_btnFoward_5";
			this.m_btnFoward_5.Size = new Size(19, 26);
			this.m_btnFoward_5.TabIndex = 5;
			this.m_btnFoward_5.Tag = "21;100";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_5, "Forward *5");
			this.m_btnFoward_5.UseVisualStyleBackColor = true;
			this.m_btnFoward_5.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_10
			// 
			this.m_btnFoward_10.Appearance = Appearance.Button;
			this.m_btnFoward_10.ImageIndex = 12;
			this.m_btnFoward_10.ImageList = this.m_playbackImageList;
			this.m_btnFoward_10.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_10.Location = new Point(307, 1);
			this.m_btnFoward_10.Name = "m_btnFoward_10";
			this.m_btnFoward_10.Size = new Size(19, 26);
			this.m_btnFoward_10.TabIndex = 6;
			this.m_btnFoward_10.Tag = "25;100";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_10, "Forward *10");
			this.m_btnFoward_10.UseVisualStyleBackColor = true;
			this.m_btnFoward_10.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_50
			// 
			this.m_btnFoward_50.Appearance = Appearance.Button;
			this.m_btnFoward_50.ImageIndex = 14;
			this.m_btnFoward_50.ImageList = this.m_playbackImageList;
			this.m_btnFoward_50.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_50.Location = new Point(325, 1);
			this.m_btnFoward_50.Name = "m_btnFoward_50";
			this.m_btnFoward_50.Size = new Size(19, 26);
			this.m_btnFoward_50.TabIndex = 7;
			this.m_btnFoward_50.Tag = "50;100";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_50, "Forward *50");
			this.m_btnFoward_50.UseVisualStyleBackColor = true;
			this.m_btnFoward_50.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnFoward_100
			// 
			this.m_btnFoward_100.Appearance = Appearance.Button;
			this.m_btnFoward_100.BackColor = Color.FromArgb(0, 0, 0, 0);
			this.m_btnFoward_100.FlatAppearance.BorderSize = 0;
			this.m_btnFoward_100.ImageIndex = 16;
			this.m_btnFoward_100.ImageList = this.m_playbackImageList;
			this.m_btnFoward_100.ImeMode = ImeMode.NoControl;
			this.m_btnFoward_100.Location = new Point(343, 1);
			this.m_btnFoward_100.Name = "m_btnFoward_100";
			this.m_btnFoward_100.Size = new Size(19, 26);
			this.m_btnFoward_100.TabIndex = 8;
			this.m_btnFoward_100.Tag = "100;100";
			this.m_btnToolTip.SetToolTip(this.m_btnFoward_100, "Forward *100");
			this.m_btnFoward_100.UseVisualStyleBackColor = false;
			this.m_btnFoward_100.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnPause
			// 
			this.m_btnPause.Appearance = Appearance.Button;
			this.m_btnPause.ImageIndex = 18;
			this.m_btnPause.ImageList = this.m_playbackImageList;
			this.m_btnPause.ImeMode = ImeMode.NoControl;
			this.m_btnPause.Location = new Point(185, 1);
			this.m_btnPause.Name = "m_btnPause";
			this.m_btnPause.Size = new Size(19, 26);
			this.m_btnPause.TabIndex = 9;
			this.m_btnPause.TextAlign = ContentAlignment.MiddleCenter;
			this.m_btnToolTip.SetToolTip(this.m_btnPause, "Pause");
			this.m_btnPause.UseVisualStyleBackColor = true;
			this.m_btnPause.Click += new EventHandler(this.OnButtonPause);
			// 
			// m_btnBack_1_4
			// 
			this.m_btnBack_1_4.Appearance = Appearance.Button;
			this.m_btnBack_1_4.ImageIndex = 22;
			this.m_btnBack_1_4.ImageList = this.m_playbackImageList;
			this.m_btnBack_1_4.ImeMode = ImeMode.NoControl;
			this.m_btnBack_1_4.Location = new Point(167, 1);
			this.m_btnBack_1_4.Name = "m_btnBack_1_4";
			this.m_btnBack_1_4.Size = new Size(19, 26);
			this.m_btnBack_1_4.TabIndex = 11;
			this.m_btnBack_1_4.Tag = "-1;25";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_1_4, "Backward 1/4");
			this.m_btnBack_1_4.UseVisualStyleBackColor = true;
			this.m_btnBack_1_4.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_1_2
			// 
			this.m_btnBack_1_2.Appearance = Appearance.Button;
			this.m_btnBack_1_2.ImageIndex = 24;
			this.m_btnBack_1_2.ImageList = this.m_playbackImageList;
			this.m_btnBack_1_2.ImeMode = ImeMode.NoControl;
			this.m_btnBack_1_2.Location = new Point(148, 1);
			this.m_btnBack_1_2.Name = "m_btnBack_1_2";
			this.m_btnBack_1_2.Size = new Size(19, 26);
			this.m_btnBack_1_2.TabIndex = 12;
			this.m_btnBack_1_2.Tag = "-1;50";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_1_2, "Backward 1/2");
			this.m_btnBack_1_2.UseVisualStyleBackColor = true;
			this.m_btnBack_1_2.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_1
			// 
			this.m_btnBack_1.Appearance = Appearance.Button;
			this.m_btnBack_1.ImageIndex = 26;
			this.m_btnBack_1.ImageList = this.m_playbackImageList;
			this.m_btnBack_1.ImeMode = ImeMode.NoControl;
			this.m_btnBack_1.Location = new Point(119, 1);
			this.m_btnBack_1.Name = "m_btnBack_1";
			this.m_btnBack_1.Size = new Size(30, 26);
			this.m_btnBack_1.TabIndex = 13;
			this.m_btnBack_1.Tag = "-1;100";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_1, "Backward");
			this.m_btnBack_1.UseVisualStyleBackColor = true;
			this.m_btnBack_1.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_2
			// 
			this.m_btnBack_2.Appearance = Appearance.Button;
			this.m_btnBack_2.ImageIndex = 28;
			this.m_btnBack_2.ImageList = this.m_playbackImageList;
			this.m_btnBack_2.ImeMode = ImeMode.NoControl;
			this.m_btnBack_2.Location = new Point(101, 1);
			this.m_btnBack_2.Name = "m_btnBack_2";
			this.m_btnBack_2.Size = new Size(19, 26);
			this.m_btnBack_2.TabIndex = 14;
			this.m_btnBack_2.Tag = "-1;200";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_2, "Backward *2");
			this.m_btnBack_2.UseVisualStyleBackColor = true;
			this.m_btnBack_2.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_5
			// 
			this.m_btnBack_5.Appearance = Appearance.Button;
			this.m_btnBack_5.ImageIndex = 30;
			this.m_btnBack_5.ImageList = this.m_playbackImageList;
			this.m_btnBack_5.ImeMode = ImeMode.NoControl;
			this.m_btnBack_5.Location = new Point(83, 1);
			this.m_btnBack_5.Name = "m_btnBack_5";
			this.m_btnBack_5.Size = new Size(19, 26);
			this.m_btnBack_5.TabIndex = 15;
			this.m_btnBack_5.Tag = "-21;100";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_5, "Backward *5");
			this.m_btnBack_5.UseVisualStyleBackColor = true;
			this.m_btnBack_5.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_10
			// 
			this.m_btnBack_10.Appearance = Appearance.Button;
			this.m_btnBack_10.ImageIndex = 32;
			this.m_btnBack_10.ImageList = this.m_playbackImageList;
			this.m_btnBack_10.ImeMode = ImeMode.NoControl;
			this.m_btnBack_10.Location = new Point(64, 1);
			this.m_btnBack_10.Name = "m_btnBack_10";
			this.m_btnBack_10.Size = new Size(19, 26);
			this.m_btnBack_10.TabIndex = 16;
			this.m_btnBack_10.Tag = "-25;100";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_10, "Backward *10");
			this.m_btnBack_10.UseVisualStyleBackColor = true;
			this.m_btnBack_10.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_50
			// 
			this.m_btnBack_50.Appearance = Appearance.Button;
			this.m_btnBack_50.ImageIndex = 34;
			this.m_btnBack_50.ImageList = this.m_playbackImageList;
			this.m_btnBack_50.ImeMode = ImeMode.NoControl;
			this.m_btnBack_50.Location = new Point(46, 1);
			this.m_btnBack_50.Name = "m_btnBack_50";
			this.m_btnBack_50.Size = new Size(19, 26);
			this.m_btnBack_50.TabIndex = 17;
			this.m_btnBack_50.Tag = "-50;100";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_50, "Backward *50");
			this.m_btnBack_50.UseVisualStyleBackColor = true;
			this.m_btnBack_50.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnBack_100
			// 
			this.m_btnBack_100.Appearance = Appearance.Button;
			this.m_btnBack_100.ImageIndex = 36;
			this.m_btnBack_100.ImageList = this.m_playbackImageList;
			this.m_btnBack_100.ImeMode = ImeMode.NoControl;
			this.m_btnBack_100.Location = new Point(27, 1);
			this.m_btnBack_100.Name = "m_btnBack_100";
			this.m_btnBack_100.Size = new Size(19, 26);
			this.m_btnBack_100.TabIndex = 18;
			this.m_btnBack_100.Tag = "-100;100";
			this.m_btnToolTip.SetToolTip(this.m_btnBack_100, "Backward *100");
			this.m_btnBack_100.UseVisualStyleBackColor = true;
			this.m_btnBack_100.Click += new EventHandler(this.OnButtonPlay);
			// 
			// m_btnNext
			// 
			this.m_btnNext.ImageIndex = 0;
			this.m_btnNext.ImageList = this.m_playbackImageList;
			this.m_btnNext.ImeMode = ImeMode.NoControl;
			this.m_btnNext.Location = new Point(361, 1);
			this.m_btnNext.Name = "m_btnNext";
			this.m_btnNext.Size = new Size(26, 26);
			this.m_btnNext.TabIndex = 0;
			this.m_btnToolTip.SetToolTip(this.m_btnNext, "Next");
			this.m_btnNext.UseVisualStyleBackColor = true;
			this.m_btnNext.Click += new EventHandler(this.OnButtonNextFrame);
			// 
			// m_btnPrevious
			// 
			this.m_btnPrevious.ImageIndex = 20;
			this.m_btnPrevious.ImageList = this.m_playbackImageList;
			this.m_btnPrevious.ImeMode = ImeMode.NoControl;
			this.m_btnPrevious.Location = new Point(1, 1);
			this.m_btnPrevious.Name = "m_btnPrevious";
			this.m_btnPrevious.Size = new Size(26, 26);
			this.m_btnPrevious.TabIndex = 10;
			this.m_btnToolTip.SetToolTip(this.m_btnPrevious, "Prev");
			this.m_btnPrevious.UseVisualStyleBackColor = true;
			this.m_btnPrevious.Click += new EventHandler(this.OnButtonPrevFrame);
			// 
			// m_btnPause2
			// 
			this.m_btnPause2.Appearance = Appearance.Button;
			this.m_btnPause2.ImageIndex = 18;
			this.m_btnPause2.ImageList = this.m_playbackImageList;
			this.m_btnPause2.Location = new Point(185, 166);
			this.m_btnPause2.Name = "m_btnPause2";
			this.m_btnPause2.Size = new Size(19, 26);
			this.m_btnPause2.TabIndex = 19;
			this.m_btnToolTip.SetToolTip(this.m_btnPause2, "Pause");
			this.m_btnPause2.UseVisualStyleBackColor = true;
			this.m_btnPause2.Visible = false;
			this.m_btnPause2.Click += new EventHandler(this.OnButtonPause);
			// 
			// PlaybackManager
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Black;
			this.Controls.Add(this.m_btnPause2);
			this.Controls.Add(this.m_btnBack_100);
			this.Controls.Add(this.m_btnBack_50);
			this.Controls.Add(this.m_btnBack_10);
			this.Controls.Add(this.m_btnBack_5);
			this.Controls.Add(this.m_btnBack_2);
			this.Controls.Add(this.m_btnBack_1);
			this.Controls.Add(this.m_btnBack_1_2);
			this.Controls.Add(this.m_btnBack_1_4);
			this.Controls.Add(this.m_btnPrevious);
			this.Controls.Add(this.m_btnPause);
			this.Controls.Add(this.m_btnFoward_100);
			this.Controls.Add(this.m_btnFoward_50);
			this.Controls.Add(this.m_btnFoward_10);
			this.Controls.Add(this.m_btnFoward_5);
			this.Controls.Add(this.m_btnFoward_2);
			this.Controls.Add(this.m_btnFoward_1);
			this.Controls.Add(this.m_btnFoward_1_2);
			this.Controls.Add(this.m_btnFoward_1_4);
			this.Controls.Add(this.m_btnNext);
			this.Name = "PlaybackManager";
			this.Size = new Size(390, 28);
			this.ResumeLayout(false);
		}
	}
}

/*
 * Implements a playback toolbar control: a row of check-box buttons for backward and forward
 * speeds, pause, and previous and next frame, where each speed button carries a "step;percent" key
 * such as "-25;100". Requests start from the Click handlers wired in InitializeComponent, or from
 * SetPlaybackSpeed and MoveFrame, which send BM_CLICK to a button so it acts as if clicked.
 * Replies come from the PlaybackCommands object built in the constructor and are moved to the
 * control's thread with BeginInvoke. A reply is applied only when it succeeds and carries the
 * current playback handle; it then updates m_strCurrentSpeedValue, moves the selection to the
 * matching button and notifies OnEventPlaybackSpeedChanged. The key string is shared:
 * SetButtonsTags writes it, FindCheckBox and ParseKeyPress compare against it, and
 * UpdateCurrentPlaybackSpeed parses it back into a button choice.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;

using LorraVel.ManagedUtil;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class PlaybackManager : System.Windows.Forms.UserControl
    {
        ///////////
        // Defines
        ///////////
        public interface IPlaybackManager
        {
            e_CQ_RESULT Play(System.UInt32 nPlaybackHandle, int nPlayStep, System.UInt32 nSpeedPrecent);
            e_CQ_RESULT Pause(System.UInt32 nPlaybackHandle);
            e_CQ_RESULT NextFrame(System.UInt32 nPlaybackHandle, e_QS_MoveType eMoveType);

            e_CQ_RESULT StartGettingFrames(System.UInt32 nPlaybackHandle);
            e_CQ_RESULT StopGettingFrames(System.UInt32 nPlaybackHandle);
        }

        public unsafe delegate void PlayRequestEventHandler(System.UInt32 nPlaybackHandle, int nPlayStep, System.UInt32 nSpeedPrecent, bool* bHandled);
        public unsafe delegate void PauseRequestEventHandler(System.UInt32 nPlaybackHandle, bool* bHandled);
        public unsafe delegate void NextFrameRequestEventHandler(System.UInt32 nPlaybackHandle, MQS_MoveType eMoveType, bool* bHandled, System.IntPtr ptrNotUsed);

        public delegate void PlaybackSpeedChanged(System.IntPtr pNotUsed, string sstrSpeedValue);

        public delegate void SwitchMain();

        /// <summary>
        /// A public delegate field rather than an event, so any holder of the control can replace
        /// or invoke it; NotifySpeedChanged calls it with IntPtr zero and the key text, or an empty
        /// string on pause.
        /// </summary>
        public PlaybackSpeedChanged OnEventPlaybackSpeedChanged;

        public event PlayRequestEventHandler OnPlayRequest;
        public event PauseRequestEventHandler OnPauseRequest;
        public event NextFrameRequestEventHandler OnNextFrameRequest;

        /// <summary>
        /// Win32 button message that makes the receiving button behave as if clicked, so
        /// code-driven changes run through the same Click handlers as user clicks.
        /// </summary>
        const int BM_CLICK = 0x00F5;

        ///////////////
        // Constructor
        ///////////////
        public unsafe PlaybackManager(CqRecorder* pRecorder, VelverioAttributes hAttibutes)
        {
            // Set only after every step below succeeds; if any step throws, the finally block
            // disposes the partly built control before the exception leaves the constructor.
            bool bConstructed = false;
            try
            {
                m_bInitialized = false;

                // Must be stored before InitializeComponent, which passes m_hAttributes to each
                // button's constructor.
                m_hAttributes = hAttibutes;

                m_pRecorder = pRecorder;

                // One int of native memory, written with 1; it lives outside the managed heap and
                // is not moved by the garbage collector.
                m_pLockObject = (void*)Marshal.AllocHGlobal(sizeof(int));
                if (m_pLockObject != null)
                    *((int*)m_pLockObject) = 1;

                InitializeComponent();

                if (m_hAttributes != null)
                {
                    BackColor = m_hAttributes.m_backGroundColor;
                }
 
                // Every VelverioCheckBox already in Controls is hooked here. A check box added later
                // would not get the image swap on check and uncheck.
                RegisterCheckedChangedEvents();

                m_strCurrentSpeedValue = "";

                m_pSwitchToMainDelegate = new SwitchMain(UpdateCurrentPlaybackSpeed);

                // Both pause buttons are checked after the CheckedChanged handlers are attached,
                // so each image moves from index 18 to 19, the active pause icon; m_btnPause2
                // stays hidden.
                m_btnPause.Checked = true;
                m_btnPause2.Checked = true;
                m_pCurrentChecked = m_btnPause;

                // Each reply handler subscribed here only packs its arguments and queues the
                // matching OnPostReply method with BeginInvoke, so the UI work runs on the
                // control's thread.
                m_pInterface = new PlaybackCommands(pRecorder);
                m_pInterface.OnReplyPlay += new PlaybackCommands.ReplyPlayDelegate(OnReplyPlay);
                m_pInterface.OnReplyPause += new PlaybackCommands.ReplyPauseDelegate(OnReplyPause);
                m_pInterface.OnReplyNextFrame += new PlaybackCommands.ReplyNextFrameDelegate(OnReplyNextFrame);

                // The exact type comparison skips the two VelverioShadeButton controls and any subclass
                // of VelverioCheckBox. The previous and next buttons get their own rounded ends below.
                foreach (System.Windows.Forms.Control ctrl in Controls)
                {
                    if (ctrl.GetType() == typeof(VelverioCheckBox))
                    {
                        VelverioCheckBox btn = (VelverioCheckBox)ctrl;
                        btn.SetRoundFlags(VelverioControlSkin.eRoundNone);
                    }
                }
                
                m_btnNext.SetRoundFlags(VelverioControlSkin.eRoundTopRight | VelverioControlSkin.eRoundBottomRight);
                m_btnPrevious.SetRoundFlags(VelverioControlSkin.eRoundTopLeft | VelverioControlSkin.eRoundBottomLeft);

                // The designer sets 390 by 28; this width is the base for the factor MatchSize
                // computes on the next resize.
                System.Drawing.Size _InitialSize = this.Size;
                m_InitialSize = _InitialSize;

                // Set only once m_InitialSize holds a real size, so OnSizeChanged calls MatchSize
                // only from here on.
                m_bInitialized = true;

                // Runs after InitializeComponent, so these tags replace the designer tags; for
                // example m_btnFoward_5 ends with "1;350" rather than "21;100".
                SetButtonsTags();

                bConstructed = true;
            }
            finally
            {
                if (!bConstructed)
                    base.Dispose(true);
            }

        }

        public void OnEndOfFile(uint nPlaybackHandle)
        {
            // Only the playback this control follows is reset; unlike OnPostReplyPause, listeners
            // are not notified.
            if (nPlaybackHandle != m_nPlaybackHandle)
                return;

            m_strCurrentSpeedValue = "";
            SwapSelection(m_btnPause);
        }

        //Dispose method
        protected override void Dispose(bool disposing)
        {
            // With disposing true, the container's image list and tool tip are released, and the
            // finally block still disposes the base class if that throws; with disposing false
            // only the base class runs.
            if (disposing)
            {
                try
                {
                    if (components != null)
                        components.Dispose();
                 }
                 finally
                 {
                     base.Dispose(true);
                 }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Setting Size inside InitializeComponent raises this while m_InitialSize is still 0 wide,
        /// and the flag keeps MatchSize from dividing by that width. Afterwards each new size
        /// becomes the base, so a change from 390 to 780 wide gives a factor of 780 / 390 = 2.0.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            if (m_bInitialized)
                MatchSize();
            System.Drawing.Size _InitialSize = this.Size;
            m_InitialSize = _InitialSize;
        }

        

        /// <summary>
        /// Changes only this field; m_pInterface was built from the pointer passed to the
        /// constructor. The recorder pointed to must stay valid while the control uses it.
        /// </summary>
        public unsafe void SetRecorder(CqRecorder *pRecorder)
        {
            m_pRecorder = pRecorder;
        }

        /// <summary>
        /// Changes only the field; buttons already built with the earlier attributes and the
        /// BackColor set in the constructor stay as they are.
        /// </summary>
        public void SetAttributes(VelverioAttributes hAttributes)
        {
            m_hAttributes = hAttributes;
        }

        /// <summary>
        /// The forward set uses step 1 with percents from 25 to 600, then steps 25 and 50 at 100
        /// percent. The back set uses step -1 up to 200 percent, then steps -5 to -100. All sixteen
        /// keys differ, so FindCheckBox finds at most one match.
        /// </summary>
        void SetButtonsTags()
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

        /// <summary>
        /// Example: (-25, 100) gives "-25;100"; FindCheckBox and OnPostReplyPlay build the same
        /// text with ToString and ";", so the strings compare equal.
        /// </summary>
        string CreatePlaybackString(int nPlayStep, int nSpeedPercent)
        {
            String strData = String.Format("{0};{1}", nPlayStep, nSpeedPercent);
            return strData;
        }

        void RegisterCheckedChangedEvents()
        {
            VelverioCheckBox btn = null;

            foreach (System.Windows.Forms.Control ctrl in this.Controls)
            {
                // The as cast also accepts subclasses of VelverioCheckBox, unlike the exact type
                // checks used in the constructor and FindCheckBox.
                btn = ctrl as VelverioCheckBox;
                if (btn == null) continue;
                btn.CheckedChanged += new System.EventHandler(OnRadioButtonCheckChange);
            }
        }

        private void OnRadioButtonCheckChange(object sender, EventArgs e)
        {
            VelverioCheckBox cwxcheckbox = null;
            cwxcheckbox = sender as VelverioCheckBox;
            if (cwxcheckbox == null)
                return;

            // Each check box's icons sit in adjacent slots, idle at the even index and active at
            // the next one, so checking adds one and unchecking subtracts one; m_btnBack_1 shows
            // 26 idle and 27 checked. The index stays on the right icon only if each check change
            // raises this handler once.
            if (cwxcheckbox.Checked == true) // If they checked a button
                cwxcheckbox.ImageIndex = cwxcheckbox.ImageIndex + 1;
            else // If they un-checked a radio button
                cwxcheckbox.ImageIndex = cwxcheckbox.ImageIndex - 1;

            return;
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

        void NotifySpeedChanged(string strSpeedValues)
        {
            if (OnEventPlaybackSpeedChanged != null)
            {
                IntPtr pNotUsed = new IntPtr(0);
                OnEventPlaybackSpeedChanged(pNotUsed, strSpeedValues);
            }
        }

        void UpdateCurrentPlaybackSpeed()
        {
            // An empty value means paused or not yet confirmed. It returns without changing the
            // selection, which is why the pause and end-of-file paths call SwapSelection
            // themselves.
            if (String.IsNullOrEmpty(m_strCurrentSpeedValue))
                return;

            Char[] ch = {';'};
            String[] strs = m_strCurrentSpeedValue.Split(ch);

            // Text such as "1" or "1;2;3" is ignored; a part that is not a number makes
            // Convert.ToInt32 throw FormatException.
            if (strs.Length != 2)
                return;

            int nPlayStep = System.Convert.ToInt32(strs[0]);
            int nSpeedPrecent = System.Convert.ToInt32(strs[1]);

            // Mirrors the keys from SetButtonsTags: "1;350" selects m_btnFoward_5 and "-25;100"
            // selects m_btnBack_10. Any other pair of numbers falls through to pause.
            if ((nPlayStep == 1) && (nSpeedPrecent == 25))
                SwapSelection(m_btnFoward_1_4);
            else if ((nPlayStep == 1) && (nSpeedPrecent == 50))
                SwapSelection(m_btnFoward_1_2);
            else if ((nPlayStep == 1) && (nSpeedPrecent == 100))
                SwapSelection(m_btnFoward_1);
            else if ((nPlayStep == 1) && (nSpeedPrecent == 200))
                SwapSelection(m_btnFoward_2);
            else if ((nPlayStep == 1) && (nSpeedPrecent == 350))
                SwapSelection(m_btnFoward_5);
            else if ((nPlayStep == 1) && (nSpeedPrecent == 600))
                SwapSelection(m_btnFoward_10);
            else if ((nPlayStep == 25) && (nSpeedPrecent == 100))
                SwapSelection(m_btnFoward_50);
            else if ((nPlayStep == 50) && (nSpeedPrecent == 100))
                SwapSelection(m_btnFoward_100);

            else if ((nPlayStep == -1) && (nSpeedPrecent == 25))
                SwapSelection(m_btnBack_1_4);
            else if ((nPlayStep == -1) && (nSpeedPrecent == 50))
                SwapSelection(m_btnBack_1_2);
            else if ((nPlayStep == -1) && (nSpeedPrecent == 100))
                SwapSelection(m_btnBack_1);
            else if ((nPlayStep == -1) && (nSpeedPrecent == 200))
                SwapSelection(m_btnBack_2);
            else if ((nPlayStep == -5) && (nSpeedPrecent == 100))
                SwapSelection(m_btnBack_5);
            else if ((nPlayStep == -25) && (nSpeedPrecent == 100))
                SwapSelection(m_btnBack_10);
            else if ((nPlayStep == -50) && (nSpeedPrecent == 100))
                SwapSelection(m_btnBack_50);
            else if ((nPlayStep == -100) && (nSpeedPrecent == 100))
                SwapSelection(m_btnBack_100);
            else //Pause
                SwapSelection(m_btnPause);
        }

        /// <summary>
        /// Builds a one-line description of the button for a key: "-5;100" gives the fixed prefix,
        /// "Back * 5 ", then "Button" and a newline. A null key returns null, and any unknown key
        /// is described as Pause.
        /// </summary>
        String ParseKeyPress(String strValue)
        {
            String result = null;

            result = "Playback Manager: Preesed the ";

            if (strValue == null)
                return null;

            else if (strValue == CreatePlaybackString(1, 25))
                result = result + "Foward * 1/4 ";
            else if (strValue == CreatePlaybackString(1, 50))
                result = result + "Foward * 1/2 ";
            else if (strValue == CreatePlaybackString(1, 100))
                result = result + "Foward * 1 ";
            else if (strValue == CreatePlaybackString(1, 200))
                result = result +  "Foward * 2 ";
            else if (strValue == CreatePlaybackString(1, 350))
                result = result + "Foward * 5 ";
            else if (strValue == CreatePlaybackString(1, 600))
                result = result + "Foward * 10 ";
            else if (strValue == CreatePlaybackString(25, 100))
                result = result + "Foward * 50 ";
            else if (strValue == CreatePlaybackString(50, 100))
                result = result + "Foward * 100 ";

            else if (strValue == CreatePlaybackString(-1, 25))
                result = result + "Back * 1/4 ";
            else if (strValue == CreatePlaybackString(-1, 50))
                result = result + "Back * 1/2 ";
            else if (strValue == CreatePlaybackString(-1, 100))
                result = result + "Back * 1 ";
            else if (strValue == CreatePlaybackString(-1, 200))
                result = result + "Back * 2 ";
            else if (strValue == CreatePlaybackString(-5, 100))
                result = result + "Back * 5 ";
            else if (strValue == CreatePlaybackString(-25, 100))
                result = result + "Back * 10 ";
            else if (strValue == CreatePlaybackString(-50, 100))
                result = result + "Back * 50 ";
            else if (strValue == CreatePlaybackString(-100, 100))
                result = result + "Back * 100 ";
            else //Pause
                result = result + "Pause ";

            result = result + "Button\n";

            return result;
        }

        void MatchSize()
        {
            System.Windows.Forms.Control ctrlPrevious = null, ctrlCurrent = null;
            System.Drawing.Rectangle rNext = new Rectangle();
            System.Drawing.Rectangle rPrevious = new Rectangle();
            double fFactor = (double)this.Width / (double)m_InitialSize.Width;
           

        }

        /// <summary>
        /// The eight forward speed buttons change together; back buttons, pause, next and previous
        /// are left as they are.
        /// </summary>
        void SetFowardButtonsState(bool bEnabled)
        {
            VelverioCheckBox[] arr = new VelverioCheckBox[8];
            arr[0] = this.m_btnFoward_1_4;
            arr[1] = this.m_btnFoward_1_2;
            arr[2] = this.m_btnFoward_1;
            arr[3] = this.m_btnFoward_2;
            arr[4] = this.m_btnFoward_5;
            arr[5] = this.m_btnFoward_10;
            arr[6] = this.m_btnFoward_50;
            arr[7] = this.m_btnFoward_100;

            for (int i = 0; i < arr.Length; ++i)
                arr[i].Enabled = bEnabled;
        }

        /// <summary>
        /// Picks the button whose key equals the pair and sends it BM_CLICK. Reading Handle creates
        /// the window if it does not exist yet. Any pair not in the table, such as (1, 300), clicks
        /// pause.
        /// </summary>
        public void SetPlaybackSpeed(int nPlayStep, uint nPlaySpeed)
        {
            if ((nPlayStep == 1) && (nPlaySpeed == 25))
                Win32Util.SendMessage(m_btnFoward_1_4.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 1) && (nPlaySpeed == 50))
                Win32Util.SendMessage(m_btnFoward_1_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 1) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnFoward_1.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 1) && (nPlaySpeed == 200))
                Win32Util.SendMessage(m_btnFoward_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 1) && (nPlaySpeed == 350))
                Win32Util.SendMessage(m_btnFoward_5.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 1) && (nPlaySpeed == 600))
                Win32Util.SendMessage(m_btnFoward_10.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 25) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnFoward_50.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == 50) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnFoward_100.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);

            else if ((nPlayStep == -1) && (nPlaySpeed == 25))
                Win32Util.SendMessage(m_btnBack_1_4.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -1) && (nPlaySpeed == 50))
                Win32Util.SendMessage(m_btnBack_1_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -1) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnBack_1.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -1) && (nPlaySpeed == 200))
                Win32Util.SendMessage(m_btnBack_2.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -5) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnBack_5.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -25) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnBack_10.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -50) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnBack_50.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else if ((nPlayStep == -100) && (nPlaySpeed == 100))
                Win32Util.SendMessage(m_btnBack_100.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
            else //Pause
                Win32Util.SendMessage(m_btnPause.Handle, BM_CLICK, IntPtr.Zero, IntPtr.Zero);
        }


        /// <summary>
        /// Only next and previous are handled; any other move type sends nothing.
        /// </summary>
        public void MoveFrame(e_QS_MoveType eMoveType)
        {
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

        /// <summary>
        /// Clears the confirmed speed and selects pause without notifying listeners.
        /// </summary>
        public void SetPauseForNewPlayback()
        {
            m_strCurrentSpeedValue = "";
            SwapSelection(m_btnPause);
        }

        public void StartPlayImmediately()
        {
            // Calls the play click handler directly, with null event arguments and the
            // normal-speed forward button as sender, whose Tag is "1;100".
            OnButtonPlay(m_btnFoward_1, null);
        }

        void OnReplyPlay(MQS_RESULT eResult, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent)
        {
            // The values are boxed in the delegate's parameter order and must keep their exact
            // types, a uint handle and an int step, for the queued call to bind. BeginInvoke
            // returns at once and needs the control's window handle to exist.
            Object[] obj = new Object[4];
            obj[0] = eResult;
            obj[1] = nPlaybackHandle;
            obj[2] = nPlayStep;
            obj[3] = nSpeedPrecent;

            this.BeginInvoke(new PlaybackCommands.ReplyPlayDelegate(OnPostReplyPlay), obj);
        }

        private void OnPostReplyPlay(MQS_RESULT eResult, uint nPlaybackHandle, int nPlayStep, uint nSpeedPrecent)
        {
            VelverioCheckBox btn = null;
            string strValue = null;

            btn = null;

            // Failed replies, replies for another handle and pairs with no tagged button are
            // dropped, leaving the selection and speed text unchanged.
            if (eResult != MQS_RESULT.MQS_OK)
                return;

            if (nPlaybackHandle != m_nPlaybackHandle)
                return;

            btn = FindCheckBox(nPlayStep, nSpeedPrecent);
            if (btn == null)
                return;

            // Example: step -5 at 100 percent stores "-5;100"; UpdateCurrentPlaybackSpeed then
            // selects m_btnBack_5, and listeners get the same text.
            strValue = nPlayStep.ToString() + ";" + nSpeedPrecent.ToString();

            m_strCurrentSpeedValue = strValue;
            
            UpdateCurrentPlaybackSpeed();
            NotifySpeedChanged(m_strCurrentSpeedValue);
        }

        void OnReplyPause(MQS_RESULT eResult, uint nPlaybackHandle)
        {
            // Same hand-off as OnReplyPlay, with the result and handle in parameter order.
            Object[] obj = new Object[2];
            obj[0] = eResult;
            obj[1] = nPlaybackHandle;

            this.BeginInvoke(new PlaybackCommands.ReplyPauseDelegate(OnPostReplyPause), obj);
        }

        private void OnPostReplyPause(MQS_RESULT eResult, uint nPlaybackHandle)
        {
            if (eResult != MQS_RESULT.MQS_OK)
                return;

            if (m_nPlaybackHandle != nPlaybackHandle)
                return;

            // A confirmed pause clears the speed text and selects pause; listeners receive the
            // empty string.
            m_strCurrentSpeedValue = "";
            SwapSelection(m_btnPause);
            NotifySpeedChanged(m_strCurrentSpeedValue);
        }

        void OnReplyNextFrame(MQS_RESULT eResult, uint nPlaybackHandle, MQS_MoveType eMoveType)
        {
            Object[] obj = new Object[3];
            obj[0] = eResult;
            obj[1] = nPlaybackHandle;
            obj[2] = eMoveType;

            this.BeginInvoke(new PlaybackCommands.ReplyNextFrameDelegate(OnPostReplyNextFrame), obj);
        }

        void OnPostReplyNextFrame(MQS_RESULT eResult, uint nPlaybackHandle, MQS_MoveType eMoveType)
        {
           
        }   

        /// <summary>
        /// This returns the first VelverioCheckBox in Controls whose tag text equals "step;percent". The
        /// pause buttons have no tag, so it never returns them.
        /// </summary>
        VelverioCheckBox FindCheckBox(int nPlayStep, uint nSpeedPrecent)
        {
            VelverioCheckBox btn = null;

            String strValueToFind = null, strValueCurrent = null;
            strValueToFind = "";
            strValueCurrent = "";

            // For (50, 100) this is "50;100", which after SetButtonsTags belongs to
            // m_btnFoward_100.
            strValueToFind = nPlayStep.ToString() + ";" + nSpeedPrecent.ToString();

            foreach (System.Windows.Forms.Control ctrl in Controls)
            {
                strValueCurrent = "";
                // The exact type check means subclasses of VelverioCheckBox are never matched.
                if (ctrl.GetType() != typeof(VelverioCheckBox))
                    continue;

                btn = ctrl as VelverioCheckBox;
                if (btn != null)
                {
                    if (btn.Tag != null)
                    {
                        strValueCurrent = btn.Tag.ToString();
                        if (strValueCurrent == strValueToFind)
                            return btn;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Creates every button with m_hAttributes and loads a 38-image list, with idle icons at
        /// even indices and active ones at odd indices. It lays the buttons out in one row 28
        /// pixels high and wires Click to the play, pause and frame handlers. m_btnPause2 is hidden
        /// below that row. The Controls.Add order sets the order in which loops over Controls visit
        /// the buttons.
        /// </summary>
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlaybackManager));
            this.m_playbackImageList = new System.Windows.Forms.ImageList(this.components);
            this.m_btnToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_btnFoward_1_4 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_1_2 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_1 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_2 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_5 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_10 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_50 = new VelverioCheckBox(m_hAttributes);
            this.m_btnFoward_100 = new VelverioCheckBox(m_hAttributes);
            this.m_btnPause = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_1_4 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_1_2 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_1 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_2 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_5 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_10 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_50 = new VelverioCheckBox(m_hAttributes);
            this.m_btnBack_100 = new VelverioCheckBox(m_hAttributes);
            this.m_btnNext = new VelverioShadeButton(m_hAttributes);
            this.m_btnPrevious = new VelverioShadeButton(m_hAttributes);
            this.m_btnPause2 = new VelverioCheckBox(m_hAttributes);
            this.SuspendLayout();
            // 
            // m_playbackImageList
            // 
            this.m_playbackImageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("m_playbackImageList.ImageStream");
            this.m_playbackImageList.TransparentColor = System.Drawing.Color.Transparent;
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
            this.m_btnFoward_1_4.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_1_4.ImageIndex = 2;
            this.m_btnFoward_1_4.ImageList = this.m_playbackImageList;
            this.m_btnFoward_1_4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_1_4.Location = new System.Drawing.Point(204, 1);
            this.m_btnFoward_1_4.Name = "m_btnFoward_1_4";
            this.m_btnFoward_1_4.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_1_4.TabIndex = 1;
            this.m_btnFoward_1_4.Tag = "1;25";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_1_4, "Forward 1/4");
            this.m_btnFoward_1_4.UseVisualStyleBackColor = true;
            this.m_btnFoward_1_4.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_1_2
            // 
            this.m_btnFoward_1_2.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_1_2.ImageIndex = 4;
            this.m_btnFoward_1_2.ImageList = this.m_playbackImageList;
            this.m_btnFoward_1_2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_1_2.Location = new System.Drawing.Point(222, 1);
            this.m_btnFoward_1_2.Name = "m_btnFoward_1_2";
            this.m_btnFoward_1_2.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_1_2.TabIndex = 2;
            this.m_btnFoward_1_2.Tag = "1;50";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_1_2, "Forward 1/2");
            this.m_btnFoward_1_2.UseVisualStyleBackColor = true;
            this.m_btnFoward_1_2.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_1
            // 
            this.m_btnFoward_1.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_1.ImageIndex = 6;
            this.m_btnFoward_1.ImageList = this.m_playbackImageList;
            this.m_btnFoward_1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_1.Location = new System.Drawing.Point(240, 1);
            this.m_btnFoward_1.Name = "m_btnFoward_1";
            this.m_btnFoward_1.Size = new System.Drawing.Size(30, 26);
            this.m_btnFoward_1.TabIndex = 3;
            this.m_btnFoward_1.Tag = "1;100";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_1, "Forward");
            this.m_btnFoward_1.UseVisualStyleBackColor = true;
            this.m_btnFoward_1.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_2
            // 
            this.m_btnFoward_2.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_2.ImageIndex = 8;
            this.m_btnFoward_2.ImageList = this.m_playbackImageList;
            this.m_btnFoward_2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_2.Location = new System.Drawing.Point(270, 1);
            this.m_btnFoward_2.Name = "m_btnFoward_2";
            this.m_btnFoward_2.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_2.TabIndex = 4;
            this.m_btnFoward_2.Tag = "1;200";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_2, "Forward *2");
            this.m_btnFoward_2.UseVisualStyleBackColor = true;
            this.m_btnFoward_2.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_5
            // 
            this.m_btnFoward_5.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_5.ImageIndex = 10;
            this.m_btnFoward_5.ImageList = this.m_playbackImageList;
            this.m_btnFoward_5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_5.Location = new System.Drawing.Point(288, 1);
            this.m_btnFoward_5.Name = "m_btnFoward_5";
            this.m_btnFoward_5.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_5.TabIndex = 5;
            this.m_btnFoward_5.Tag = "21;100";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_5, "Forward *5");
            this.m_btnFoward_5.UseVisualStyleBackColor = true;
            this.m_btnFoward_5.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_10
            // 
            this.m_btnFoward_10.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_10.ImageIndex = 12;
            this.m_btnFoward_10.ImageList = this.m_playbackImageList;
            this.m_btnFoward_10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_10.Location = new System.Drawing.Point(307, 1);
            this.m_btnFoward_10.Name = "m_btnFoward_10";
            this.m_btnFoward_10.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_10.TabIndex = 6;
            this.m_btnFoward_10.Tag = "25;100";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_10, "Forward *10");
            this.m_btnFoward_10.UseVisualStyleBackColor = true;
            this.m_btnFoward_10.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_50
            // 
            this.m_btnFoward_50.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_50.ImageIndex = 14;
            this.m_btnFoward_50.ImageList = this.m_playbackImageList;
            this.m_btnFoward_50.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_50.Location = new System.Drawing.Point(325, 1);
            this.m_btnFoward_50.Name = "m_btnFoward_50";
            this.m_btnFoward_50.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_50.TabIndex = 7;
            this.m_btnFoward_50.Tag = "50;100";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_50, "Forward *50");
            this.m_btnFoward_50.UseVisualStyleBackColor = true;
            this.m_btnFoward_50.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnFoward_100
            // 
            this.m_btnFoward_100.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnFoward_100.BackColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);
            this.m_btnFoward_100.FlatAppearance.BorderSize = 0;
            this.m_btnFoward_100.ImageIndex = 16;
            this.m_btnFoward_100.ImageList = this.m_playbackImageList;
            this.m_btnFoward_100.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnFoward_100.Location = new System.Drawing.Point(343, 1);
            this.m_btnFoward_100.Name = "m_btnFoward_100";
            this.m_btnFoward_100.Size = new System.Drawing.Size(19, 26);
            this.m_btnFoward_100.TabIndex = 8;
            this.m_btnFoward_100.Tag = "100;100";
            this.m_btnToolTip.SetToolTip(this.m_btnFoward_100, "Forward *100");
            this.m_btnFoward_100.UseVisualStyleBackColor = false;
            this.m_btnFoward_100.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnPause
            // 
            this.m_btnPause.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnPause.ImageIndex = 18;
            this.m_btnPause.ImageList = this.m_playbackImageList;
            this.m_btnPause.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnPause.Location = new System.Drawing.Point(185, 1);
            this.m_btnPause.Name = "m_btnPause";
            this.m_btnPause.Size = new System.Drawing.Size(19, 26);
            this.m_btnPause.TabIndex = 9;
            this.m_btnPause.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_btnToolTip.SetToolTip(this.m_btnPause, "Pause");
            this.m_btnPause.UseVisualStyleBackColor = true;
            this.m_btnPause.Click += new System.EventHandler(this.OnButtonPause);
            // 
            // m_btnBack_1_4
            // 
            this.m_btnBack_1_4.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_1_4.ImageIndex = 22;
            this.m_btnBack_1_4.ImageList = this.m_playbackImageList;
            this.m_btnBack_1_4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_1_4.Location = new System.Drawing.Point(167, 1);
            this.m_btnBack_1_4.Name = "m_btnBack_1_4";
            this.m_btnBack_1_4.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_1_4.TabIndex = 11;
            this.m_btnBack_1_4.Tag = "-1;25";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_1_4, "Backward 1/4");
            this.m_btnBack_1_4.UseVisualStyleBackColor = true;
            this.m_btnBack_1_4.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_1_2
            // 
            this.m_btnBack_1_2.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_1_2.ImageIndex = 24;
            this.m_btnBack_1_2.ImageList = this.m_playbackImageList;
            this.m_btnBack_1_2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_1_2.Location = new System.Drawing.Point(148, 1);
            this.m_btnBack_1_2.Name = "m_btnBack_1_2";
            this.m_btnBack_1_2.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_1_2.TabIndex = 12;
            this.m_btnBack_1_2.Tag = "-1;50";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_1_2, "Backward 1/2");
            this.m_btnBack_1_2.UseVisualStyleBackColor = true;
            this.m_btnBack_1_2.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_1
            // 
            this.m_btnBack_1.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_1.ImageIndex = 26;
            this.m_btnBack_1.ImageList = this.m_playbackImageList;
            this.m_btnBack_1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_1.Location = new System.Drawing.Point(119, 1);
            this.m_btnBack_1.Name = "m_btnBack_1";
            this.m_btnBack_1.Size = new System.Drawing.Size(30, 26);
            this.m_btnBack_1.TabIndex = 13;
            this.m_btnBack_1.Tag = "-1;100";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_1, "Backward");
            this.m_btnBack_1.UseVisualStyleBackColor = true;
            this.m_btnBack_1.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_2
            // 
            this.m_btnBack_2.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_2.ImageIndex = 28;
            this.m_btnBack_2.ImageList = this.m_playbackImageList;
            this.m_btnBack_2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_2.Location = new System.Drawing.Point(101, 1);
            this.m_btnBack_2.Name = "m_btnBack_2";
            this.m_btnBack_2.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_2.TabIndex = 14;
            this.m_btnBack_2.Tag = "-1;200";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_2, "Backward *2");
            this.m_btnBack_2.UseVisualStyleBackColor = true;
            this.m_btnBack_2.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_5
            // 
            this.m_btnBack_5.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_5.ImageIndex = 30;
            this.m_btnBack_5.ImageList = this.m_playbackImageList;
            this.m_btnBack_5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_5.Location = new System.Drawing.Point(83, 1);
            this.m_btnBack_5.Name = "m_btnBack_5";
            this.m_btnBack_5.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_5.TabIndex = 15;
            this.m_btnBack_5.Tag = "-21;100";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_5, "Backward *5");
            this.m_btnBack_5.UseVisualStyleBackColor = true;
            this.m_btnBack_5.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_10
            // 
            this.m_btnBack_10.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_10.ImageIndex = 32;
            this.m_btnBack_10.ImageList = this.m_playbackImageList;
            this.m_btnBack_10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_10.Location = new System.Drawing.Point(64, 1);
            this.m_btnBack_10.Name = "m_btnBack_10";
            this.m_btnBack_10.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_10.TabIndex = 16;
            this.m_btnBack_10.Tag = "-25;100";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_10, "Backward *10");
            this.m_btnBack_10.UseVisualStyleBackColor = true;
            this.m_btnBack_10.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_50
            // 
            this.m_btnBack_50.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_50.ImageIndex = 34;
            this.m_btnBack_50.ImageList = this.m_playbackImageList;
            this.m_btnBack_50.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_50.Location = new System.Drawing.Point(46, 1);
            this.m_btnBack_50.Name = "m_btnBack_50";
            this.m_btnBack_50.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_50.TabIndex = 17;
            this.m_btnBack_50.Tag = "-50;100";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_50, "Backward *50");
            this.m_btnBack_50.UseVisualStyleBackColor = true;
            this.m_btnBack_50.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnBack_100
            // 
            this.m_btnBack_100.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnBack_100.ImageIndex = 36;
            this.m_btnBack_100.ImageList = this.m_playbackImageList;
            this.m_btnBack_100.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnBack_100.Location = new System.Drawing.Point(27, 1);
            this.m_btnBack_100.Name = "m_btnBack_100";
            this.m_btnBack_100.Size = new System.Drawing.Size(19, 26);
            this.m_btnBack_100.TabIndex = 18;
            this.m_btnBack_100.Tag = "-100;100";
            this.m_btnToolTip.SetToolTip(this.m_btnBack_100, "Backward *100");
            this.m_btnBack_100.UseVisualStyleBackColor = true;
            this.m_btnBack_100.Click += new System.EventHandler(this.OnButtonPlay);
            // 
            // m_btnNext
            // 
            this.m_btnNext.ImageIndex = 0;
            this.m_btnNext.ImageList = this.m_playbackImageList;
            this.m_btnNext.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnNext.Location = new System.Drawing.Point(361, 1);
            this.m_btnNext.Name = "m_btnNext";
            this.m_btnNext.Size = new System.Drawing.Size(26, 26);
            this.m_btnNext.TabIndex = 0;
            this.m_btnToolTip.SetToolTip(this.m_btnNext, "Next");
            this.m_btnNext.UseVisualStyleBackColor = true;
            this.m_btnNext.Click += new System.EventHandler(this.OnButtonNextFrame);
            // 
            // m_btnPrevious
            // 
            this.m_btnPrevious.ImageIndex = 20;
            this.m_btnPrevious.ImageList = this.m_playbackImageList;
            this.m_btnPrevious.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.m_btnPrevious.Location = new System.Drawing.Point(1, 1);
            this.m_btnPrevious.Name = "m_btnPrevious";
            this.m_btnPrevious.Size = new System.Drawing.Size(26, 26);
            this.m_btnPrevious.TabIndex = 10;
            this.m_btnToolTip.SetToolTip(this.m_btnPrevious, "Prev");
            this.m_btnPrevious.UseVisualStyleBackColor = true;
            this.m_btnPrevious.Click += new System.EventHandler(this.OnButtonPrevFrame);
            // 
            // m_btnPause2
            // 
            this.m_btnPause2.Appearance = System.Windows.Forms.Appearance.Button;
            this.m_btnPause2.ImageIndex = 18;
            this.m_btnPause2.ImageList = this.m_playbackImageList;
            this.m_btnPause2.Location = new System.Drawing.Point(185, 166);
            this.m_btnPause2.Name = "m_btnPause2";
            this.m_btnPause2.Size = new System.Drawing.Size(19, 26);
            this.m_btnPause2.TabIndex = 19;
            this.m_btnToolTip.SetToolTip(this.m_btnPause2, "Pause");
            this.m_btnPause2.UseVisualStyleBackColor = true;
            this.m_btnPause2.Visible = false;
            this.m_btnPause2.Click += new System.EventHandler(this.OnButtonPause);
            // 
            // PlaybackManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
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
            this.Size = new System.Drawing.Size(390, 28);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// One native int, allocated and set to 1 by the constructor.
        /// </summary>
        private unsafe void *m_pLockObject;

        VelverioAttributes m_hAttributes;
        IContainer components = null;
        
        bool m_bInitialized;
        /// <summary>
        /// Size recorded at construction and after each resize; MatchSize divides the current width
        /// by this width.
        /// </summary>
        Size m_InitialSize;

        VelverioShadeButton m_btnNext;
        VelverioShadeButton m_btnPrevious;
        VelverioCheckBox m_btnFoward_1_4;
        VelverioCheckBox m_btnFoward_1_2;
        VelverioCheckBox m_btnFoward_1;
        VelverioCheckBox m_btnFoward_2;
        VelverioCheckBox m_btnFoward_5;
        VelverioCheckBox m_btnFoward_10;
        VelverioCheckBox m_btnFoward_50;
        VelverioCheckBox m_btnFoward_100;
        VelverioCheckBox m_btnPause;

        ImageList m_playbackImageList;
        VelverioCheckBox m_btnPause2;
        VelverioCheckBox m_btnBack_1_4;
        VelverioCheckBox m_btnBack_1_2;
        VelverioCheckBox m_btnBack_1;
        VelverioCheckBox m_btnBack_2;
        VelverioCheckBox m_btnBack_5;
        VelverioCheckBox m_btnBack_10;
        VelverioCheckBox m_btnBack_50;
        VelverioCheckBox m_btnBack_100;
        ToolTip m_btnToolTip;

        /// <summary>
        /// Key of the last confirmed play reply, such as "1;100", or empty after a pause, end of
        /// file or new playback.
        /// </summary>
        string m_strCurrentSpeedValue;

        PlaybackCommands m_pInterface;
        SwitchMain m_pSwitchToMainDelegate;
        /// <summary>
        /// Handle of the playback this control follows; replies and end-of-file calls with any
        /// other handle are ignored.
        /// </summary>
        UInt32 m_nPlaybackHandle;
        /// <summary>
        /// Set to pause in the constructor as the starting selection.
        /// </summary>
        VelverioCheckBox m_pCurrentChecked;
        unsafe CqRecorder* m_pRecorder;
        
    }
}

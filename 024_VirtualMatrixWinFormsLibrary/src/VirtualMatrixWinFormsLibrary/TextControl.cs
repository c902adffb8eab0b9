/*
 * A fixed dialog where the user types text for a selected virtual matrix monitor and then sends or
 * clears it. The constructor builds the designer controls, a CwsVirtualMatrix service and two of
 * the callbacks. TextMonitor must be set before CheckTextOperationValid runs, because that method
 * reads the monitor's device address and data. The text box enables Send only while it holds text,
 * and pressing Return presses Send. Posted handlers stop the wait box and re-enable the form or
 * show a message box; one of them is queued through BeginInvoke by OnReplyStopByOutput.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
    using LorraVel.VirtualMatrix;
    using LorraVel.ManagedUtil;
    using WinFormEx;
    /// <summary>
    /// Summary description for TextControl.
    /// </summary>
    public unsafe partial class TextControl : VelverioWinForm
    {
        // -----------------------------------------------------------------------
        private delegate void CallbackSwitchToDisplayMsgBox(String strText, String strCaption, MessageBoxButtons button, MessageBoxIcon icon);
        /// <summary>
        /// Parameterless delegate used to queue a handler onto the form's thread with BeginInvoke.
        /// </summary>
        private delegate void PostEventHandler();
        // -----------------------------------------------------------------------
        private System.Windows.Forms.GroupBox m_grpText;
        private System.Windows.Forms.TextBox m_text;
        private VelverioShadeButton m_btnSend;
        private VelverioShadeButton m_btnClear;
        private VelverioShadeButton m_btnCancel;
        // -----------------------------------------------------------------------
        private AsyncCallback   m_pTextSentCallback;
        private AsyncCallback   m_pTextClearedCallback;
        private AsyncCallback   m_pAlarmTextClearedCallback;
        /// <summary>
        /// Delegate to OnPostToDisplayMsgBox, created in the constructor, for showing a message box
        /// once the wait box is stopped.
        /// </summary>
        private CallbackSwitchToDisplayMsgBox m_pCallbackSwitchToDisplayMsgBox;
        /// <summary>
        /// Monitor the text is meant for; set through TextMonitor and read by
        /// CheckTextOperationValid, which needs it to be non-null.
        /// </summary>
        private VirtualMatrixMonitor    m_pSelectedMonitor;
        /// <summary>
        /// Service used to query the selected monitor's state; created in the constructor.
        /// </summary>
        private CwsVirtualMatrix        m_pService;
        /// <summary>
        /// Pointer handed in by the constructor's caller; the form only stores it, and Dispose does
        /// not free it.
        /// </summary>
        private unsafe CqRecorder*             m_pRecorder;
        private IntPtr m_ptrParent;
        // -----------------------------------------------------------------------
        private System.ComponentModel.Container components = null;
        // -----------------------------------------------------------------------
        public unsafe TextControl(VelverioAttributes hAttributes, CqRecorder * pRecorder, IntPtr ptrParent)
            : base(hAttributes)
        {
            // If any step throws, Dispose releases what InitializeComponent already created and
            // the exception is rethrown to the caller.
            try
            {
                InitializeComponent();
                m_pRecorder = pRecorder;
                m_ptrParent = ptrParent;
                m_pService = new CwsVirtualMatrix();
                m_pTextSentCallback = new AsyncCallback(OnTextSentToScreen);
                m_pCallbackSwitchToDisplayMsgBox = new CallbackSwitchToDisplayMsgBox(OnPostToDisplayMsgBox);
                SetDialogHeader("Text", "");
            }
            catch
            {
                Dispose();
                throw;
            }
        }
        // -----------------------------------------------------------------------
        public VirtualMatrixMonitor TextMonitor
        {
            get
            {
                return (VirtualMatrixMonitor)m_pSelectedMonitor;
            }

            set
            {
                m_pSelectedMonitor = (VirtualMatrixMonitor)value;
            }
        }
        // -----------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true; the finally makes base.Dispose
            // run even if releasing them throws.
            if(disposing)
            {
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(disposing);
            }
        }
        // -----------------------------------------------------------------------
        private void DisposeComponents()
        {
            // The components field stays null unless something assigns it, so this check keeps
            // Dispose from failing on a form without components.
            if(components != null)
            {
                components.Dispose();
            }
        }
        // -----------------------------------------------------------------------
        protected override void OnLoad(EventArgs e) 
        {
            base.OnLoad(e);
            // The dialog is centred here on load and again in OnShown.
            CenterDialog();
        }
        // -----------------------------------------------------------------------
        protected override void OnShown(EventArgs e) 
        {
            base.OnShown(e);
            // Centred again once shown, then focus moves to the text box so typing can start at
            // once.
            CenterDialog();
            m_text.Focus();
        }
        // -----------------------------------------------------------------------
        protected override void OnGotFocus(EventArgs e) 
        {
            base.OnGotFocus(e);
            // Whenever the form itself gets focus, the focus is passed on to the text box.
            m_text.Focus();
        }
        // -----------------------------------------------------------------------
        // -----------------------------------------------------------------------
        private void OnTextSentToScreen(Object obj)
        {
            // Wraps the incoming object as the AsyncState of a new CqsVMCAsyncResult and passes
            // that to the overload taking this type.
            CqsVMCAsyncResult pAyncResult = null;

            pAyncResult = new CqsVMCAsyncResult();
            pAyncResult.AsyncState = obj;
            OnTextSentToScreen(pAyncResult);
        }
        // -----------------------------------------------------------------------
        private void OnReplyStopByOutput(Object obj)
        {
		    // BeginInvoke queues OnPostStopSwitchByOutput on the thread that owns the form and
		    // returns without waiting for it to run.
		    BeginInvoke(new PostEventHandler(this.OnPostStopSwitchByOutput));
        }
        // -----------------------------------------------------------------------
        private void OnPostToDisplayMsgBox(String strText, String strCaption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Target of m_pCallbackSwitchToDisplayMsgBox: it ends the wait box first, then shows
            // the message over this form.
            StopWaitBox();
            VelverioMsgBox.Show(strText, strCaption, buttons, icon, this);
        }
        // -----------------------------------------------------------------------
        private void OnMonitorTextChanged(object sender, System.EventArgs e)
        {
            // Send is enabled only for non-empty text; text made only of spaces still counts and
            // enables it.
            if ( m_text.Text == "" )
                m_btnSend.Enabled = false;
            else
                m_btnSend.Enabled = true;
        }
        // -----------------------------------------------------------------------
        private void OnMonitorKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Return presses Send through PerformClick, so the same Click handler runs as for a
            // mouse click.
            if (e.KeyCode == Keys.Return)
                m_btnSend.PerformClick();
        }
        // -----------------------------------------------------------------------
        private void OnTextControlLoad(object sender, System.EventArgs e)
        {
            m_text.Focus();
        }
        // -----------------------------------------------------------------------
        private void OnPostTextOperationCompleted()
        {
            // Ends a text operation: the wait box is stopped and Enabled is set back to true so
            // the dialog accepts input again.
            StopWaitBox();
            Enabled = true;
            m_text.Focus();
        }
        // -----------------------------------------------------------------------
        private void OnPostStopSwitchByOutput()
        {
            StopWaitBox();
        }
        // -----------------------------------------------------------------------
        private bool CheckTextOperationValid(bool bIsFromControl)
        {
            // Returns true if the monitor is used locally, has no selected stream, or shows a
            // stream other than a macro or an RX connection. For those two stream types it returns
            // false unless bAllowStreamOverMacro is set; then, when the call is not from the
            // control, the user's Yes or No decides.
            bool bSuccess;
            VirtualMatrixMonitor.MonitorStream pCurrentStream = null;
            DialogResult eMsgResult;

            CwsMonitorState pMonitorState = null;

            bSuccess = false;
            pCurrentStream = null;
            // Looks up the monitor's state by its device address; pMonitorState is filled through
            // the ref argument and read straight after.
            m_pService.GetMonitorState(m_pSelectedMonitor.Data.devAddr, ref pMonitorState);

            // get the current stream of the monitor
            if (pMonitorState.bIsUsedLocaly)
                bSuccess = true;
            else
            {
                pCurrentStream = m_pSelectedMonitor.GetCurrentSelectedStream();
                if (pCurrentStream == null)
                    bSuccess = true;
                else
                {
                    // Only live video started by a macro and an RX connection stream need the
                    // override checks below.
                    if (pCurrentStream.eStreamType == MQS_StreamType.LIVEVIDEO_BY_MACRO ||
                        pCurrentStream.eStreamType == MQS_StreamType.MQS_ST_CONNECTION_RX)
                    {
                        if (m_pSelectedMonitor.Data.bAllowStreamOverMacro == false)
                        {
                            // Warns that the macro stream may not be overridden, and the operation
                            // is refused.
                            VelverioMsgBox.Show( 
                                StringTable.LoadString("IDS_NO_OVERRIDE_MACRO"),
                                StringTable.LoadString("IDS_VELLATRO_CAPTION"),
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning,
                                1000 * 10,
                                this);
                            return false;
                        }
                        else
                        {
                            // When bIsFromControl is true the question is skipped and the override
                            // goes ahead without asking.
                            if (bIsFromControl == false)
                            {
                                // inform the user that it will switch over the macro
			                    eMsgResult = VelverioMsgBox.Show( 
				                    StringTable.LoadFormattedString("IDS_CONFIRM_SWITCH_OVER_MACRO", m_pSelectedMonitor.Data.monitorName, m_pSelectedMonitor.Data.rxName), 
				                    StringTable.LoadString("IDS_VELLATRO_CAPTION"),
				                    MessageBoxButtons.YesNo, 
				                    MessageBoxIcon.Question,
                                    this);

			                    // Only a Yes answer allows the operation; No returns false.
			                    return (eMsgResult == DialogResult.Yes) ? true : false;
                            }
                            bSuccess = true;
                        }
                    }
                    else
                        bSuccess = true;
                }
            }

            return bSuccess;
        }
        // -----------------------------------------------------------------------
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextControl));
            this.m_text = new System.Windows.Forms.TextBox();
            this.m_grpText = new System.Windows.Forms.GroupBox();
            this.m_btnSend = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnClear = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
            this.m_grpText.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_text
            // 
            resources.ApplyResources(this.m_text, "m_text");
            this.m_text.Name = "m_text";
            this.m_text.TextChanged += new System.EventHandler(this.OnMonitorTextChanged);
            this.m_text.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnMonitorKeyDown);
            // 
            // m_grpText
            // 
            this.m_grpText.Controls.Add(this.m_text);
            resources.ApplyResources(this.m_grpText, "m_grpText");
            this.m_grpText.Name = "m_grpText";
            this.m_grpText.TabStop = false;
            // 
            // m_btnSend
            // 
            resources.ApplyResources(this.m_btnSend, "m_btnSend");
            this.m_btnSend.Name = "m_btnSend";
            this.m_btnSend.UseVisualStyleBackColor = true;
            this.m_btnSend.Click += new System.EventHandler(this.OnButtonSendText);
            // 
            // m_btnClear
            // 
            resources.ApplyResources(this.m_btnClear, "m_btnClear");
            this.m_btnClear.Name = "m_btnClear";
            this.m_btnClear.UseVisualStyleBackColor = true;
            this.m_btnClear.Click += new System.EventHandler(this.OnButtonClearText);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // TextControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnClear);
            this.Controls.Add(this.m_btnSend);
            this.Controls.Add(this.m_grpText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "TextControl";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnTextControlLoad);
            this.m_grpText.ResumeLayout(false);
            this.m_grpText.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

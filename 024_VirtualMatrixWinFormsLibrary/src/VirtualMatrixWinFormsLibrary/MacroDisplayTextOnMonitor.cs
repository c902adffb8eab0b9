/*
 * A WinForms user control that edits a macro command which shows text, or alarm text, on a
 * monitor. It holds a duration picker with an unlimited option, a site tree for choosing monitors,
 * and a mode combo plus a numeric rectangle index that GetSelectedMonitorRect packs into one
 * e_QS_MonitorRect value. The host should call SetSiteVersion before ClearCommandData, because
 * FillModesCombo reads the site version to decide which modes to list. SetCommandType then picks
 * text or alarm layout. The host attaches Apply, Cancel and terminate handlers, and Terminate
 * starts the site tree's shutdown, whose completion OnTreeMonitorsTerminated forwards to the
 * terminate callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using ApiWinFormsBase;
using WinFormEx;
using LorraVel;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class MacroDisplayTextOnMonitor : VelverioUserControl
    {
        /// <summary>
        /// Set only through SetRecorder; Dispose does not release this pointer.
        /// </summary>
        unsafe protected CqRecorder*            m_pRecorder;// 현재 에디팅중인 Recorder
        /// <summary>
        /// Holds -1 when no command type is chosen; SetCommandType sets it and ClearCommandData
        /// resets it.
        /// </summary>
        protected e_QS_MacroCmdType       m_eCmdType;
        protected bool                    m_bWaitTreeInitialization;
        /// <summary>
        /// Dispose frees this through QSR_FreeDevAddr whenever it is non-null.
        /// </summary>
        unsafe protected s_QS_DeviceAddress*    m_pTmpMonitorAddr;

        public delegate void CallbackTerminate();
        /// <summary>
        /// Multicast delegate; it stays null until SetDelegateForTerminate adds a handler.
        /// </summary>
        private CallbackTerminate callbackTerminate = null;

        /// <summary>
        /// Starts at 0, so until SetSiteVersion is called FillModesCombo offers only SINGLE and
        /// 1xFULL.
        /// </summary>
        private uint              m_nSiteVersion;

        #region Constructor & Destructor

        unsafe public MacroDisplayTextOnMonitor( VelverioAttributes hAttributes ) : base( hAttributes )
        {
            // Stays false if InitializeComponent throws, so the finally block disposes the partly
            // built control before the exception leaves the constructor.
            bool bOK = false;

            try
            {
                InitializeComponent();

                m_eCmdType = (e_QS_MacroCmdType)(-1);
                m_bWaitTreeInitialization = false;
                m_pTmpMonitorAddr = null;
                bOK = true;
            }
            finally
            {
                if( !bOK )
                    base.Dispose( true );
            }
        }

        #endregion

        #region Public member functions

        public void SetSiteVersion( UInt32 nVersion )
        {
            m_nSiteVersion = nVersion;
        }

        unsafe public void SetRecorder( CqRecorder* pRecorder )
        {
            // 현재 에디팅중인 Recorder를 셋트한다.
            m_pRecorder = pRecorder;
        }

        unsafe public void ClearCommandData()
        {
            // Uses the picker's MinDate, the same value OnCheckedUnlimited writes.
            m_dtcTime.Value = new DateTime(2000, 1, 1, 0, 0, 0);

            m_chkUnlimited.Checked = false;
            m_chkRelatedMonitors.Checked = false;
            m_bHasMonitor = false;
			m_eCmdType = (e_QS_MacroCmdType)(-1);
            m_txtControl.Text = "";
            if( m_siteTreeMonitors.IsHandleCreated )
                m_siteTreeMonitors.ResetSelection();
            // A null address skips the device-type test, so only the site version decides the mode
            // list; SINGLE is then forced as the selection.
            FillModesCombo(null);
            m_comboMode.SelectedIndex = 0;

            m_Rect.Maximum = 0;
            m_Rect.Minimum = 0;
            m_Rect.Value = 0;
        }

        public void SetCommandType( e_QS_MacroCmdType eCmdType, bool bLastCommand )
        {
            m_eCmdType = eCmdType;

            // Any other type, including -1, gets the alarm layout with the text box hidden.
            if( m_eCmdType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR )
            {
                m_txtControl.Visible = true;

                m_grpDialog.Text = StringTable.LoadString("IDS_DISPLAY_TEXT_ONMONITOR");
            }
            else
            {
                m_txtControl.Visible = false;

                m_grpDialog.Text = StringTable.LoadString("IDS_DISPLAY_ALARMTEXT_ONMONITOR");
            }

            // Unlimited duration is allowed only on the last command; unchecking it here fires
            // OnCheckedUnlimited, which re-enables the time picker.
            if( bLastCommand )
            {
                m_chkUnlimited.Enabled = true;
            }
            else
            {
                m_chkUnlimited.Checked = false;
                m_chkUnlimited.Enabled = false;
            }
        }

        public void SetDelegateForCancel( EventHandler callback )
        {
            // Each call adds another handler, so registering twice runs the callback twice per
            // click.
            m_btnCancel.Click += callback;
        }

        public void SetDelegateForApply( EventHandler callback )
        {
            m_btnApply.Click += callback;
        }

        public void SetDelegateForTerminate( CallbackTerminate callback )
        {
            callbackTerminate += callback;
        }

        /// <summary>
        /// 시스템 콘피규레이션 창이 닫힐 때 호출
        /// </summary>
        [return : MarshalAs( UnmanagedType.U1 )]
        public bool Terminate( )
		{
            // Always true, so the comparison below just passes through TerminateStarted's result.
            bool	bSelectionCleanOk = true;
            bool    bTerminateOk;
            
            // True when the site tree was loaded, so its OnSiteTreeTerminated follows.
            if( m_siteTreeMonitors.TerminateStarted() == bSelectionCleanOk )
                bTerminateOk = true;
            else
                bTerminateOk = false;
            
            return bTerminateOk;
        }

		#endregion

        #region Dispose pattern

        /// <summary>
        /// Disposes child components and frees the temporary monitor address; the finally block
        /// still runs base disposal if either step throws.
        /// </summary>
        unsafe protected override void Dispose( bool bDisposing )
        {
            try
            {
                if( components != null )
                {
                    components.Dispose();
                }

                if( m_pTmpMonitorAddr != null ) Module1.QSR_FreeDevAddr(m_pTmpMonitorAddr);
            }
            finally
            {
                base.Dispose( bDisposing );
            }
        }

        #endregion

        #region Private member functions

        /// <summary>
        /// Packs the rectangle index into the low 16 bits and, for multi-split modes only, the mode
        /// value into the bits above. If the mode value were 4 and the index 3, the result is 3 |
        /// (4 &lt;&lt; 16) = 0x40003; SINGLE and 1xFULL return just 3.
        /// </summary>
        private e_QS_MonitorRect GetSelectedMonitorRect()
        {
            Int32 nRet = 0;
            MacroMonitorMode item = null;

            nRet = 0;

            Int32 nRectIndex = 0;
            Int32 nModeIndex = 0;
            nRectIndex = (Int32)m_Rect.Value;
            item = (MacroMonitorMode)m_comboMode.SelectedItem;
            nModeIndex = (Int32)item.eMode;

            if( item.eMode == MQS_MonitorMode.SINGLE ||
                item.eMode == MQS_MonitorMode.MQS_MONITOR_MODE_1xFULL)
                nRet = nRectIndex;
            else
            {
                nRet = nRectIndex;
                nRet |= (nModeIndex << 16);
            }

            return (e_QS_MonitorRect)nRet;
        }

        /// <summary>
        /// Inverse of GetSelectedMonitorRect: Module1 splits the value into mode and rectangle
        /// index. The index must fall inside m_Rect's Minimum..Maximum range.
        /// </summary>
        private void SetSelectedMonitorRect( e_QS_MonitorRect eRect )
        {
            MQS_MonitorMode eMode;
            e_QS_MonitorRect eRectPN;
            eMode = Module1.QSR_GetModeIndex(eRect);
            eRectPN = Module1.QSR_GetRectPN(eRect);

            SetSelectedMode(eMode);
            m_Rect.Value = (Int32)eRectPN;
        }

        unsafe void FillModesCombo(s_QS_DeviceAddress* pDevAddr)
        {
            // 문자열도 xGms의 StringMap 테이블에  있는 그대로 넣어준다.
            // 또 순서도 Mode테이블에 있는 순서대로 넣어준다.
            MacroMonitorMode item = null;
            // Stays 0 when the combo is empty; a combo with no selection gives -1.
            Int32 nPrvSel = 0;

            if( m_comboMode.Items.Count != 0 )
            {
                nPrvSel = m_comboMode.SelectedIndex;
                m_comboMode.Items.Clear();
            }

            item = new MacroMonitorMode();
            item.eMode = MQS_MonitorMode.SINGLE;
            m_comboMode.Items.Add(item);

            item = new MacroMonitorMode();
            item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_1xFULL;
            m_comboMode.Items.Add(item);

            // Only when nothing was selected before; the new list starts at its first entry.
            if (nPrvSel == -1) m_comboMode.SelectedIndex = 0;// program을 시작할때는 그냥 default

            // Sites below 0x06000000, or a device of type 5, get only SINGLE and 1xFULL, so a
            // previous index beyond those two falls back to 0. For example, a previous index of 5
            // with two items selects 0.
            if (m_nSiteVersion < 0x06000000u
                || (pDevAddr != null && pDevAddr->byType == 5))
            {
                // 이 사이트에서는 1x1, 1xFULL만 지원이 되네다.
                // TID이면 DECODER 등이 없을 뿐 일반적인 monitor로 쓸수 있으니 상관이 없다.

                if (nPrvSel >= m_comboMode.Items.Count) // site config가 바뀌어서 monitor가 지원하지 않는 mode가 되었을 경우.
                    m_comboMode.SelectedIndex = 0;
                else
                    m_comboMode.SelectedIndex = nPrvSel;//site config창 들어가서 button 눌렀을때는 이전 선택 유지용.
            }
            else
            {

                // Above 0x08000000 the list has nine entries with 1x2 and 2x1 included, otherwise
                // seven. The same index can therefore name a different mode after the version
                // changes.
                if (m_nSiteVersion > 0x08000000u)
                {
                    item = new MacroMonitorMode();
                    item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_1x2;
                    m_comboMode.Items.Add(item);
                }
                item = new MacroMonitorMode();
                item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_2x2;
                m_comboMode.Items.Add(item);

                if (m_nSiteVersion > 0x08000000u)
                {
                    item = new MacroMonitorMode();
                    item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_2x1;
                    m_comboMode.Items.Add(item);
                }

                item = new MacroMonitorMode();
                item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_4x4;
                m_comboMode.Items.Add(item);

                item = new MacroMonitorMode();
                item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_5x5;
                m_comboMode.Items.Add(item);

                item = new MacroMonitorMode();
                item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_6x6;
                m_comboMode.Items.Add(item);

                item = new MacroMonitorMode();
                item.eMode = MQS_MonitorMode.MQS_MONITOR_MODE_8x8;
                m_comboMode.Items.Add(item);

                // Restores the previous index by position, not by mode.
                m_comboMode.SelectedIndex = nPrvSel;//site config창 들어가서 button 눌렀을때는 이전 선택 유지용.
            }
        }

        /// <summary>
        /// Linear search by mode; if no entry matches, the current selection is left unchanged.
        /// </summary>
        private void SetSelectedMode(MQS_MonitorMode eMode)
        {
            MacroMonitorMode item = null;

            for( int i = 0; i < m_comboMode.Items.Count; i++ )
            {
                item = (MacroMonitorMode)m_comboMode.Items[i];

                if( item.eMode == eMode )
                {
                    m_comboMode.SelectedIndex = i;
                    return;
                }
            }
        }

        #endregion

        #region Initialize component

        private System.Windows.Forms.GroupBox m_grpDialog;
        private System.Windows.Forms.DateTimePicker m_dtcTime;
        private WinFormEx.VelverioShadeButton m_btnApply;
        private WinFormEx.VelverioShadeButton m_btnCancel;
        private ApiWinFormsBase.CqwSiteTree m_siteTreeMonitors;
        private System.Windows.Forms.PictureBox m_picMonitorRect;
        private System.Windows.Forms.GroupBox m_grpSelectRect;
        private System.Windows.Forms.TextBox m_txtControl;
        private WinFormEx.VelverioRadioButton m_rdBottom;
        private WinFormEx.VelverioRadioButton m_rdMiddle;
        private WinFormEx.VelverioRadioButton m_rdTop;
        private System.Windows.Forms.GroupBox m_grpDuration;
        private WinFormEx.VelverioCheckBox m_chkRelatedMonitors;
        private System.Windows.Forms.ComboBox m_comboMode;
        private System.Windows.Forms.Label m_lblRect;
        private System.Windows.Forms.NumericUpDown m_Rect;
        private WinFormEx.VelverioCheckBox m_chkUnlimited;

        private System.ComponentModel.Container components; // 디지아너 지원에 필요한 변수

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오. 
        /// </summary> 
        private  void InitializeComponent() 
        { 
           System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroDisplayTextOnMonitor));

            this.m_grpDialog = new System.Windows.Forms.GroupBox();
            this.m_grpDuration = new System.Windows.Forms.GroupBox();
            this.m_chkUnlimited = new WinFormEx.VelverioCheckBox();
            this.m_dtcTime = new System.Windows.Forms.DateTimePicker();
            this.m_chkRelatedMonitors = new WinFormEx.VelverioCheckBox();
            this.m_rdBottom = new WinFormEx.VelverioRadioButton();
            this.m_rdMiddle = new WinFormEx.VelverioRadioButton();
            this.m_rdTop = new WinFormEx.VelverioRadioButton();
            this.m_txtControl = new System.Windows.Forms.TextBox();
            this.m_grpSelectRect = new System.Windows.Forms.GroupBox();
            this.m_picMonitorRect = new System.Windows.Forms.PictureBox();
            this.m_siteTreeMonitors = new ApiWinFormsBase.CqwSiteTree();
            this.m_btnCancel = new WinFormEx.VelverioShadeButton();
            this.m_btnApply = new WinFormEx.VelverioShadeButton();
            this.m_comboMode = new System.Windows.Forms.ComboBox();
            this.m_lblRect = new System.Windows.Forms.Label();
            this.m_Rect = new System.Windows.Forms.NumericUpDown();
            this.m_grpDialog.SuspendLayout();
            this.m_grpDuration.SuspendLayout();
            this.m_grpSelectRect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picMonitorRect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Rect)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grpDialog
            // 
            resources.ApplyResources(this.m_grpDialog, "m_grpDialog");
            this.m_grpDialog.Controls.Add(this.m_grpDuration);
            this.m_grpDialog.Controls.Add(this.m_chkRelatedMonitors);
            this.m_grpDialog.Controls.Add(this.m_rdBottom);
            this.m_grpDialog.Controls.Add(this.m_rdMiddle);
            this.m_grpDialog.Controls.Add(this.m_rdTop);
            this.m_grpDialog.Controls.Add(this.m_txtControl);
            this.m_grpDialog.Controls.Add(this.m_grpSelectRect);
            this.m_grpDialog.Controls.Add(this.m_picMonitorRect);
            this.m_grpDialog.Controls.Add(this.m_siteTreeMonitors);
            this.m_grpDialog.Controls.Add(this.m_btnCancel);
            this.m_grpDialog.Controls.Add(this.m_btnApply);
            this.m_grpDialog.Cursor = System.Windows.Forms.Cursors.Default;
            this.m_grpDialog.Name = "m_grpDialog";
            this.m_grpDialog.TabStop = false;
            this.m_grpDialog.VisibleChanged += new System.EventHandler(this.OnVisibleChangedEvent);
            // 
            // m_grpDuration
            // 
            this.m_grpDuration.Controls.Add(this.m_chkUnlimited);
            this.m_grpDuration.Controls.Add(this.m_dtcTime);
            resources.ApplyResources(this.m_grpDuration, "m_grpDuration");
            this.m_grpDuration.Name = "m_grpDuration";
            this.m_grpDuration.TabStop = false;
            // 
            // m_chkUnlimited
            // 
            resources.ApplyResources(this.m_chkUnlimited, "m_chkUnlimited");
            this.m_chkUnlimited.Name = "m_chkUnlimited";
            this.m_chkUnlimited.UseVisualStyleBackColor = true;
            this.m_chkUnlimited.CheckedChanged += new System.EventHandler(this.OnCheckedUnlimited);
            // 
            // m_dtcTime
            // 
            resources.ApplyResources(this.m_dtcTime, "m_dtcTime");
            this.m_dtcTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_dtcTime.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.m_dtcTime.Name = "m_dtcTime";
            this.m_dtcTime.ShowUpDown = true;
            // 
            // m_chkRelatedMonitors
            // 
            resources.ApplyResources(this.m_chkRelatedMonitors, "m_chkRelatedMonitors");
            this.m_chkRelatedMonitors.Name = "m_chkRelatedMonitors";
            this.m_chkRelatedMonitors.UseVisualStyleBackColor = false;
            this.m_chkRelatedMonitors.CheckedChanged += new System.EventHandler(this.OnCheckedRelatedMonitor);
            // 
            // m_rdBottom
            // 
            resources.ApplyResources(this.m_rdBottom, "m_rdBottom");
            this.m_rdBottom.Name = "m_rdBottom";
            this.m_rdBottom.UseVisualStyleBackColor = true;
            // 
            // m_rdMiddle
            // 
            resources.ApplyResources(this.m_rdMiddle, "m_rdMiddle");
            this.m_rdMiddle.Checked = true;
            this.m_rdMiddle.Name = "m_rdMiddle";
            this.m_rdMiddle.TabStop = true;
            this.m_rdMiddle.UseVisualStyleBackColor = true;
            // 
            // m_rdTop
            // 
            resources.ApplyResources(this.m_rdTop, "m_rdTop");
            this.m_rdTop.Name = "m_rdTop";
            this.m_rdTop.UseVisualStyleBackColor = true;
            // 
            // m_txtControl
            // 
            this.m_txtControl.AcceptsReturn = true;
            resources.ApplyResources(this.m_txtControl, "m_txtControl");
            this.m_txtControl.Name = "m_txtControl";
            // 
            // m_grpSelectRect
            // 
            this.m_grpSelectRect.Controls.Add(this.m_Rect);
            this.m_grpSelectRect.Controls.Add(this.m_lblRect);
            this.m_grpSelectRect.Controls.Add(this.m_comboMode);
            resources.ApplyResources(this.m_grpSelectRect, "m_grpSelectRect");
            this.m_grpSelectRect.Name = "m_grpSelectRect";
            this.m_grpSelectRect.TabStop = false;
            // 
            // m_picMonitorRect
            // 
            this.m_picMonitorRect.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.m_picMonitorRect, "m_picMonitorRect");
            this.m_picMonitorRect.Name = "m_picMonitorRect";
            this.m_picMonitorRect.TabStop = false;
            // 
            // m_siteTreeMonitors
            // 
            this.m_siteTreeMonitors.AllowDrop = true;
            resources.ApplyResources(this.m_siteTreeMonitors, "m_siteTreeMonitors");
            this.m_siteTreeMonitors.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_siteTreeMonitors.CameraCursor = null;
            this.m_siteTreeMonitors.Name = "m_siteTreeMonitors";
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = false;
            // 
            // m_btnApply
            // 
            resources.ApplyResources(this.m_btnApply, "m_btnApply");
            this.m_btnApply.Name = "m_btnApply";
            this.m_btnApply.UseVisualStyleBackColor = false;
            // 
            // m_comboMode
            // 
            this.m_comboMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_comboMode.FormattingEnabled = true;
            resources.ApplyResources(this.m_comboMode, "m_comboMode");
            this.m_comboMode.Name = "m_comboMode";
            // 
            // m_lblRect
            // 
            resources.ApplyResources(this.m_lblRect, "m_lblRect");
            this.m_lblRect.Name = "m_lblRect";
            // 
            // m_Rect
            // 
            resources.ApplyResources(this.m_Rect, "m_Rect");
            this.m_Rect.Name = "m_Rect";
            // 
            // MacroDisplayTextOnMonitor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_grpDialog);
            this.Name = "MacroDisplayTextOnMonitor";
            this.Load += new System.EventHandler(this.OnControlLoad);
            this.m_grpDialog.ResumeLayout(false);
            this.m_grpDialog.PerformLayout();
            this.m_grpDuration.ResumeLayout(false);
            this.m_grpDuration.PerformLayout();
            this.m_grpSelectRect.ResumeLayout(false);
            this.m_grpSelectRect.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_picMonitorRect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_Rect)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Ignores eResult and simply notifies every registered terminate callback.
        /// </summary>
        void OnTreeMonitorsTerminated( CqwSiteTree pSiteTree, MQS_RESULT eResult )
        {
            if( callbackTerminate != null ) callbackTerminate();
        }

        /// <summary>
        /// Choosing related monitors clears any manual pick and disables the tree and the rectangle
        /// group, so no monitor or rectangle can be chosen by hand.
        /// </summary>
        private void OnCheckedRelatedMonitor( object sender, EventArgs e )
        {
            if( m_chkRelatedMonitors.Checked )
                m_siteTreeMonitors.ResetSelection();
                
            m_siteTreeMonitors.Enabled = !m_chkRelatedMonitors.Checked;
            m_grpSelectRect.Enabled = !m_chkRelatedMonitors.Checked;
        }

        /// <summary>
        /// Unlimited resets the duration to the picker's minimum and locks the picker.
        /// </summary>
        private void OnCheckedUnlimited( object sender, EventArgs e )
        {
            if( m_chkUnlimited.Checked )
            {
                m_dtcTime.Value = new DateTime(2000, 1, 1, 0, 0, 0);
            }
            m_dtcTime.Enabled = !m_chkUnlimited.Checked;
        }

        /// <summary>
        /// Wired to the group box's VisibleChanged but reads this control's Visible, so focus moves
        /// to the text box only while the whole control is shown.
        /// </summary>
        private void OnVisibleChangedEvent( object sender, EventArgs e )
        {
            if( Visible )
                m_txtControl.Focus();
        }

        #endregion

    }
}

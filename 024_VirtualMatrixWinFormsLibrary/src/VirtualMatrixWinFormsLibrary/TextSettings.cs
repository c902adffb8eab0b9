/*
 * A borderless settings form that sets how long each kind of text stays on display.
 * InitializeComponent builds four groups: device details, alarm, device status and playback. Each
 * group has a pair of show and hide radio buttons. The first three also hold a time picker and an
 * unlimited checkbox, and a free text group holds only a picker and a checkbox. IsValidData
 * rejects a limited duration of zero. The remote callbacks finish asynchronous get, set and cancel
 * calls on a worker thread and pass the results back to the UI thread through BeginInvoke.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Web;
using System.Xml.Xsl;
using System.Xml.XPath;
using LorraVel.VirtualMatrix;
using MQS_RESULT = LorraVel.ManagedUtil.MQS_RESULT;
using ApiWinFormsBase;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
    /// Dialog for the text display settings.
	/// </summary>
    public partial class TextSettings : CqwSettings
    {
        #region Auto-generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // ReleaseResources runs inside try so that base.Dispose still runs if unregistering
            // the channel throws.
            if (disposing)
            {
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
            else
            {
                // On the finalizer path no managed members are touched; only the base class is
                // disposed.
                base.Dispose(disposing);
            }
        }

        /// <summary>
		/// Releases the remoting channel and the components.
		/// </summary>
        private void ReleaseResources()
        {
            // The TCP channel is unregistered only when IsLocal returns false.
            if (!IsLocal())
            {
                if (m_pTcpChannel != null) System.Runtime.Remoting.Channels.ChannelServices.UnregisterChannel(m_pTcpChannel);
            }
            if (components != null) 
                components.Dispose();
        }

        /// <summary>
        /// Layout is suspended until every control is added and resources are applied. The initial
        /// state has every display radio selected and every unlimited checkbox checked, so a
        /// picker's value matters only after its box is cleared.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextSettings));
            this.m_grpDeviceDetails = new System.Windows.Forms.GroupBox();
            this.m_grpDeviceDetailsTime = new System.Windows.Forms.GroupBox();
            this.m_pickerDeviceDetails = new System.Windows.Forms.DateTimePicker();
            this.m_chkDeviceDetailsUnlimited = new System.Windows.Forms.CheckBox();
            this.m_rbNotDisplayDeviceDetails = new System.Windows.Forms.RadioButton();
            this.m_rbDisplayDeviceDetails = new System.Windows.Forms.RadioButton();
            this.m_grpAlarm = new System.Windows.Forms.GroupBox();
            this.m_grpAlarmTime = new System.Windows.Forms.GroupBox();
            this.m_pickerAlarm = new System.Windows.Forms.DateTimePicker();
            this.m_chkAlarmUnlimited = new System.Windows.Forms.CheckBox();
            this.m_rbNotDisplayAlarm = new System.Windows.Forms.RadioButton();
            this.m_rbDisplayAlarm = new System.Windows.Forms.RadioButton();
            this.m_grpDeviceStatus = new System.Windows.Forms.GroupBox();
            this.m_grpDeviceStatusTime = new System.Windows.Forms.GroupBox();
            this.m_pickerDeviceStatus = new System.Windows.Forms.DateTimePicker();
            this.m_chkDeviceStatusUnlimited = new System.Windows.Forms.CheckBox();
            this.m_rbNotDisplayDeviceStatus = new System.Windows.Forms.RadioButton();
            this.m_rbDisplayDeviceStatus = new System.Windows.Forms.RadioButton();
            this.m_grpPlayback = new System.Windows.Forms.GroupBox();
            this.m_rbDisplayPlayback = new System.Windows.Forms.RadioButton();
            this.m_rbNotDisplayPlayback = new System.Windows.Forms.RadioButton();
            this.m_grpFreeText = new System.Windows.Forms.GroupBox();
            this.m_pickerFreeText = new System.Windows.Forms.DateTimePicker();
            this.m_chkFreeTextUnlimited = new System.Windows.Forms.CheckBox();
            this.m_btnOk = new WinFormEx.VelverioShadeButton(m_hAttributes);
            this.m_btnCancel = new WinFormEx.VelverioShadeButton(m_hAttributes);
            this.m_grpDeviceDetails.SuspendLayout();
            this.m_grpDeviceDetailsTime.SuspendLayout();
            this.m_grpAlarm.SuspendLayout();
            this.m_grpAlarmTime.SuspendLayout();
            this.m_grpDeviceStatus.SuspendLayout();
            this.m_grpDeviceStatusTime.SuspendLayout();
            this.m_grpPlayback.SuspendLayout();
            this.m_grpFreeText.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpDeviceDetails
            // 
            this.m_grpDeviceDetails.Controls.Add(this.m_grpDeviceDetailsTime);
            this.m_grpDeviceDetails.Controls.Add(this.m_rbNotDisplayDeviceDetails);
            this.m_grpDeviceDetails.Controls.Add(this.m_rbDisplayDeviceDetails);
            resources.ApplyResources(this.m_grpDeviceDetails, "m_grpDeviceDetails");
            this.m_grpDeviceDetails.Name = "m_grpDeviceDetails";
            this.m_grpDeviceDetails.TabStop = false;
            // 
            // m_grpDeviceDetailsTime
            // 
            this.m_grpDeviceDetailsTime.Controls.Add(this.m_pickerDeviceDetails);
            this.m_grpDeviceDetailsTime.Controls.Add(this.m_chkDeviceDetailsUnlimited);
            resources.ApplyResources(this.m_grpDeviceDetailsTime, "m_grpDeviceDetailsTime");
            this.m_grpDeviceDetailsTime.Name = "m_grpDeviceDetailsTime";
            this.m_grpDeviceDetailsTime.TabStop = false;
            // 
            // m_pickerDeviceDetails
            // 
            resources.ApplyResources(this.m_pickerDeviceDetails, "m_pickerDeviceDetails");
            this.m_pickerDeviceDetails.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_pickerDeviceDetails.Name = "m_pickerDeviceDetails";
            this.m_pickerDeviceDetails.ShowUpDown = true;
            this.m_pickerDeviceDetails.Value = new System.DateTime(2006, 6, 27, 0, 0, 0, 0);
            this.m_pickerDeviceDetails.ValueChanged += new System.EventHandler(this.OnDeviceDetailsDisplayTimeChanged);
            // 
            // m_chkDeviceDetailsUnlimited
            // 
            resources.ApplyResources(this.m_chkDeviceDetailsUnlimited, "m_chkDeviceDetailsUnlimited");
            this.m_chkDeviceDetailsUnlimited.Checked = true;
            this.m_chkDeviceDetailsUnlimited.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkDeviceDetailsUnlimited.Name = "m_chkDeviceDetailsUnlimited";
            this.m_chkDeviceDetailsUnlimited.UseVisualStyleBackColor = true;
            this.m_chkDeviceDetailsUnlimited.CheckedChanged += new System.EventHandler(this.OnCheckDeviceDetailsUnlimited);
            // 
            // m_rbNotDisplayDeviceDetails
            // 
            resources.ApplyResources(this.m_rbNotDisplayDeviceDetails, "m_rbNotDisplayDeviceDetails");
            this.m_rbNotDisplayDeviceDetails.Name = "m_rbNotDisplayDeviceDetails";
            this.m_rbNotDisplayDeviceDetails.UseVisualStyleBackColor = true;
            this.m_rbNotDisplayDeviceDetails.CheckedChanged += new System.EventHandler(this.OnDontDisplayDeviceDetails);
            // 
            // m_rbDisplayDeviceDetails
            // 
            resources.ApplyResources(this.m_rbDisplayDeviceDetails, "m_rbDisplayDeviceDetails");
            this.m_rbDisplayDeviceDetails.Checked = true;
            this.m_rbDisplayDeviceDetails.Name = "m_rbDisplayDeviceDetails";
            this.m_rbDisplayDeviceDetails.TabStop = true;
            this.m_rbDisplayDeviceDetails.UseVisualStyleBackColor = true;
            this.m_rbDisplayDeviceDetails.CheckedChanged += new System.EventHandler(this.OnDisplayDeviceDetails);
            // 
            // m_grpAlarm
            // 
            this.m_grpAlarm.Controls.Add(this.m_grpAlarmTime);
            this.m_grpAlarm.Controls.Add(this.m_rbNotDisplayAlarm);
            this.m_grpAlarm.Controls.Add(this.m_rbDisplayAlarm);
            resources.ApplyResources(this.m_grpAlarm, "m_grpAlarm");
            this.m_grpAlarm.Name = "m_grpAlarm";
            this.m_grpAlarm.TabStop = false;
            // 
            // m_grpAlarmTime
            // 
            this.m_grpAlarmTime.Controls.Add(this.m_pickerAlarm);
            this.m_grpAlarmTime.Controls.Add(this.m_chkAlarmUnlimited);
            resources.ApplyResources(this.m_grpAlarmTime, "m_grpAlarmTime");
            this.m_grpAlarmTime.Name = "m_grpAlarmTime";
            this.m_grpAlarmTime.TabStop = false;
            // 
            // m_pickerAlarm
            // 
            resources.ApplyResources(this.m_pickerAlarm, "m_pickerAlarm");
            this.m_pickerAlarm.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_pickerAlarm.Name = "m_pickerAlarm";
            this.m_pickerAlarm.ShowUpDown = true;
            this.m_pickerAlarm.Value = new System.DateTime(2006, 6, 27, 0, 0, 0, 0);
            this.m_pickerAlarm.ValueChanged += new System.EventHandler(this.OnAlarmDisplayTimeChanged);
            // 
            // m_chkAlarmUnlimited
            // 
            resources.ApplyResources(this.m_chkAlarmUnlimited, "m_chkAlarmUnlimited");
            this.m_chkAlarmUnlimited.Checked = true;
            this.m_chkAlarmUnlimited.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkAlarmUnlimited.Name = "m_chkAlarmUnlimited";
            this.m_chkAlarmUnlimited.UseVisualStyleBackColor = true;
            this.m_chkAlarmUnlimited.CheckedChanged += new System.EventHandler(this.OnCheckAlarmUnlimited);
            // 
            // m_rbNotDisplayAlarm
            // 
            resources.ApplyResources(this.m_rbNotDisplayAlarm, "m_rbNotDisplayAlarm");
            this.m_rbNotDisplayAlarm.Name = "m_rbNotDisplayAlarm";
            this.m_rbNotDisplayAlarm.UseVisualStyleBackColor = true;
            this.m_rbNotDisplayAlarm.CheckedChanged += new System.EventHandler(this.OnDontDisplayAlarm);
            // 
            // m_rbDisplayAlarm
            // 
            resources.ApplyResources(this.m_rbDisplayAlarm, "m_rbDisplayAlarm");
            this.m_rbDisplayAlarm.Checked = true;
            this.m_rbDisplayAlarm.Name = "m_rbDisplayAlarm";
            this.m_rbDisplayAlarm.TabStop = true;
            this.m_rbDisplayAlarm.UseVisualStyleBackColor = true;
            this.m_rbDisplayAlarm.CheckedChanged += new System.EventHandler(this.OnDisplayAlarm);
            // 
            // m_grpDeviceStatus
            // 
            this.m_grpDeviceStatus.Controls.Add(this.m_grpDeviceStatusTime);
            this.m_grpDeviceStatus.Controls.Add(this.m_rbNotDisplayDeviceStatus);
            this.m_grpDeviceStatus.Controls.Add(this.m_rbDisplayDeviceStatus);
            resources.ApplyResources(this.m_grpDeviceStatus, "m_grpDeviceStatus");
            this.m_grpDeviceStatus.Name = "m_grpDeviceStatus";
            this.m_grpDeviceStatus.TabStop = false;
            // 
            // m_grpDeviceStatusTime
            // 
            this.m_grpDeviceStatusTime.Controls.Add(this.m_pickerDeviceStatus);
            this.m_grpDeviceStatusTime.Controls.Add(this.m_chkDeviceStatusUnlimited);
            resources.ApplyResources(this.m_grpDeviceStatusTime, "m_grpDeviceStatusTime");
            this.m_grpDeviceStatusTime.Name = "m_grpDeviceStatusTime";
            this.m_grpDeviceStatusTime.TabStop = false;
            // 
            // m_pickerDeviceStatus
            // 
            resources.ApplyResources(this.m_pickerDeviceStatus, "m_pickerDeviceStatus");
            this.m_pickerDeviceStatus.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_pickerDeviceStatus.Name = "m_pickerDeviceStatus";
            this.m_pickerDeviceStatus.ShowUpDown = true;
            this.m_pickerDeviceStatus.Value = new System.DateTime(2006, 6, 27, 0, 0, 0, 0);
            this.m_pickerDeviceStatus.ValueChanged += new System.EventHandler(this.OnDeviceStatusDisplayTimeChanged);
            // 
            // m_chkDeviceStatusUnlimited
            // 
            resources.ApplyResources(this.m_chkDeviceStatusUnlimited, "m_chkDeviceStatusUnlimited");
            this.m_chkDeviceStatusUnlimited.Checked = true;
            this.m_chkDeviceStatusUnlimited.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkDeviceStatusUnlimited.Name = "m_chkDeviceStatusUnlimited";
            this.m_chkDeviceStatusUnlimited.UseVisualStyleBackColor = true;
            this.m_chkDeviceStatusUnlimited.CheckedChanged += new System.EventHandler(this.OnCheckDeviceStatusUnlimited);
            // 
            // m_rbNotDisplayDeviceStatus
            // 
            resources.ApplyResources(this.m_rbNotDisplayDeviceStatus, "m_rbNotDisplayDeviceStatus");
            this.m_rbNotDisplayDeviceStatus.Name = "m_rbNotDisplayDeviceStatus";
            this.m_rbNotDisplayDeviceStatus.UseVisualStyleBackColor = true;
            this.m_rbNotDisplayDeviceStatus.CheckedChanged += new System.EventHandler(this.OnDontDisplayDeviceStatus);
            // 
            // m_rbDisplayDeviceStatus
            // 
            resources.ApplyResources(this.m_rbDisplayDeviceStatus, "m_rbDisplayDeviceStatus");
            this.m_rbDisplayDeviceStatus.Checked = true;
            this.m_rbDisplayDeviceStatus.Name = "m_rbDisplayDeviceStatus";
            this.m_rbDisplayDeviceStatus.TabStop = true;
            this.m_rbDisplayDeviceStatus.UseVisualStyleBackColor = true;
            this.m_rbDisplayDeviceStatus.CheckedChanged += new System.EventHandler(this.OnDisplayDeviceStatus);
            // 
            // m_grpPlayback
            // 
            this.m_grpPlayback.Controls.Add(this.m_rbDisplayPlayback);
            this.m_grpPlayback.Controls.Add(this.m_rbNotDisplayPlayback);
            resources.ApplyResources(this.m_grpPlayback, "m_grpPlayback");
            this.m_grpPlayback.Name = "m_grpPlayback";
            this.m_grpPlayback.TabStop = false;
            // 
            // m_rbDisplayPlayback
            // 
            resources.ApplyResources(this.m_rbDisplayPlayback, "m_rbDisplayPlayback");
            this.m_rbDisplayPlayback.Checked = true;
            this.m_rbDisplayPlayback.Name = "m_rbDisplayPlayback";
            this.m_rbDisplayPlayback.TabStop = true;
            this.m_rbDisplayPlayback.UseVisualStyleBackColor = true;
            this.m_rbDisplayPlayback.CheckedChanged += new System.EventHandler(this.OnDisplayPlayback);
            // 
            // m_rbNotDisplayPlayback
            // 
            resources.ApplyResources(this.m_rbNotDisplayPlayback, "m_rbNotDisplayPlayback");
            this.m_rbNotDisplayPlayback.Name = "m_rbNotDisplayPlayback";
            this.m_rbNotDisplayPlayback.UseVisualStyleBackColor = true;
            this.m_rbNotDisplayPlayback.CheckedChanged += new System.EventHandler(this.OnDontDisplayPlayback);
            // 
            // m_grpFreeText
            // 
            this.m_grpFreeText.Controls.Add(this.m_pickerFreeText);
            this.m_grpFreeText.Controls.Add(this.m_chkFreeTextUnlimited);
            resources.ApplyResources(this.m_grpFreeText, "m_grpFreeText");
            this.m_grpFreeText.Name = "m_grpFreeText";
            this.m_grpFreeText.TabStop = false;
            // 
            // m_pickerFreeText
            // 
            resources.ApplyResources(this.m_pickerFreeText, "m_pickerFreeText");
            this.m_pickerFreeText.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.m_pickerFreeText.Name = "m_pickerFreeText";
            this.m_pickerFreeText.ShowUpDown = true;
            this.m_pickerFreeText.Value = new System.DateTime(2006, 6, 27, 0, 0, 0, 0);
            this.m_pickerFreeText.ValueChanged += new System.EventHandler(this.OnFreeTextDisplayTimeChanged);
            // 
            // m_chkFreeTextUnlimited
            // 
            resources.ApplyResources(this.m_chkFreeTextUnlimited, "m_chkFreeTextUnlimited");
            this.m_chkFreeTextUnlimited.Checked = true;
            this.m_chkFreeTextUnlimited.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_chkFreeTextUnlimited.Name = "m_chkFreeTextUnlimited";
            this.m_chkFreeTextUnlimited.UseVisualStyleBackColor = true;
            this.m_chkFreeTextUnlimited.CheckedChanged += new System.EventHandler(this.OnCheckFreeTextUnlimited);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // TextSettings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_grpFreeText);
            this.Controls.Add(this.m_grpPlayback);
            this.Controls.Add(this.m_grpDeviceStatus);
            this.Controls.Add(this.m_grpAlarm);
            this.Controls.Add(this.m_grpDeviceDetails);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "TextSettings";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnTextSettingsLoad);
            this.m_grpDeviceDetails.ResumeLayout(false);
            this.m_grpDeviceDetails.PerformLayout();
            this.m_grpDeviceDetailsTime.ResumeLayout(false);
            this.m_grpDeviceDetailsTime.PerformLayout();
            this.m_grpAlarm.ResumeLayout(false);
            this.m_grpAlarm.PerformLayout();
            this.m_grpAlarmTime.ResumeLayout(false);
            this.m_grpAlarmTime.PerformLayout();
            this.m_grpDeviceStatus.ResumeLayout(false);
            this.m_grpDeviceStatus.PerformLayout();
            this.m_grpDeviceStatusTime.ResumeLayout(false);
            this.m_grpDeviceStatusTime.PerformLayout();
            this.m_grpPlayback.ResumeLayout(false);
            this.m_grpPlayback.PerformLayout();
            this.m_grpFreeText.ResumeLayout(false);
            this.m_grpFreeText.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Checks that every limited display time is not zero.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected override bool IsValidData()
        {
            // All checks run before the flag is read, so several zero durations still produce one
            // warning.
            bool bUnvalid = false;
            // A duration is checked only when the entry is shown and limited, and only its time of
            // day counts. A picker at 00:00:00 gives 0 seconds and fails; one at 00:00:05 gives 5
            // and passes.
            if (m_rbDisplayAlarm.Checked && m_chkAlarmUnlimited.Checked==false)
            {
                if (m_pickerAlarm.Value.TimeOfDay.TotalSeconds == 0)
                    bUnvalid = true;
            }
            if (m_rbDisplayDeviceDetails.Checked && m_chkDeviceDetailsUnlimited.Checked == false)
            {
                if (m_pickerDeviceDetails.Value.TimeOfDay.TotalSeconds == 0)
                    bUnvalid = true;
            }
            if (m_rbDisplayDeviceStatus.Checked && m_chkDeviceStatusUnlimited.Checked == false)
            {
                if (m_pickerDeviceStatus.Value.TimeOfDay.TotalSeconds == 0)
                    bUnvalid = true;
            }
            // Free text has no show or hide radio buttons, so its duration is checked whenever its
            // unlimited box is cleared.
            if (m_chkFreeTextUnlimited.Checked == false)
            {
                if (m_pickerFreeText.Value.TimeOfDay.TotalSeconds == 0)
                    bUnvalid = true;
            }

            if (bUnvalid == true)
            {
                string strWarning = String.Empty;
                string strWarnCaption = String.Empty;

                strWarning = StringTable.LoadString("IDS_WRONG_TEXT_DURATION");
                strWarnCaption = StringTable.LoadString("IDS_TEXT_SETUP");
                // The warning is shown with this form as owner. The method then returns false.
                WinFormEx.VelverioMsgBox.Show(strWarning, strWarnCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning, this);

                return false;
            }
            return true;
        }

        /// <summary>
        /// This runs on a worker thread. EndInvoke returns the settings array and writes the
        /// locking key into m_LockingKey. The result is then wrapped and handed to
        /// OnReplyGetTextSettings on the UI thread.
        /// </summary>
        private void OnRemoteGetSettingsCallback(IAsyncResult result)
        {
            CqsDBTextSettings CqsGet = null;
            //do the main work of getting
            CwsTextSettings[] pwsTextSettings = null;
            object[] argsGet = null;
            MQS_RESULT mqsReturn = m_delegateGet.EndInvoke(out pwsTextSettings, out m_LockingKey, result);

            //call back our main thread
            CqsGet = new CqsDBTextSettings();
            CqsGet.eReturnValue = mqsReturn;
            CqsGet.aTextSettings = pwsTextSettings;
            CqsGet.nKey = m_LockingKey;
            argsGet = new object[] { CqsGet };
            BeginInvoke(new WaitCallback(OnReplyGetTextSettings), argsGet);
        }

        private void OnRemoteCancelSettingsCallback(IAsyncResult result)
        {
            CqsDBTextSettings CqsGet = null;
            object[] argsGet = null;

            // A cancel reply goes to OnReplySetTextSettings, the same handler as set. Only
            // eReturnValue is filled in; the settings array and key are left unset.
            MQS_RESULT mqsReturn = m_delegateCancel.EndInvoke(result);
            //call back our main thread
            CqsGet = new CqsDBTextSettings();
            CqsGet.eReturnValue = mqsReturn;
            argsGet = new object[] { CqsGet };
            BeginInvoke(new WaitCallback(OnReplySetTextSettings), argsGet);
        }

        private void OnRemoteSetSettingsCallback(IAsyncResult result)
        {
            CqsDBTextSettings CqsGet = null;
            object[] argsGet = null;

            // The set result is forwarded to the UI thread with only eReturnValue filled in, the
            // same way as the cancel result.
            MQS_RESULT mqsReturn = m_delegateSet.EndInvoke(result);
            //call back our main thread
            CqsGet = new CqsDBTextSettings();
            CqsGet.eReturnValue = mqsReturn;
            argsGet = new object[] { CqsGet };
            BeginInvoke(new WaitCallback(OnReplySetTextSettings), argsGet);
        }

        private void OnDisplayTimeChanged(object sender, EventArgs e)
        {
            DataHasBeenModified(false);
        }

        private class InternalTextSettings
        {
            public InternalTextSettings()
            {
            }
        }
    }
}

/*
 * Send and Clear follow the same path. The selected monitor and rectangle are packed into a
 * buffer, and the dialog is disabled behind a wait box. Then either the service reply or an
 * immediate error code ends in OnTextOperationReply. That method shows any failure and posts
 * OnPostTextOperationCompleted to the UI thread. The clear reply arrives as a plain object and is
 * wrapped into an async result, so it reaches the same kind of handler as the send reply.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The text dialog's buttons: Send shows the typed text on the text monitor's selected rectangle for
    /// the free-text duration of the VMC's text settings (unlimited when none is set), Clear takes the
    /// free text off, Cancel closes. A text the monitor's check refuses is not sent.
    /// </summary>
    public unsafe partial class TextControl
    {
        private void CenterDialog()
        {
            // The dialog is centred on its owner, or on the screen's working area when it has no
            // owner. For example, a 400-wide dialog on a 1920-wide area starting at 0 gets a Left
            // of 760.
            Rectangle rcArea = Owner != null ? Owner.Bounds : Screen.FromControl(this).WorkingArea;
            Location = new Point(rcArea.Left + (rcArea.Width - Width) / 2, rcArea.Top + (rcArea.Height - Height) / 2);
        }

        private MQS_MonitorAndRectBuffer SelectedMonitorAndRect()
        {
            s_QS_MonitorAndRect monitorAndRect = new s_QS_MonitorAndRect();
            m_pSelectedMonitor.Data.devAddr.Extract(&monitorAndRect.monitor);
            monitorAndRect.nRectIndex = (uint)m_pSelectedMonitor.SelectedRectangle;
            MQS_MonitorAndRectBuffer pMonitorAndRect = new MQS_MonitorAndRectBuffer();
            pMonitorAndRect.Fill(&monitorAndRect);
            return pMonitorAndRect;
        }

        private static uint FreeTextDuration()
        {
            CwsTextSettings[] aSettings = null;
            CqsVmcManager.Instance().DBSettingsManager.GetTextSettings(ref aSettings);
            // The first free-text setting that is not unlimited gives the duration. No such
            // setting, or no settings at all, gives 0.
            foreach (CwsTextSettings pSettings in aSettings ?? new CwsTextSettings[0])
            {
                if (pSettings != null && pSettings.eTextType == MQS_TextType.TEXTTYPE_FREE && !pSettings.bUnlimited)
                    return pSettings.nDurationSeconds;
            }
            return 0;
        }

        private void OnButtonSendText(object sender, EventArgs e)
        {
            // With no monitor, an empty text or a failed CheckTextOperationValid, nothing is sent
            // and the dialog stays enabled.
            if (m_pSelectedMonitor == null || m_text.Text.Length == 0 || !CheckTextOperationValid(false))
                return;
            Enabled = false;
            StartWaitBox(VelverioWaitBox.Kind.WB_SETDATA);
            MQS_RESULT eResult = m_pService.BeginDisplayFreeText(SelectedMonitorAndRect(), m_text.Text, FreeTextDuration(), new WaitCallback(OnTextSentToScreen), null);
            // A call that fails at once goes straight to the reply handler, so the same message
            // and completion post happen as for a failed reply.
            if (eResult != MQS_RESULT.MQS_OK)
                OnTextOperationReply(eResult);
        }

        private void OnButtonClearText(object sender, EventArgs e)
        {
            if (m_pSelectedMonitor == null || !CheckTextOperationValid(false))
                return;
            Enabled = false;
            StartWaitBox(VelverioWaitBox.Kind.WB_SETDATA);
            // The callback is stored before the call because OnTextClearedOffScreen(object)
            // invokes it when the reply comes.
            m_pTextClearedCallback = new AsyncCallback(OnTextClearedOffScreen);
            MQS_RESULT eResult = m_pService.BeginClearTextOffMonitor(SelectedMonitorAndRect(), MQS_TextType.TEXTTYPE_FREE, new WaitCallback(OnTextClearedOffScreen), null);
            if (eResult != MQS_RESULT.MQS_OK)
                OnTextOperationReply(eResult);
        }

        private void OnButtonCancel(object sender, EventArgs e)
        {
            Close();
        }

        private void OnTextSentToScreen(IAsyncResult pResult)
        {
            OnTextOperationReply(((CqsResult)pResult.AsyncState).eReturnValue);
        }

        private void OnTextClearedOffScreen(object obj)
        {
            CqsVMCAsyncResult pResult = new CqsVMCAsyncResult();
            pResult.AsyncState = obj;
            m_pTextClearedCallback(pResult);
        }

        private void OnTextClearedOffScreen(IAsyncResult pResult)
        {
            OnTextOperationReply(((CqsResult)pResult.AsyncState).eReturnValue);
        }

        // A refusal or a failed reply is told in a message box; the dialog takes input again.
        private void OnTextOperationReply(MQS_RESULT eResult)
        {
            // BeginInvoke needs a window handle, so replies that arrive after the handle is gone
            // are dropped.
            if (!IsHandleCreated)
                return;
            if (eResult != MQS_RESULT.MQS_OK)
                BeginInvoke(m_pCallbackSwitchToDisplayMsgBox, StringTable.LoadFormattedString("IDS_TEXT_OPERATION_FAILED", eResult), StringTable.LoadString("IDS_VELLATRO_CAPTION"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            BeginInvoke(new PostEventHandler(OnPostTextOperationCompleted));
        }
    }
}

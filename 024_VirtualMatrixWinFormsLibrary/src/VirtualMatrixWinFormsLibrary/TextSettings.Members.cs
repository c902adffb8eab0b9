using System;
using System.ComponentModel;
using System.Runtime.Remoting.Channels;
using System.Windows.Forms;
using LorraVel;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the text display dialog. The record is the VMC's text
	/// settings, got for update (locked under a key) and set or cancelled with that key through the VMC's
	/// database settings; the calls run asynchronously and their callbacks hand the replies to the UI thread.
	/// </summary>
	public partial class TextSettings
	{
		private delegate MQS_RESULT GetTextSettingsDelegate(out CwsTextSettings[] aSettings, out int nKey);
		private delegate MQS_RESULT SetTextSettingsDelegate(CwsTextSettings[] aSettings, int nKey);
		private delegate MQS_RESULT CancelTextSettingsDelegate(int nKey);

		private IContainer components = null;
		private IChannel m_pTcpChannel;
		private GetTextSettingsDelegate m_delegateGet;
		private SetTextSettingsDelegate m_delegateSet;
		private CancelTextSettingsDelegate m_delegateCancel;
		private int m_LockingKey;
		private CwsTextSettings[] m_aTextSettings;
		private GroupBox m_grpDeviceDetails;
		private GroupBox m_grpDeviceDetailsTime;
		private DateTimePicker m_pickerDeviceDetails;
		private CheckBox m_chkDeviceDetailsUnlimited;
		private RadioButton m_rbNotDisplayDeviceDetails;
		private RadioButton m_rbDisplayDeviceDetails;
		private GroupBox m_grpAlarm;
		private GroupBox m_grpAlarmTime;
		private DateTimePicker m_pickerAlarm;
		private CheckBox m_chkAlarmUnlimited;
		private RadioButton m_rbNotDisplayAlarm;
		private RadioButton m_rbDisplayAlarm;
		private GroupBox m_grpDeviceStatus;
		private GroupBox m_grpDeviceStatusTime;
		private DateTimePicker m_pickerDeviceStatus;
		private CheckBox m_chkDeviceStatusUnlimited;
		private RadioButton m_rbNotDisplayDeviceStatus;
		private RadioButton m_rbDisplayDeviceStatus;
		private GroupBox m_grpPlayback;
		private RadioButton m_rbDisplayPlayback;
		private RadioButton m_rbNotDisplayPlayback;
		private GroupBox m_grpFreeText;
		private DateTimePicker m_pickerFreeText;
		private CheckBox m_chkFreeTextUnlimited;
		private VelverioShadeButton m_btnOk;
		private VelverioShadeButton m_btnCancel;

		public unsafe TextSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, false, bReadOnly, hAttributes, StringTable.LoadString("IDS_TEXT_SETUP"))
		{
			InitializeComponent();
			CqsDBSettingsManager pSettings = CqsVmcManager.Instance().DBSettingsManager;
			m_delegateGet = delegate (out CwsTextSettings[] aSettings, out int nKey)
			{
				aSettings = null;
				nKey = 0;
				return pSettings.GetTextSettingsForUpdate(ref aSettings, ref nKey);
			};
			m_delegateSet = pSettings.SetTextSettings;
			m_delegateCancel = pSettings.CancelTextSettingsUpdate;
		}

		private void OnTextSettingsLoad(object sender, EventArgs e)
		{
			ActivateEx();
		}

		private static e_CQ_RESULT ToResult(MQS_RESULT eResult)
		{
			return eResult == MQS_RESULT.MQS_OK ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
		}

		private void OnReplyGetTextSettings(object state)
		{
			CqsDBTextSettings pReply = (CqsDBTextSettings)state;
			if (pReply.eReturnValue == MQS_RESULT.MQS_OK)
			{
				m_aTextSettings = pReply.aTextSettings;
				ShowText(MQS_TextType.TEXTTYPE_CAMERADETAILS, m_rbDisplayDeviceDetails, m_rbNotDisplayDeviceDetails, m_chkDeviceDetailsUnlimited, m_pickerDeviceDetails);
				ShowText(MQS_TextType.TEXTTYPE_ALARM, m_rbDisplayAlarm, m_rbNotDisplayAlarm, m_chkAlarmUnlimited, m_pickerAlarm);
				ShowText(MQS_TextType.TEXTTYPE_QUALITY, m_rbDisplayDeviceStatus, m_rbNotDisplayDeviceStatus, m_chkDeviceStatusUnlimited, m_pickerDeviceStatus);
				ShowText(MQS_TextType.TEXTTYPE_PLAYBACK, m_rbDisplayPlayback, m_rbNotDisplayPlayback, null, null);
				ShowText(MQS_TextType.TEXTTYPE_FREE, null, null, m_chkFreeTextUnlimited, m_pickerFreeText);
			}
			ReplyGetRecord(ToResult(pReply.eReturnValue));
		}

		private void OnReplySetTextSettings(object state)
		{
			MQS_RESULT eResult = ((CqsDBTextSettings)state).eReturnValue;
			if (eResult == MQS_RESULT.MQS_OK)
				m_LockingKey = 0;
			ReplySetRecord(ToResult(eResult));
		}

		/// <summary>The dialog has no list: it is there at once, and the record follows.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			CwsTextSettings[] aSettings;
			m_delegateGet.BeginInvoke(out aSettings, out m_LockingKey, OnRemoteGetSettingsCallback, null);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>Saves the record under the lock's key, or (for the previous record) gives the lock back.</summary>
		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			if (bPreviousRecord)
				m_delegateCancel.BeginInvoke(m_LockingKey, OnRemoteCancelSettingsCallback, null);
			else
			{
				m_aTextSettings = new CwsTextSettings[]
				{
					ReadText(MQS_TextType.TEXTTYPE_CAMERADETAILS, m_rbDisplayDeviceDetails, m_chkDeviceDetailsUnlimited, m_pickerDeviceDetails),
					ReadText(MQS_TextType.TEXTTYPE_ALARM, m_rbDisplayAlarm, m_chkAlarmUnlimited, m_pickerAlarm),
					ReadText(MQS_TextType.TEXTTYPE_QUALITY, m_rbDisplayDeviceStatus, m_chkDeviceStatusUnlimited, m_pickerDeviceStatus),
					ReadText(MQS_TextType.TEXTTYPE_PLAYBACK, m_rbDisplayPlayback, null, null),
					ReadText(MQS_TextType.TEXTTYPE_FREE, null, m_chkFreeTextUnlimited, m_pickerFreeText),
				};
				m_delegateSet.BeginInvoke(m_aTextSettings, m_LockingKey, OnRemoteSetSettingsCallback, null);
			}
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		/// <summary>
		/// Shows a text type's record (one the VMC does not hold yet is shown, unlimited): whether it is shown, and
		/// for how long (the picker's time of day). A type without a display switch or a duration passes null.
		/// </summary>
		private void ShowText(MQS_TextType eType, RadioButton rbDisplay, RadioButton rbNotDisplay, CheckBox chkUnlimited, DateTimePicker picker)
		{
			CwsTextSettings pText = m_aTextSettings == null ? null : Array.Find(m_aTextSettings, t => t.eTextType == eType);
			if (pText == null)
				pText = new CwsTextSettings { eTextType = eType, bDisplay = true, bUnlimited = true };
			if (rbDisplay != null)
			{
				rbDisplay.Checked = pText.bDisplay;
				rbNotDisplay.Checked = !pText.bDisplay;
			}
			if (chkUnlimited != null)
			{
				chkUnlimited.Checked = pText.bUnlimited;
				picker.Value = picker.Value.Date.AddSeconds(pText.nDurationSeconds);
			}
		}

		/// <summary>What the user picked for a text type: shown or not, unlimited or for the picker's time of day.</summary>
		private static CwsTextSettings ReadText(MQS_TextType eType, RadioButton rbDisplay, CheckBox chkUnlimited, DateTimePicker picker)
		{
			return new CwsTextSettings
			{
				eTextType = eType,
				bDisplay = rbDisplay == null || rbDisplay.Checked,
				bUnlimited = chkUnlimited == null || chkUnlimited.Checked,
				nDurationSeconds = picker == null ? 0u : (uint)picker.Value.TimeOfDay.TotalSeconds,
			};
		}

		private void OnButtonOk(object sender, EventArgs e)
		{
			ModifyCurrentRecord(false);
		}

		/// <summary>A record got for update and not saved gives its lock back.</summary>
		private void ReleaseLock()
		{
			if (m_LockingKey != 0)
			{
				m_delegateCancel(m_LockingKey);
				m_LockingKey = 0;
			}
		}

		/// <summary>Closes without saving.</summary>
		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			ReleaseLock();
			Close();
		}

		/// <summary>Saved (the set gave the lock back) or nothing to save (the lock is given back here): the dialog closes.</summary>
		protected override void OnModifyCurrentRecord()
		{
			ReleaseLock();
			Close();
		}

		private void OnDeviceDetailsDisplayTimeChanged(object sender, EventArgs e)
		{
			OnDisplayTimeChanged(sender, e);
		}

		/// <summary>An unlimited display has no duration to pick.</summary>
		private void OnCheckDeviceDetailsUnlimited(object sender, EventArgs e)
		{
			m_pickerDeviceDetails.Enabled = !m_chkDeviceDetailsUnlimited.Checked;
			DataHasBeenModified(false);
		}

		/// <summary>The duration is chosen only for a text that is displayed.</summary>
		private void OnDisplayDeviceDetails(object sender, EventArgs e)
		{
			m_grpDeviceDetailsTime.Enabled = m_rbDisplayDeviceDetails.Checked;
			DataHasBeenModified(false);
		}

		private void OnDontDisplayDeviceDetails(object sender, EventArgs e)
		{
			m_grpDeviceDetailsTime.Enabled = !m_rbNotDisplayDeviceDetails.Checked;
			DataHasBeenModified(false);
		}

		private void OnAlarmDisplayTimeChanged(object sender, EventArgs e)
		{
			OnDisplayTimeChanged(sender, e);
		}

		/// <summary>An unlimited display has no duration to pick.</summary>
		private void OnCheckAlarmUnlimited(object sender, EventArgs e)
		{
			m_pickerAlarm.Enabled = !m_chkAlarmUnlimited.Checked;
			DataHasBeenModified(false);
		}

		/// <summary>The duration is chosen only for a text that is displayed.</summary>
		private void OnDisplayAlarm(object sender, EventArgs e)
		{
			m_grpAlarmTime.Enabled = m_rbDisplayAlarm.Checked;
			DataHasBeenModified(false);
		}

		private void OnDontDisplayAlarm(object sender, EventArgs e)
		{
			m_grpAlarmTime.Enabled = !m_rbNotDisplayAlarm.Checked;
			DataHasBeenModified(false);
		}

		private void OnDeviceStatusDisplayTimeChanged(object sender, EventArgs e)
		{
			OnDisplayTimeChanged(sender, e);
		}

		/// <summary>An unlimited display has no duration to pick.</summary>
		private void OnCheckDeviceStatusUnlimited(object sender, EventArgs e)
		{
			m_pickerDeviceStatus.Enabled = !m_chkDeviceStatusUnlimited.Checked;
			DataHasBeenModified(false);
		}

		/// <summary>The duration is chosen only for a text that is displayed.</summary>
		private void OnDisplayDeviceStatus(object sender, EventArgs e)
		{
			m_grpDeviceStatusTime.Enabled = m_rbDisplayDeviceStatus.Checked;
			DataHasBeenModified(false);
		}

		private void OnDontDisplayDeviceStatus(object sender, EventArgs e)
		{
			m_grpDeviceStatusTime.Enabled = !m_rbNotDisplayDeviceStatus.Checked;
			DataHasBeenModified(false);
		}

		private void OnDisplayPlayback(object sender, EventArgs e)
		{
			DataHasBeenModified(false);
		}

		private void OnDontDisplayPlayback(object sender, EventArgs e)
		{
			DataHasBeenModified(false);
		}

		private void OnFreeTextDisplayTimeChanged(object sender, EventArgs e)
		{
			OnDisplayTimeChanged(sender, e);
		}

		private void OnCheckFreeTextUnlimited(object sender, EventArgs e)
		{
			m_pickerFreeText.Enabled = !m_chkFreeTextUnlimited.Checked;
			DataHasBeenModified(false);
		}
	}
}

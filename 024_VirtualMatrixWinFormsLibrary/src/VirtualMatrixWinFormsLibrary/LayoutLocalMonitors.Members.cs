using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor, handlers and requests of the local monitors layout dialog. As the layout dialog,
	/// its record is the VMC's monitors layout in settingsControl: got locked (LoadLayout) once the settings
	/// are open, and written back with the lock's key (SaveLayout) by OK.
	/// </summary>
	public partial class LayoutLocalMonitors
	{
		private Container components = null;
		private LayoutSettingsControl settingsControl;
		private GroupBox grpReceiver;
		private GroupBox grpAspectRatio;
		private RadioButton radioButton16On10;
		private RadioButton radioButton16On9;
		private RadioButton radioButton4On3;
		private CheckBox MaintainRatio;
		private GroupBox grpMonitorDetails;
		private Label label2;
		private Label label1;
		private ComboBox Resulotion;
		private CheckBox chkEnable;
		private VelverioShadeButton btnOk;
		private VelverioShadeButton btnCancel;

		public unsafe LayoutLocalMonitors(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, false, bReadOnly, hAttributes, new ComponentResourceManager(typeof(LayoutLocalMonitors)).GetString("$this.Text"))
		{
			InitializeComponent();
			settingsControl.AssignDelegateForMonitorWasDropped(MonitorWasDropped);
			settingsControl.OnDataHasBeenModifed += delegate { DataHasBeenModified(false); };
			settingsControl.OnReplyGetMonitorSettings += ReplyGetRecord;
			settingsControl.OnReplySetMonitorSettings += ReplySetRecord;
		}

		private void LayoutLocalMonitors_Load(object sender, EventArgs e)
		{
			settingsControl.ReadDisplayFlags();
			ActivateEx();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			ModifyCurrentRecord(false);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			settingsControl.CancelLayout();
			Close();
		}

		protected override void OnModifyCurrentRecord()
		{
			Close();
		}

		/// <summary>The dialog has no list: it is there at once, and the record follows.</summary>
		protected override e_CQ_RESULT RequestGetList()
		{
			OnGetList(e_CQ_RESULT.eCQ_SUCCEED);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return settingsControl.LoadLayout();
		}

		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			settingsControl.SaveLayout(false);
			return e_CQ_RESULT.eCQ_SUCCEED;
		}
	}
}

using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields and constructor of the site-naming dialog, and its CqwSettings requests. The dialog keeps no
	/// record of the SDK: its OK only tells that the name is saved and closes.
	/// </summary>
	public partial class SiteName
	{
		private GroupBox m_grbNewSiteName;
		private TextBox m_txtboxSiteName;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;

		public unsafe SiteName(CqRecorder* pRecorder, VelverioAttributes hAttributes)
			: base(pRecorder, false, false, hAttributes, StringTable.LoadString("IDS_SITE_NAME"))
		{
			InitializeComponent();
		}

		/// <summary>Enter in the name box is the OK button.</summary>
		private void EventHandler_OnKeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == (char)Keys.Return)
			{
				e.Handled = true;
				m_btnOK.PerformClick();
			}
		}

		protected override e_CQ_RESULT RequestGetList()
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}

		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly)
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}

		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest)
		{
			return e_CQ_RESULT.eCQ_UNSUPPORTED;
		}
	}
}

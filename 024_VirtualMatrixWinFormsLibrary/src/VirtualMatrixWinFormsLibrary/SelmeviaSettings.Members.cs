using System;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields and constructor of the language-file (SELMEVIA) pick-list dialog, and its CqwSettings
	/// requests. The SDK stand-in serves no SELMEVIA settings, so the requests answer unsupported.
	/// </summary>
	public partial class SelmeviaSettings
	{
		private VelverioReportCtrl m_SELMEVIAListView;
		private Label m_lblCurrentSelected;
		private Label m_txtCurrentSelected;
		private VelverioShadeButton m_btnOK;
		private VelverioShadeButton m_btnCancel;
		private int m_nSelectedSELMEVIAIndex = -1;

		public unsafe SelmeviaSettings(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes, string strTitle)
			: base(pRecorder, true, bReadOnly, hAttributes, strTitle)
		{
			InitializeComponent();
		}

		/// <summary>Opens the dialog's settings of its site (the record follows).</summary>
		private void EventHandler_OnSELMEVIALoad(object sender, EventArgs e)
		{
			ActivateEx();
		}

		protected override void OnButtonCancel(object sender, EventArgs e)
		{
			Close();
		}

		protected override void OnModifyCurrentRecord()
		{
			Close();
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

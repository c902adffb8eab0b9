/*
 * The registration dialog's fields, constructor, button handlers and record requests. On load it
 * activates through the base class. Register passes the entered details to the base class's
 * ModifyCurrentRecord and shows a message box for any result other than success or a parameter
 * error. Print lets the user choose a printer and draws the shown details on one page. The three
 * record requests all answer unsupported.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using LorraVel;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The fields, constructor and button handlers of the product registration dialog, and its CqwSettings
	/// requests. The key is checked by the SDK's licence server only: the SDK stand-in has no registration
	/// request, so Register is refused (unsupported) and no key is ever taken.
	/// </summary>
	public partial class Registration
	{
		private string m_strRegKey1;
		private string m_strRegKey2;
		private string m_strRegKey3;
		private string m_strRegKey4;
		private string m_strRegKey5;
		private string m_strRegKey6;

		/// <summary>
		/// The base receives true and the IDS_REGISTRATION title. OnRegister uses that same string
		/// as its message box caption.
		/// </summary>
		public unsafe Registration(CqRecorder* pRecorder, bool bReadOnly, VelverioAttributes hAttributes)
			: base(pRecorder, true, bReadOnly, hAttributes, StringTable.LoadString("IDS_REGISTRATION"))
		{
			InitializeComponent();
		}

		private void OnRegistrationLoad(object sender, EventArgs e)
		{
			ActivateEx();
		}

		/// <summary>Sends the details and the key (after IsValidData); a refusal is shown.</summary>
		private unsafe void OnRegister(object sender, EventArgs e)
		{
			DataHasBeenModified(false);
			e_CQ_RESULT eResult = ModifyCurrentRecord(false);
			// Success needs no message, and a parameter error is passed over too. Only other
			// results reach GetMessageBoxParams.
			if (eResult == e_CQ_RESULT.eCQ_SUCCEED || eResult == e_CQ_RESULT.eCQ_PARAMERROR)
				return;
			string sText = null;
			MessageBoxIcon nIcon;
			// The text and icon come back through pointers to these two locals. A null text means
			// there is nothing to show.
			GetMessageBoxParams(eResult, true, false, &sText, &nIcon);
			if (sText != null)
				VelverioMsgBox.Show(sText, StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, nIcon, this);
		}

		private void OnPrint(object sender, EventArgs e)
		{
			CqwPrinter printer = new CqwPrinter(this);
			// If no printer is chosen, nothing is printed.
			if (printer.SelectPrinter())
				printer.PrintDocument();
		}

		private void OnClose(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>The one page: the details as the dialog shows them, one line each.</summary>
		public virtual void OnPrinting(PrintInfo printerInfo)
		{
			// The array order is the print order, from company name down to licence type. The
			// Windows version label is not in the list.
			string[] lines = { txtCompanyName.Text, txtUserName.Text, txtAddress.Text, txtPhone.Text, txtComputerName.Text, txtHDSerial.Text, txtMacAddress.Text, txtLicenseType.Text };
			float y = printerInfo.e.MarginBounds.Top;
			foreach (string line in lines)
			{
				printerInfo.e.Graphics.DrawString(line, Font, Brushes.Black, printerInfo.e.MarginBounds.Left, y);
				// Each line moves down by the font height on the printer graphics. For example, a
				// top margin of 100 and a height of 14.5 put the lines at 100, 114.5, 129 and so
				// on.
				y += Font.GetHeight(printerInfo.e.Graphics);
			}
		}
		private IContainer components = null;
		private Label lblDialogInstruction;
		private GroupBox groupBox1;
		private TextBox txtPhone;
		private TextBox txtAddress;
		private TextBox txtUserName;
		private TextBox txtCompanyName;
		private Label lblPhone;
		private Label lblAddress;
		private Label lblUserName;
		private Label lblCompanyName;
		private GroupBox groupBoxRegistrationDetailes;
		private TextBox txtRegKey6;
		private TextBox txtRegKey5;
		private TextBox txtRegKey4;
		private TextBox txtRegKey3;
		private TextBox txtRegKey2;
		private TextBox txtRegKey1;
		private TextBox txtUserCode2;
		private TextBox txtUserCode1;
		private Label label3;
		private Label label2;
		private Label label1;
		private GroupBox groupBox2;
		private Label txtHDSerial;
		private Label txtMacAddress;
		private Label txtWindowVersion;
		private Label txtComputerName;
		private Label label8;
		private Label label7;
		private Label label6;
		private Label label5;
		private GroupBox groupBox3;
		private Label txtLicenseType;
		private VelverioShadeButton btnRegister;
		private VelverioShadeButton btnPrint;
		private VelverioShadeButton btnClose;

		/// <summary>
		/// All three record requests report unsupported, so no list or record is fetched or set
		/// through them.
		/// </summary>
		protected override e_CQ_RESULT RequestGetList() { return e_CQ_RESULT.eCQ_UNSUPPORTED; }
		protected override e_CQ_RESULT RequestGetRecord(bool bReadOnly) { return e_CQ_RESULT.eCQ_UNSUPPORTED; }
		protected override e_CQ_RESULT RequestSetRecord(bool bPreviousRecord, e_QS_SetRequest eSetRequest) { return e_CQ_RESULT.eCQ_UNSUPPORTED; }
	}
}

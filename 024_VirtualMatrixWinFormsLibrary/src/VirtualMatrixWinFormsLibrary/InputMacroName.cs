/*
 * Works as a modal name prompt. OK runs OnOk, which checks the trimmed name and sets DialogResult
 * only when every check passes, while Cancel closes through its preset DialogResult. The
 * existing-names collection is kept as the caller's own reference, so the check sees that
 * collection as it is when OK is pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The macro editor's name dialog for a new macro (or a copy): OK takes a name that is not
	/// empty, has none of the characters a macro name may not hold, and is not one of the site's
	/// macros already; otherwise it says why and stays open.
	/// </summary>
	public class InputMacroName : VelverioWinForm
	{
		private readonly ICollection<string> m_existingNames;
		private Label m_lblName;
		private TextBox m_edName;
		private VelverioShadeButton m_btnOk;
		private VelverioShadeButton m_btnCancel;

		public InputMacroName(VelverioAttributes hAttributes, Control parent, ICollection<string> existingNames)
			: base(hAttributes, parent)
		{
			m_existingNames = existingNames;
			InitializeComponent();
			SetDialogHeader(StringTable.LoadString("IDS_MACRO_EDITOR"), StringTable.LoadString("IDS_MACRO_NEW_NAME"));
		}

		/// <summary>The name taken (trailing blanks cut).</summary>
		public string MacroName
		{
			// Only trailing blanks go, so " A" stays distinct from "A".
			get { return m_edName.Text.TrimEnd(); }
		}

		private void OnOk(object sender, EventArgs e)
		{
			string strName = MacroName;
			string strError = null;
			// Checks run in order; only the first failure is reported.
			if (strName.Length == 0)
				strError = StringTable.LoadString("IDS_MACRO_NAME_EMPTY");
			else if (strName.IndexOfAny(new char[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) != -1)
				strError = StringTable.LoadString("IDS_INVALID_MACRO_NAME");
			else if (m_existingNames.Contains(strName))
				strError = StringTable.LoadFormattedString("IDS_MACRO_NAME_EXISTS", strName);
			if (strError != null)
			{
				VelverioMsgBox.Show(strError, StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
				// Leaving DialogResult unset keeps the dialog open for correction.
				m_edName.Focus();
				return;
			}
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// The name box's MaxLength of 31 bounds any name typed in.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InputMacroName));
			m_lblName = new Label();
			m_edName = new TextBox();
			m_btnOk = new VelverioShadeButton(m_hAttributes);
			m_btnCancel = new VelverioShadeButton(m_hAttributes);
			SuspendLayout();
			resources.ApplyResources(m_lblName, "m_lblName");
			m_lblName.Name = "m_lblName";
			resources.ApplyResources(m_edName, "m_edName");
			m_edName.MaxLength = 31;
			m_edName.Name = "m_edName";
			resources.ApplyResources(m_btnOk, "m_btnOk");
			m_btnOk.Name = "m_btnOk";
			m_btnOk.Click += new EventHandler(OnOk);
			resources.ApplyResources(m_btnCancel, "m_btnCancel");
			m_btnCancel.DialogResult = DialogResult.Cancel;
			m_btnCancel.Name = "m_btnCancel";
			resources.ApplyResources(this, "$this");
			AcceptButton = m_btnOk;
			CancelButton = m_btnCancel;
			AutoScaleMode = AutoScaleMode.Font;
			Controls.AddRange(new Control[] { m_lblName, m_edName, m_btnOk, m_btnCancel });
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "InputMacroName";
			ShowInTaskbar = false;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}

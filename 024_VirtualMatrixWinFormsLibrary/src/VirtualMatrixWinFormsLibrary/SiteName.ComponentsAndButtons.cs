/*
 * Defines the site name dialog, with a key-filtered text box, an OK button that saves through
 * ModifyCurrentRecord and a Cancel button that closes the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using ApiWinFormsBase;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class SiteName: CqwSettings
	{
		private void DisposeManagedResources()
		{
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SiteName));
			this.m_grbNewSiteName = new System.Windows.Forms.GroupBox();
			this.m_txtboxSiteName = new System.Windows.Forms.TextBox();
			this.m_btnOK = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_btnCancel = new WinFormEx.VelverioShadeButton(this.m_hAttributes);
			this.m_grbNewSiteName.SuspendLayout();
			base.SuspendLayout();
			this.m_grbNewSiteName.Controls.Add(this.m_txtboxSiteName);
			resources.ApplyResources(this.m_grbNewSiteName, "m_grbNewSiteName");
			this.m_grbNewSiteName.Name = "m_grbNewSiteName";
			this.m_grbNewSiteName.TabStop = false;
			resources.ApplyResources(this.m_txtboxSiteName, "m_txtboxSiteName");
			this.m_txtboxSiteName.Name = "m_txtboxSiteName";
			this.m_txtboxSiteName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.EventHandler_OnKeyPress);
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.m_btnOK, "m_btnOK");
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.UseVisualStyleBackColor = true;
			this.m_btnOK.Click += new System.EventHandler(this.m_btnOK_Click);
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.m_btnCancel_Click);
			resources.ApplyResources(this, "$this");
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ControlBox = false;
			base.Controls.Add(this.m_btnCancel);
			base.Controls.Add(this.m_btnOK);
			base.Controls.Add(this.m_grbNewSiteName);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			base.Name = "SiteName";
			base.ShowInTaskbar = false;
			this.m_grbNewSiteName.ResumeLayout(false);
			this.m_grbNewSiteName.PerformLayout();
			base.ResumeLayout(false);
		}
		/// <summary>
		/// Saves the name; once saved the message shows and the dialog closes (OnModifyCurrentRecord).
		/// </summary>
		private void m_btnOK_Click(object sender, EventArgs e)
		{
			// The button's DialogResult.OK would close the modal form after this click, so it is
			// reset to keep the dialog open while the record is saved.
			DialogResult = DialogResult.None;
			ModifyCurrentRecord(false);
		}
		private void m_btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing) {
				try {
					DisposeManagedResources();
				} finally {
					base.Dispose(disposing);
				}
			} else {
				base.Dispose(disposing: false);
			}
		}
	}
}

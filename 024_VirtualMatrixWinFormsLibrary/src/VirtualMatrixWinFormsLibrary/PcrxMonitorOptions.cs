/*
 * A small modal dialog with four buttons, each of whose handlers records its option and closes the
 * dialog. The hiding ShowDialog runs the base dialog and returns the recorded option instead of a
 * DialogResult. Because the constructor starts with Cancel, closing the dialog any other way
 * yields Cancel. Control text and layout come from the form's resources.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace VirtualMatrixWinFormsLibrary
{
	public class PcrxMonitorOptions : System.Windows.Forms.Form
	{
		public enum PcrxMonitorOption
		{
			Cancel = 0,
			Restart = 1,
			Shutdown = 2,
			LoadVmc = 3,
		}

		public PcrxMonitorOptions()
		{
			m_ePcrxMonitorOption = PcrxMonitorOption.Cancel;
			InitializeComponent();
		}

		/// <summary>
		/// This hides rather than overrides the base method, so a call through a Form reference
		/// runs the base ShowDialog and returns a DialogResult instead.
		/// </summary>
		public new PcrxMonitorOption ShowDialog(IWin32Window owner)
		{
			base.ShowDialog(owner);
			return m_ePcrxMonitorOption;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void OnButtonRestart(System.Object sender, System.EventArgs e)
		{
			m_ePcrxMonitorOption = PcrxMonitorOption.Restart;
			Close();
		}

		private void OnButtonShutdown(System.Object sender, System.EventArgs e)
		{
			m_ePcrxMonitorOption = PcrxMonitorOption.Shutdown;
			Close();
		}

		private void OnButtonVMC(System.Object sender, System.EventArgs e)
		{
			m_ePcrxMonitorOption = PcrxMonitorOption.LoadVmc;
			Close();
		}

		private void OnButtonCancel(System.Object sender, System.EventArgs e)
		{
			m_ePcrxMonitorOption = PcrxMonitorOption.Cancel;
			Close();
		}

		/// <summary>
		/// ApplyResources looks up each control's text and layout in the resources by the name
		/// given as its key, then each button's Click is bound to its handler.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PcrxMonitorOptions));
			this.m_lblSelectOption = new System.Windows.Forms.Label();
			this.m_btnRestart = new System.Windows.Forms.Button();
			this.btnShutdown = new System.Windows.Forms.Button();
			this.m_btnVMC = new System.Windows.Forms.Button();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// m_lblSelectOption
			// 
			resources.ApplyResources(this.m_lblSelectOption, "m_lblSelectOption");
			this.m_lblSelectOption.Name = "m_lblSelectOption";
			// 
			// m_btnRestart
			// 
			resources.ApplyResources(this.m_btnRestart, "m_btnRestart");
			this.m_btnRestart.Name = "m_btnRestart";
			this.m_btnRestart.UseVisualStyleBackColor = true;
			this.m_btnRestart.Click += new System.EventHandler(this.OnButtonRestart);
			// 
			// btnShutdown
			// 
			resources.ApplyResources(this.btnShutdown, "btnShutdown");
			this.btnShutdown.Name = "btnShutdown";
			this.btnShutdown.UseVisualStyleBackColor = true;
			this.btnShutdown.Click += new System.EventHandler(this.OnButtonShutdown);
			// 
			// m_btnVMC
			// 
			resources.ApplyResources(this.m_btnVMC, "m_btnVMC");
			this.m_btnVMC.Name = "m_btnVMC";
			this.m_btnVMC.UseVisualStyleBackColor = true;
			this.m_btnVMC.Click += new System.EventHandler(this.OnButtonVMC);
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.UseVisualStyleBackColor = true;
			this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
			// 
			// PcrxMonitorOptions
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.m_btnVMC);
			this.Controls.Add(this.btnShutdown);
			this.Controls.Add(this.m_btnRestart);
			this.Controls.Add(this.m_lblSelectOption);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "PcrxMonitorOptions";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.ComponentModel.Container	components = null;
		private System.Windows.Forms.Label		m_lblSelectOption;
		private System.Windows.Forms.Button		m_btnRestart;
		private System.Windows.Forms.Button		btnShutdown;
		private System.Windows.Forms.Button		m_btnVMC;
		private System.Windows.Forms.Button		m_btnCancel;
		private PcrxMonitorOption				m_ePcrxMonitorOption;
	}
}

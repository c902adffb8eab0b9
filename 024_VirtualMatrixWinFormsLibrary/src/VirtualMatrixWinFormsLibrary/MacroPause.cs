/*
 * Edits a pause macro command's duration through an up-down time picker. SetCommandData splits a
 * millisecond duration into hours, minutes and seconds on a fixed date, and GetCommandData
 * rebuilds milliseconds from the picked time. CheckForIncorrectness rejects a zero duration. The
 * caller attaches Apply and Cancel handlers through the two SetDelegate methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// マクロポーズ　の概要の説明です
	/// </summary>
	public class MacroPause : VelverioUserControl {

        private System.Windows.Forms.GroupBox m_grpDialog;
        private System.Windows.Forms.DateTimePicker	m_dtcTime;
        private System.Windows.Forms.Label m_lblDuration;
		private VelverioShadeButton m_btnApply;
		private VelverioShadeButton m_btnCancel;


		/// <summary>
		/// If layout setup throws, the base is disposed before rethrowing so the half-built control
		/// does not linger.
		/// </summary>
		public MacroPause(VelverioAttributes Attributes) : base(Attributes) {
			try {
				InitializeComponent();
			}
			catch {
				base.Dispose(true);
				throw;
			}
		}

		public bool SetCommandData(MacroCmdPause cmdPause) {
			int		nHour, nMinute, nSecond;
			uint	nRemain;

			// The sub-second remainder is dropped: 3723500 ms gives 3723 s, so hour 1, remainder
			// 123, minute 2 and second 3.
			uint nDurationSec = cmdPause.nDuration / 1000;
			nHour = (int)nDurationSec / 3600;
			nRemain = nDurationSec - (uint)(nHour * 3600);
			nMinute = (int)nRemain / 60;
			nSecond = (int)(nRemain - (nMinute * 60));
			DateTime	dtpTime = new DateTime(2000, 1, 1, nHour, nMinute, nSecond);

			// To be set to waiting time
			m_dtcTime.Value = dtpTime;

			return true;
		}

		public MacroCmdPause GetCommandData() {

			MacroCmdPause	pMacroCmdPause = null;

			DateTime	dtpTime = m_dtcTime.Value;

			pMacroCmdPause = new MacroCmdPause();
			// Only the time of day counts: 1:02:03 gives (3600+120+3)*1000 = 3723000 ms.
			pMacroCmdPause.nDuration = (uint)(dtpTime.Hour * 3600 + dtpTime.Minute * 60 + dtpTime.Second) * 1000;

			return pMacroCmdPause;
		}

		public void ClearCommandData() {
			DateTime	dtpTime = new DateTime(2000, 1, 1, 0, 0, 0);
			m_dtcTime.Value = dtpTime;
		}

		public void SetDelegateForCancel(EventHandler callback) {
			m_btnCancel.Click += callback;
		}

		public void SetDelegateForApply(EventHandler callback) {
			m_btnApply.Click += callback;
		}

		public string CheckForIncorrectness() {
			DateTime	dtpTime = m_dtcTime.Value;
			
			// A 00:00:00 picker value yields the localized error text; any nonzero field returns
			// null.
			if(dtpTime.Hour == 0 && dtpTime.Minute == 0 && dtpTime.Second == 0) {
				return StringTable.LoadString("IDS_NO_DURATION");
			} else {
				return null;
			}
		}

        /// Component
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Component
		/// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MacroPause));
			m_grpDialog = new System.Windows.Forms.GroupBox();
			m_btnCancel = new WinFormEx.VelverioShadeButton(m_hAttributes);
			m_btnApply = new WinFormEx.VelverioShadeButton(m_hAttributes);
			m_dtcTime = new System.Windows.Forms.DateTimePicker();
			m_lblDuration = new System.Windows.Forms.Label();
			m_grpDialog.SuspendLayout();
			SuspendLayout();
			// 
			// m_grpDialog
			// 
			resources.ApplyResources(m_grpDialog, "m_grpDialog");
			m_grpDialog.Controls.Add(m_btnCancel);
			m_grpDialog.Controls.Add(m_btnApply);
			m_grpDialog.Controls.Add(m_dtcTime);
			m_grpDialog.Controls.Add(m_lblDuration);
			m_grpDialog.Cursor = System.Windows.Forms.Cursors.Default;
			m_grpDialog.Name = "m_grpDialog";
			m_grpDialog.TabStop = false;
			// 
			// m_btnCancel
			// 
			resources.ApplyResources(m_btnCancel, "m_btnCancel");
			m_btnCancel.Name = "m_btnCancel";
			m_btnCancel.UseVisualStyleBackColor = true;
			// 
			// m_btnApply
			// 
			resources.ApplyResources(m_btnApply, "m_btnApply");
			m_btnApply.Name = "m_btnApply";
			m_btnApply.UseVisualStyleBackColor = true;
			// 
			// m_dtcTime
			// 
			resources.ApplyResources(m_dtcTime, "m_dtcTime");
			m_dtcTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			DateTime dateTime1 = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
			m_dtcTime.MinDate = dateTime1;
			m_dtcTime.Name = "m_dtcTime";
			m_dtcTime.ShowUpDown = true;
			// 
			// m_lblDuration
			// 
			resources.ApplyResources(m_lblDuration, "m_lblDuration");
			m_lblDuration.Name = "m_lblDuration";
			// 
			// MacroPause
			// 
			resources.ApplyResources(this, "$this");
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(m_grpDialog);
			Name = "MacroPause";
			m_grpDialog.ResumeLayout(false);
			ResumeLayout(false);

		}

		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing) {
			if(disposing) {
				// The finally makes base disposal run even when disposing the components container
				// throws.
				try {
					if(components != null) 
					{
						components.Dispose();
					}
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				base.Dispose(false);
			}
		}
	}

}

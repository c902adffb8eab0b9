/*
 * Modal dialog that asks for the name of a new bookmark query. OK accepts any text except an empty
 * string and closes the dialog with DialogResult.OK. Enter in the text box clicks OK, so it goes
 * through the same check. Cancel closes with DialogResult.Cancel, and the caller reads the name
 * through NewQueryName.
 */
using System;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase
{
    /// <summary>
    /// Represent a dialaog to input the name of a new bookmark query
    /// </summary>
    public class CqwNewBookmarkQueryInput : VelverioWinForm
    {
        public CqwNewBookmarkQueryInput (VelverioAttributes hAttributes,
                                         string        strDlgDescription)
                                        : base(hAttributes)
        {
            // bOk is set only after setup finishes. If InitializeComponent or SetDialogHeader
            // throws, the finally block disposes the half-built form and the exception still
            // reaches the caller.
            bool bOk = false;

            try
            {
                InitializeComponent();
                
                SetDialogHeader(CqwStringTable.LoadString("IDS_NEW_QUERY"), 
                                strDlgDescription);

                bOk = true;
            }
            finally
            {
                if (!bOk)
                {
                    base.Dispose(true);
                }
            }

        }


        // Access params
        public string NewQueryName
        {
            get
            {
                // Returns the text as typed, without trimming, so a name made only of spaces comes
                // through unchanged.
                return m_TextBoxQueryName.Text;
            }
        }

        #region Designed Code
        private System.ComponentModel.Container components;
        private System.Windows.Forms.GroupBox      m_grpQueryName;
        private VelverioShadeButton                     m_btnOk;
        private VelverioShadeButton                     m_btnCancel;
        private System.Windows.Forms.TextBox       m_TextBoxQueryName;
        
        /// <summary>
        /// With disposing true, __Dispose runs and base.Dispose(true) follows in finally even if it
        /// throws. The finalizer path calls only the base.
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.__Dispose();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        void __Dispose()
        {
            if (components != null)
            {
                IDisposable d = components as IDisposable;
                if (d != null)
                {
                    d.Dispose();
                }
            }
        }

        private void OnButtonOk(object sender, System.EventArgs e)
        {
            // Only an exactly empty string is refused; "  " passes. On refusal a message box is
            // shown and the dialog stays open, because DialogResult is not set.
            if (m_TextBoxQueryName.Text == "")
            {
                VelverioMsgBox.Show(
                    CqwStringTable.LoadString("IDS_QUERY_NAME_EMPTY"), 
                    CqwStringTable.LoadString("IDS_NEW_QUERY"), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Exclamation, 
                    this);
                return;
            }

            // Setting DialogResult on a modal form closes it and returns this value from
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void OnButtonCancel(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// if the user press 'Enter' key => Select 'OK' button
        /// </summary>

        void OnTextBoxKeyDown(object sender, KeyEventArgs e)
        {
            // PerformClick runs OnButtonOk, so Enter gets the same empty-name check as a mouse
            // click.
            if (e.KeyCode == Keys.Return)
            {
                m_btnOk.PerformClick();
            }
        }


        /// <summary>
        /// Builds the group box, text box and two buttons, applies resource layout by name, and
        /// wires KeyDown plus both Click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CqwNewBookmarkQueryInput));
            this.m_grpQueryName = new System.Windows.Forms.GroupBox();
            this.m_TextBoxQueryName = new System.Windows.Forms.TextBox();
            this.m_btnOk = new WinFormEx.VelverioShadeButton();
            this.m_btnCancel = new WinFormEx.VelverioShadeButton();
            this.m_grpQueryName.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpQueryName
            // 
            this.m_grpQueryName.Controls.Add(this.m_TextBoxQueryName);
            resources.ApplyResources(this.m_grpQueryName, "m_grpQueryName");
            this.m_grpQueryName.Name = "m_grpQueryName";
            this.m_grpQueryName.TabStop = false;
            // 
            // m_TextBoxQueryName
            // 
            resources.ApplyResources(this.m_TextBoxQueryName, "m_TextBoxQueryName");
            this.m_TextBoxQueryName.Name = "m_TextBoxQueryName";
            this.m_TextBoxQueryName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnTextBoxKeyDown);
            // 
            // m_btnOk
            // 
            resources.ApplyResources(this.m_btnOk, "m_btnOk");
            this.m_btnOk.Name = "m_btnOk";
            this.m_btnOk.UseVisualStyleBackColor = true;
            this.m_btnOk.Click += new System.EventHandler(this.OnButtonOk);
            // 
            // m_btnCancel
            // 
            resources.ApplyResources(this.m_btnCancel, "m_btnCancel");
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new System.EventHandler(this.OnButtonCancel);
            // 
            // CqwNewBookmarkQueryInput
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOk);
            this.Controls.Add(this.m_grpQueryName);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CqwNewBookmarkQueryInput";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.m_grpQueryName.ResumeLayout(false);
            this.m_grpQueryName.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}

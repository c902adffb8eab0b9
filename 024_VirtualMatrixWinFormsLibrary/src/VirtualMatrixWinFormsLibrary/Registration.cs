/*
 * A fixed-size registration dialog collects company, user, address and phone details plus a
 * license key split across six text boxes, and validates them. The KeyDown filter lets the key
 * fields accept only hexadecimal digits and editing keys, and the KeyUp handler moves focus on
 * once a field holds four characters. Pressing Ctrl+V with a 24-character clipboard text fills all
 * six fields at once, four characters each. Printing is limited to one page, and disposal releases
 * the designer components before the base form.
 */
namespace VirtualMatrixWinFormsLibrary
{
    using ApiWinFormsBase;
    using static CqwPrinter;
    using LorraVel.ManagedUtil;
    using System;
    using System.ComponentModel;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;
    using System.Runtime.Versioning;
    using System.Security.Principal;
    using System.Windows.Forms;
    using WinFormEx;

    public partial class Registration : CqwSettings, IPrinter
    {
        /// <summary>
        /// Releases the designer component container. It is called only from Dispose when disposing
        /// is true, and a null container is skipped.
        /// </summary>
        private void sow()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        /// <summary>
        /// Both the minimum and maximum page are set to 1, so a print job always covers exactly one
        /// page.
        /// </summary>
        public virtual void OnBeginPrinting(PrintInfo printerInfo)
        {
            printerInfo.SetMinPage(1);
            printerInfo.SetMaxPage(1);
        }

        /// <summary>
        /// Nothing needs undoing after printing, so this hook is empty and stays virtual for
        /// derived forms.
        /// </summary>
        public virtual void OnEndPrinting(PrintInfo printerInfo)
        {
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure, showing one warning
        /// and returning false. For example, an empty company name reports only that, even if the
        /// phone is also too long. Company and user names need 1 to 49 characters (0x31). Address
        /// may be empty but may not exceed 49 characters, and phone may be empty but may not exceed
        /// 19 (0x13).
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected override bool IsValidData()
        {
            if (this.txtCompanyName.Text.Length == 0)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_MUST_ENTER_COMPANY_NAME"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            if (this.txtCompanyName.Text.Length > 0x31)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_COMPANY_NAME_EXCEED_49_CHAR"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            if (this.txtUserName.Text.Length == 0)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_MUST_ENTER_USER_NAME"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            if (this.txtUserName.Text.Length > 0x31)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_USER_NAME_EXCEED"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            if (this.txtAddress.Text.Length > 0x31)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_ADDRESS_EXCEED"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            if (this.txtPhone.Text.Length > 0x13)
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_PHONE_NUMBER_EXCEED"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            // Here each of the six key fields only has to be non-empty; this method does not check
            // their length of four.
            if ((((this.txtRegKey1.TextLength == 0) || (this.txtRegKey2.TextLength == 0)) || ((this.txtRegKey3.TextLength == 0) || (this.txtRegKey4.TextLength == 0))) || ((this.txtRegKey5.TextLength == 0) || (this.txtRegKey6.TextLength == 0)))
            {
                VelverioMsgBox.Show(StringTable.LoadString("IDS_MUST_FILL_ALL_LICENSE_FIELEDS"), StringTable.LoadString("IDS_REGISTRATION"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, this);
                return false;
            }
            return true;
        }

        /// <summary>
        /// KeyUp handler for key fields 1 to 5; field 6 has none because it is last. If Ctrl+V was
        /// released with 24 characters on the clipboard, KeyDown has already spread them over all
        /// six fields, so focus leaves the key group for label8.
        /// </summary>
        private void SetFocuseNextLicenseEdit(object sender, KeyEventArgs e)
        {
            string str = null;
            str = Clipboard.GetText();
            if (((e.KeyValue == 0x56) && e.Control) && (str.Length == 0x18))
            {
                this.label8.Focus();
            }
            else
            {
                // Otherwise focus advances only from the focused field, and only when that field
                // holds exactly four characters. For example, typing the fourth character in field
                // 2 moves focus to field 3.
                if (this.txtRegKey1.Focused && (this.txtRegKey1.TextLength == 4))
                {
                    this.txtRegKey2.Focus();
                    return;
                }
                if (this.txtRegKey2.Focused && (this.txtRegKey2.TextLength == 4))
                {
                    this.txtRegKey3.Focus();
                    return;
                }
                if (this.txtRegKey3.Focused && (this.txtRegKey3.TextLength == 4))
                {
                    this.txtRegKey4.Focus();
                    return;
                }
                if (this.txtRegKey4.Focused && (this.txtRegKey4.TextLength == 4))
                {
                    this.txtRegKey5.Focus();
                    return;
                }
                if (this.txtRegKey5.Focused && (this.txtRegKey5.TextLength == 4))
                {
                    this.txtRegKey6.Focus();
                }
            }
        }

        /// <summary>
        /// Each button is built from whatever m_hAttributes holds when this runs. Layout of the
        /// form and its group boxes stays suspended until every control is added and its resources
        /// applied. Key fields 1 to 5 get both the KeyDown filter and the KeyUp focus handler,
        /// while field 6 gets only the filter.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Registration));
            this.lblDialogInstruction = new Label();
            this.groupBox1 = new GroupBox();
            this.txtPhone = new TextBox();
            this.txtAddress = new TextBox();
            this.txtUserName = new TextBox();
            this.txtCompanyName = new TextBox();
            this.lblPhone = new Label();
            this.lblAddress = new Label();
            this.lblUserName = new Label();
            this.lblCompanyName = new Label();
            this.groupBoxRegistrationDetailes = new GroupBox();
            this.txtRegKey6 = new TextBox();
            this.txtRegKey5 = new TextBox();
            this.txtRegKey4 = new TextBox();
            this.txtRegKey3 = new TextBox();
            this.txtRegKey2 = new TextBox();
            this.txtRegKey1 = new TextBox();
            this.txtUserCode2 = new TextBox();
            this.txtUserCode1 = new TextBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.txtHDSerial = new Label();
            this.txtMacAddress = new Label();
            this.txtWindowVersion = new Label();
            this.txtComputerName = new Label();
            this.label8 = new Label();
            this.label7 = new Label();
            this.label6 = new Label();
            this.label5 = new Label();
            this.groupBox3 = new GroupBox();
            this.txtLicenseType = new Label();
            this.btnRegister = new VelverioShadeButton(this.m_hAttributes);
            this.btnPrint = new VelverioShadeButton(this.m_hAttributes);
            this.btnClose = new VelverioShadeButton(this.m_hAttributes);
            this.groupBox1.SuspendLayout();
            this.groupBoxRegistrationDetailes.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            base.SuspendLayout();
            resources.ApplyResources(this.lblDialogInstruction, "lblDialogInstruction");
            this.lblDialogInstruction.Name = "lblDialogInstruction";
            this.groupBox1.Controls.Add(this.txtPhone);
            this.groupBox1.Controls.Add(this.txtAddress);
            this.groupBox1.Controls.Add(this.txtUserName);
            this.groupBox1.Controls.Add(this.txtCompanyName);
            this.groupBox1.Controls.Add(this.lblPhone);
            this.groupBox1.Controls.Add(this.lblAddress);
            this.groupBox1.Controls.Add(this.lblUserName);
            this.groupBox1.Controls.Add(this.lblCompanyName);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            resources.ApplyResources(this.txtPhone, "txtPhone");
            this.txtPhone.Name = "txtPhone";
            resources.ApplyResources(this.txtAddress, "txtAddress");
            this.txtAddress.Name = "txtAddress";
            resources.ApplyResources(this.txtUserName, "txtUserName");
            this.txtUserName.Name = "txtUserName";
            resources.ApplyResources(this.txtCompanyName, "txtCompanyName");
            this.txtCompanyName.Name = "txtCompanyName";
            resources.ApplyResources(this.lblPhone, "lblPhone");
            this.lblPhone.Name = "lblPhone";
            resources.ApplyResources(this.lblAddress, "lblAddress");
            this.lblAddress.Name = "lblAddress";
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.Name = "lblUserName";
            resources.ApplyResources(this.lblCompanyName, "lblCompanyName");
            this.lblCompanyName.Name = "lblCompanyName";
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtRegKey6);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtRegKey5);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtRegKey4);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtRegKey3);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtRegKey2);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtRegKey1);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtUserCode2);
            this.groupBoxRegistrationDetailes.Controls.Add(this.txtUserCode1);
            this.groupBoxRegistrationDetailes.Controls.Add(this.label3);
            this.groupBoxRegistrationDetailes.Controls.Add(this.label2);
            this.groupBoxRegistrationDetailes.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBoxRegistrationDetailes, "groupBoxRegistrationDetailes");
            this.groupBoxRegistrationDetailes.Name = "groupBoxRegistrationDetailes";
            this.groupBoxRegistrationDetailes.TabStop = false;
            resources.ApplyResources(this.txtRegKey6, "txtRegKey6");
            this.txtRegKey6.Name = "txtRegKey6";
            this.txtRegKey6.KeyDown += new KeyEventHandler(this.EventHandler_OnKeyDown);
            resources.ApplyResources(this.txtRegKey5, "txtRegKey5");
            this.txtRegKey5.Name = "txtRegKey5";
            this.txtRegKey5.KeyUp += new KeyEventHandler(this.SetFocuseNextLicenseEdit);
            this.txtRegKey5.KeyDown += new KeyEventHandler(this.EventHandler_OnKeyDown);
            resources.ApplyResources(this.txtRegKey4, "txtRegKey4");
            this.txtRegKey4.Name = "txtRegKey4";
            this.txtRegKey4.KeyUp += new KeyEventHandler(this.SetFocuseNextLicenseEdit);
            this.txtRegKey4.KeyDown += new KeyEventHandler(this.EventHandler_OnKeyDown);
            resources.ApplyResources(this.txtRegKey3, "txtRegKey3");
            this.txtRegKey3.Name = "txtRegKey3";
            this.txtRegKey3.KeyUp += new KeyEventHandler(this.SetFocuseNextLicenseEdit);
            this.txtRegKey3.KeyDown += new KeyEventHandler(this.EventHandler_OnKeyDown);
            resources.ApplyResources(this.txtRegKey2, "txtRegKey2");
            this.txtRegKey2.Name = "txtRegKey2";
            this.txtRegKey2.KeyUp += new KeyEventHandler(this.SetFocuseNextLicenseEdit);
            this.txtRegKey2.KeyDown += new KeyEventHandler(this.EventHandler_OnKeyDown);
            resources.ApplyResources(this.txtRegKey1, "txtRegKey1");
            this.txtRegKey1.Name = "txtRegKey1";
            this.txtRegKey1.KeyUp += new KeyEventHandler(this.SetFocuseNextLicenseEdit);
            this.txtRegKey1.KeyDown += new KeyEventHandler(this.EventHandler_OnKeyDown);
            resources.ApplyResources(this.txtUserCode2, "txtUserCode2");
            this.txtUserCode2.Name = "txtUserCode2";
            this.txtUserCode2.ReadOnly = true;
            resources.ApplyResources(this.txtUserCode1, "txtUserCode1");
            this.txtUserCode1.Name = "txtUserCode1";
            this.txtUserCode1.ReadOnly = true;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.groupBox2.Controls.Add(this.txtHDSerial);
            this.groupBox2.Controls.Add(this.txtMacAddress);
            this.groupBox2.Controls.Add(this.txtWindowVersion);
            this.groupBox2.Controls.Add(this.txtComputerName);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label5);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.txtHDSerial.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtHDSerial, "txtHDSerial");
            this.txtHDSerial.Name = "txtHDSerial";
            this.txtMacAddress.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtMacAddress, "txtMacAddress");
            this.txtMacAddress.Name = "txtMacAddress";
            this.txtWindowVersion.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtWindowVersion, "txtWindowVersion");
            this.txtWindowVersion.Name = "txtWindowVersion";
            this.txtComputerName.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtComputerName, "txtComputerName");
            this.txtComputerName.Name = "txtComputerName";
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            this.groupBox3.Controls.Add(this.txtLicenseType);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            this.txtLicenseType.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.txtLicenseType, "txtLicenseType");
            this.txtLicenseType.Name = "txtLicenseType";
            resources.ApplyResources(this.btnRegister, "btnRegister");
            this.btnRegister.Name = "btnRegister";
            this.btnRegister.UseVisualStyleBackColor = true;
            this.btnRegister.Click += new EventHandler(this.OnRegister);
            resources.ApplyResources(this.btnPrint, "btnPrint");
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new EventHandler(this.OnPrint);
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.OnClose);
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ControlBox = false;
            base.Controls.Add(this.btnClose);
            base.Controls.Add(this.btnPrint);
            base.Controls.Add(this.btnRegister);
            base.Controls.Add(this.groupBox3);
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBoxRegistrationDetailes);
            base.Controls.Add(this.groupBox1);
            base.Controls.Add(this.lblDialogInstruction);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Name = "Registration";
            base.ShowInTaskbar = false;
            this.Load += new EventHandler(this.OnRegistrationLoad);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBoxRegistrationDetailes.ResumeLayout(false);
            this.groupBoxRegistrationDetailes.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// KeyDown filter shared by the six key fields. Any key pressed together with Shift is
        /// rejected outright.
        /// </summary>
        private void EventHandler_OnKeyDown(object sender, KeyEventArgs e)
        {
            string str = null;
            if (e.Shift)
            {
                e.SuppressKeyPress = true;
            }
            else
            {
                switch (e.KeyValue)
                {
                    // The allowed keys are Backspace, Home, Left, Right, Delete, top-row digits 0
                    // to 9, letters A to F and keypad digits 0 to 9. They fall through to clear
                    // SuppressKeyPress.
                    case 8:
                    case 0x24:
                    case 0x25:
                    case 0x27:
                    case 0x2e:
                    case 0x30:
                    case 0x31:
                    case 0x32:
                    case 0x33:
                    case 0x34:
                    case 0x35:
                    case 0x36:
                    case 0x37:
                    case 0x38:
                    case 0x39:
                    case 0x41:
                    case 0x42:
                    case 0x43:
                    case 0x44:
                    case 0x45:
                    case 0x46:
                    case 0x60:
                    case 0x61:
                    case 0x62:
                    case 0x63:
                    case 0x64:
                    case 0x65:
                    case 0x66:
                    case 0x67:
                    case 0x68:
                    case 0x69:
                        break;

                    // V without Ctrl is rejected like any letter outside A to F. With Ctrl, a
                    // 4-character clipboard goes through the normal paste. A 24-character
                    // clipboard is cut at offsets 0, 4, 8, 12, 16 and 20, and each piece is stored
                    // in its m_strRegKey field and shown in its box. Any other length returns
                    // without touching SuppressKeyPress.
                    case 0x56:
                        if (!e.Control)
                        {
                            e.SuppressKeyPress = true;
                            return;
                        }
                        str = Clipboard.GetText();
                        if (str.Length != 4)
                        {
                            if (str.Length != 0x18)
                            {
                                return;
                            }
                            this.m_strRegKey1 = str.Substring(0, 4);
                            this.txtRegKey1.Text = this.m_strRegKey1;
                            this.m_strRegKey2 = str.Substring(4, 4);
                            this.txtRegKey2.Text = this.m_strRegKey2;
                            this.m_strRegKey3 = str.Substring(8, 4);
                            this.txtRegKey3.Text = this.m_strRegKey3;
                            this.m_strRegKey4 = str.Substring(12, 4);
                            this.txtRegKey4.Text = this.m_strRegKey4;
                            this.m_strRegKey5 = str.Substring(0x10, 4);
                            this.txtRegKey5.Text = this.m_strRegKey5;
                            this.m_strRegKey6 = str.Substring(20, 4);
                            this.txtRegKey6.Text = this.m_strRegKey6;
                        }
                        break;

                    // Every other key, such as G or the Up arrow, is swallowed so nothing reaches
                    // the field.
                    default:
                        e.SuppressKeyPress = true;
                        return;
                }
                e.SuppressKeyPress = false;
            }
        }

        /// <summary>
        /// When disposing, the components are released first, and the finally block makes sure
        /// base.Dispose(true) still runs if that throws. The finalizer path passes false straight
        /// to the base.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (!disposing)
            {
                base.Dispose(false);
            }
            else
            {
                try
                {
                    this.sow();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
        }
    }
}

/*
 * Builds the form's layout. It creates each control, nests them in group boxes, loads text and
 * geometry from the form's resources and attaches the event handlers from the modes-and-handlers
 * part. The comm and network groups sit inside m_grpControlInformation, so disabling that group
 * also disables them.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using WinFormEx;

#endregion

namespace VirtualMatrixWinFormsLibrary {
    partial class ControlSettings {
        partial class SControlSettings {
            
        }

        class SControlID {
            
        }

        partial class SComboControl {
            

            /// <summary>
            /// Makes a ComboBox holding these objects show controlName as the item text.
            /// </summary>
            public override string ToString() {
                return controlName;
            }


        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Layout is suspended on each container before properties are set and resumed at the end,
        /// so the form is laid out once. ApplyResources reads each control's settings from resource
        /// keys named after its field, and uses "$this" for the form itself.
        /// </summary>
        private unsafe void InitializeComponent() {
            var checkBoxResource = new ComponentResourceManager(typeof(ControlSettings));
            m_grpInstalledControls = new GroupBox();
            m_listControls = new VelverioReportCtrl();
            m_grpControlButtons = new GroupBox();
            m_chkDeleteControl = new VelverioCheckBox();
            m_chkEditControl = new VelverioCheckBox();
            m_chkAddControl = new VelverioCheckBox();
            m_btnClose = new VelverioShadeButton();
            m_chkActivateAuto = new VelverioCheckBox();
            m_btnUndo = new VelverioShadeButton();
            m_btnSave = new VelverioShadeButton();
            m_grpSelectInterface = new GroupBox();
            m_radioNetworkInterface = new RadioButton();
            m_radioComInterface = new RadioButton();
            m_grpControlInformation = new GroupBox();
            m_grpNetworkInfo = new GroupBox();
            m_IpControl = new VelverioIpControl();
            m_lblServerIp = new Label();
            m_txtPortNumber = new TextBox();
            m_lblNetPort = new Label();
            m_radioNetClient = new RadioButton();
            m_radioNetServer = new RadioButton();
            m_grpCommInfo = new GroupBox();
            m_lblPortNumber = new Label();
            m_comboBaudRate = new ComboBox();
            m_comboPorts = new ComboBox();
            m_lblBaudRate = new Label();
            m_lblInternalComAddress = new Label();
            m_comboInternalCOM = new ComboBox();
            m_txtControlVersion = new TextBox();
            m_lblControlVer = new Label();
            m_grpAutoStart = new GroupBox();
            m_comboControls = new ComboBox();
            m_lblControlDriver = new Label();
            m_grpInformationButtons = new GroupBox();
            m_grpInstalledControls.SuspendLayout();
            m_grpControlButtons.SuspendLayout();
            m_grpSelectInterface.SuspendLayout();
            m_grpControlInformation.SuspendLayout();
            m_grpNetworkInfo.SuspendLayout();
            m_grpCommInfo.SuspendLayout();
            m_grpAutoStart.SuspendLayout();
            m_grpInformationButtons.SuspendLayout();
            SuspendLayout();
            // 
            // m_grpInstalledControls
            // 
            m_grpInstalledControls.Controls.Add(m_listControls);
            checkBoxResource.ApplyResources(m_grpInstalledControls, "m_grpInstalledControls");
            m_grpInstalledControls.Name = "m_grpInstalledControls";
            m_grpInstalledControls.TabStop = false;
            // 
            // m_listControls
            // 
            m_listControls.FullRowSelect = true;
            m_listControls.GridLines = true;
            m_listControls.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            m_listControls.HideSelection = false;
            checkBoxResource.ApplyResources(m_listControls, "m_listControls");
            m_listControls.MaxLabelEditLength = 256;
            m_listControls.Name = "m_listControls";
            m_listControls.OwnerDraw = true;
            m_listControls.UseCompatibleStateImageBehavior = false;
            m_listControls.View = View.Details;
            m_listControls.MouseDoubleClick += OnListDoubleClick;
            m_listControls.SelectedIndexChanged += OnControlSelectedIndexChanged;
            // 
            // m_grpControlButtons
            // 
            m_grpControlButtons.Controls.Add(m_chkDeleteControl);
            m_grpControlButtons.Controls.Add(m_chkEditControl);
            m_grpControlButtons.Controls.Add(m_chkAddControl);
            m_grpControlButtons.Controls.Add(m_btnClose);
            checkBoxResource.ApplyResources(m_grpControlButtons, "m_grpControlButtons");
            m_grpControlButtons.Name = "m_grpControlButtons";
            m_grpControlButtons.TabStop = false;
            // 
            // m_chkDeleteControl
            // 
            checkBoxResource.ApplyResources(m_chkDeleteControl, "m_chkDeleteControl");
            m_chkDeleteControl.Name = "m_chkDeleteControl";
            m_chkDeleteControl.UseVisualStyleBackColor = true;
            m_chkDeleteControl.Click += OnButtonDeleteControl;
            // 
            // m_chkEditControl
            // 
            checkBoxResource.ApplyResources(m_chkEditControl, "m_chkEditControl");
            m_chkEditControl.Name = "m_chkEditControl";
            m_chkEditControl.UseVisualStyleBackColor = true;
            m_chkEditControl.Click += OnButtonEditControl;
            // 
            // m_chkAddControl
            // 
            checkBoxResource.ApplyResources(m_chkAddControl, "m_chkAddControl");
            m_chkAddControl.Name = "m_chkAddControl";
            m_chkAddControl.UseVisualStyleBackColor = true;
            m_chkAddControl.Click += OnButtonAddControl;
            // 
            // m_btnClose
            // 
            checkBoxResource.ApplyResources(m_btnClose, "m_btnClose");
            m_btnClose.Name = "m_btnClose";
            m_btnClose.UseVisualStyleBackColor = true;
            m_btnClose.Click += OnButtonClose;
            // 
            // m_chkActivateAuto
            // 
            checkBoxResource.ApplyResources(m_chkActivateAuto, "m_chkActivateAuto");
            m_chkActivateAuto.Name = "m_chkActivateAuto";
            m_chkActivateAuto.UseVisualStyleBackColor = true;
            m_chkActivateAuto.Click += OnAutoStartClick;
            // 
            // m_btnUndo
            // 
            checkBoxResource.ApplyResources(m_btnUndo, "m_btnUndo");
            m_btnUndo.Name = "m_btnUndo";
            m_btnUndo.UseVisualStyleBackColor = true;
            m_btnUndo.Click += OnButtonUndo;
            // 
            // m_btnSave
            // 
            checkBoxResource.ApplyResources(m_btnSave, "m_btnSave");
            m_btnSave.Name = "m_btnSave";
            m_btnSave.UseVisualStyleBackColor = true;
            m_btnSave.Click += OnButtonSave;
            // 
            // m_grpSelectInterface
            // 
            m_grpSelectInterface.Controls.Add(m_radioNetworkInterface);
            m_grpSelectInterface.Controls.Add(m_radioComInterface);
            checkBoxResource.ApplyResources(m_grpSelectInterface, "m_grpSelectInterface");
            m_grpSelectInterface.Name = "m_grpSelectInterface";
            m_grpSelectInterface.TabStop = false;
            // 
            // m_radioNetworkInterface
            // 
            checkBoxResource.ApplyResources(m_radioNetworkInterface, "m_radioNetworkInterface");
            m_radioNetworkInterface.Name = "m_radioNetworkInterface";
            m_radioNetworkInterface.TabStop = true;
            m_radioNetworkInterface.UseVisualStyleBackColor = true;
            m_radioNetworkInterface.Click += OnRadioNetworkInterface;
            // 
            // m_radioComInterface
            // 
            checkBoxResource.ApplyResources(m_radioComInterface, "m_radioComInterface");
            m_radioComInterface.Name = "m_radioComInterface";
            m_radioComInterface.TabStop = true;
            m_radioComInterface.UseVisualStyleBackColor = true;
            m_radioComInterface.Click += OnRadioCommInterface;
            // 
            // m_grpControlInformation
            // 
            m_grpControlInformation.Controls.Add(m_grpNetworkInfo);
            m_grpControlInformation.Controls.Add(m_grpCommInfo);
            m_grpControlInformation.Controls.Add(m_txtControlVersion);
            m_grpControlInformation.Controls.Add(m_lblControlVer);
            m_grpControlInformation.Controls.Add(m_grpAutoStart);
            m_grpControlInformation.Controls.Add(m_comboControls);
            m_grpControlInformation.Controls.Add(m_lblControlDriver);
            checkBoxResource.ApplyResources(m_grpControlInformation, "m_grpControlInformation");
            m_grpControlInformation.Name = "m_grpControlInformation";
            m_grpControlInformation.TabStop = false;
            // 
            // m_grpNetworkInfo
            // 
            m_grpNetworkInfo.Controls.Add(m_IpControl);
            m_grpNetworkInfo.Controls.Add(m_lblServerIp);
            m_grpNetworkInfo.Controls.Add(m_txtPortNumber);
            m_grpNetworkInfo.Controls.Add(m_lblNetPort);
            m_grpNetworkInfo.Controls.Add(m_radioNetClient);
            m_grpNetworkInfo.Controls.Add(m_radioNetServer);
            checkBoxResource.ApplyResources(m_grpNetworkInfo, "m_grpNetworkInfo");
            m_grpNetworkInfo.Name = "m_grpNetworkInfo";
            m_grpNetworkInfo.TabStop = false;
            // 
            // m_IpControl
            // 
            m_IpControl.BorderStyle = BorderStyle.Fixed3D;
            checkBoxResource.ApplyResources(m_IpControl, "m_IpControl");
            m_IpControl.Name = "m_IpControl";
            // 
            // m_lblServerIp
            // 
            checkBoxResource.ApplyResources(m_lblServerIp, "m_lblServerIp");
            m_lblServerIp.Name = "m_lblServerIp";
            // 
            // m_txtPortNumber
            // 
            checkBoxResource.ApplyResources(m_txtPortNumber, "m_txtPortNumber");
            m_txtPortNumber.Name = "m_txtPortNumber";
            m_txtPortNumber.TextChanged += OnPortNumberChange;
            m_txtPortNumber.KeyPress += OnPortNumberKeyPress;
            // 
            // m_lblNetPort
            // 
            checkBoxResource.ApplyResources(m_lblNetPort, "m_lblNetPort");
            m_lblNetPort.Name = "m_lblNetPort";
            // 
            // m_radioNetClient
            // 
            checkBoxResource.ApplyResources(m_radioNetClient, "m_radioNetClient");
            m_radioNetClient.Name = "m_radioNetClient";
            m_radioNetClient.TabStop = true;
            m_radioNetClient.UseVisualStyleBackColor = true;
            m_radioNetClient.Click += OnRadioNetworkClient;
            // 
            // m_radioNetServer
            // 
            checkBoxResource.ApplyResources(m_radioNetServer, "m_radioNetServer");
            m_radioNetServer.Name = "m_radioNetServer";
            m_radioNetServer.TabStop = true;
            m_radioNetServer.UseVisualStyleBackColor = true;
            m_radioNetServer.Click += OnRadioNetworkServer;
            // 
            // m_grpCommInfo
            // 
            m_grpCommInfo.Controls.Add(m_lblPortNumber);
            m_grpCommInfo.Controls.Add(m_comboBaudRate);
            m_grpCommInfo.Controls.Add(m_comboPorts); 
            m_grpCommInfo.Controls.Add(m_lblBaudRate);
            m_grpCommInfo.Controls.Add(m_lblInternalComAddress);
            m_grpCommInfo.Controls.Add(m_comboInternalCOM);
            checkBoxResource.ApplyResources(m_grpCommInfo, "m_grpCommInfo");
            m_grpCommInfo.Name = "m_grpCommInfo";
            m_grpCommInfo.TabStop = false;
            // 
            // m_lblPortNumber
            // 
            checkBoxResource.ApplyResources(m_lblPortNumber, "m_lblPortNumber");
            m_lblPortNumber.Name = "m_lblPortNumber";
            // 
            // m_comboBaudRate
            // 
            m_comboBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            checkBoxResource.ApplyResources(m_comboBaudRate, "m_comboBaudRate");
            m_comboBaudRate.Name = "m_comboBaudRate";
            m_comboBaudRate.SelectedIndexChanged += OnBaudRateSelectionChanged;
            m_comboBaudRate.KeyDown += OnComboKeyDown;
            // 
            // m_comboPorts
            // 
            checkBoxResource.ApplyResources(m_comboPorts, "m_comboPorts");
            m_comboPorts.Name = "m_comboPorts";
            m_comboPorts.SelectedIndexChanged += OnPortNumberSelectionChanged;
            m_comboPorts.KeyDown += OnComboKeyDown;
            // 
            // m_lblBaudRate
            // 
            checkBoxResource.ApplyResources(m_lblBaudRate, "m_lblBaudRate");
            m_lblBaudRate.Name = "m_lblBaudRate";
            // 
            // m_lblInternalComAddress
            // 
            checkBoxResource.ApplyResources(m_lblInternalComAddress, "m_lblInternalComAddress");
            m_lblInternalComAddress.Name = "m_lblInternalComAddress";
            // 
            // m_comboInternalCOM
            // 
            m_comboInternalCOM.DropDownStyle = ComboBoxStyle.DropDownList;
            checkBoxResource.ApplyResources(m_comboInternalCOM, "m_comboInternalCOM");
            m_comboInternalCOM.Name = "m_comboInternalCOM";
            m_comboInternalCOM.SelectedIndexChanged += OnCOMAddressSelectionChanged;
            m_comboInternalCOM.KeyDown += OnComboKeyDown;
            // 
            // m_txtControlVersion
            // 
            checkBoxResource.ApplyResources(m_txtControlVersion, "m_txtControlVersion");
            m_txtControlVersion.Name = "m_txtControlVersion";
            // 
            // m_lblControlVer
            // 
            checkBoxResource.ApplyResources(m_lblControlVer, "m_lblControlVer");
            m_lblControlVer.Name = "m_lblControlVer";
            // 
            // m_grpAutoStart
            // 
            m_grpAutoStart.Controls.Add(m_chkActivateAuto);
            checkBoxResource.ApplyResources(m_grpAutoStart, "m_grpAutoStart");
            m_grpAutoStart.Name = "m_grpAutoStart";
            m_grpAutoStart.TabStop = false;
            // 
            // m_comboControls
            // 
            m_comboControls.DropDownStyle = ComboBoxStyle.DropDownList;
            checkBoxResource.ApplyResources(m_comboControls, "m_comboControls");
            m_comboControls.Name = "m_comboControls";
            m_comboControls.SelectedIndexChanged += OnControlNameSelectionChanged;
            m_comboControls.KeyDown += OnComboKeyDown;
            // 
            // m_lblControlDriver
            // 
            checkBoxResource.ApplyResources(m_lblControlDriver, "m_lblControlDriver");
            m_lblControlDriver.Name = "m_lblControlDriver";
            // 
            // m_grpInformationButtons
            // 
            m_grpInformationButtons.Controls.Add(m_btnUndo);
            m_grpInformationButtons.Controls.Add(m_btnSave);
            checkBoxResource.ApplyResources(m_grpInformationButtons, "m_grpInformationButtons");
            m_grpInformationButtons.Name = "m_grpInformationButtons";
            m_grpInformationButtons.TabStop = false;
            // 
            // ControlSettings
            // 
            checkBoxResource.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            ControlBox = false;
            Controls.Add(m_grpInformationButtons);
            Controls.Add(m_grpControlInformation);
            Controls.Add(m_grpSelectInterface);
            Controls.Add(m_grpControlButtons);
            Controls.Add(m_grpInstalledControls);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Name = "ControlSettings";
            ShowIcon = false;
            ShowInTaskbar = false;
            Load += ControlSettings_Load;
            m_grpInstalledControls.ResumeLayout(false);
            m_grpControlButtons.ResumeLayout(false);
            m_grpSelectInterface.ResumeLayout(false);
            m_grpSelectInterface.PerformLayout();
            m_grpControlInformation.ResumeLayout(false);
            m_grpControlInformation.PerformLayout();
            m_grpNetworkInfo.ResumeLayout(false);
            m_grpNetworkInfo.PerformLayout();
            m_grpCommInfo.ResumeLayout(false);
            m_grpCommInfo.PerformLayout();
            m_grpAutoStart.ResumeLayout(false);
            m_grpInformationButtons.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private GroupBox m_grpInstalledControls;

        private GroupBox m_grpControlButtons;

        private GroupBox m_grpControlInformation;

        private GroupBox m_grpSelectInterface;

        private GroupBox m_grpCommInfo;

        private GroupBox m_grpNetworkInfo;

        private GroupBox m_grpAutoStart;

        private ComboBox m_comboControls;

        private Label m_lblControlDriver;

        private ComboBox m_comboBaudRate;

        private Label m_lblBaudRate;

        private ComboBox m_comboInternalCOM;

        private Label m_lblInternalComAddress;

        private ComboBox m_comboPorts;

        private TextBox m_txtControlVersion;

        private Label m_lblControlVer;

        private Label m_lblPortNumber;

        private VelverioCheckBox m_chkActivateAuto;

        private VelverioReportCtrl m_listControls;

        private VelverioCheckBox m_chkDeleteControl;

        private VelverioCheckBox m_chkEditControl;

        private VelverioCheckBox m_chkAddControl;

        private VelverioShadeButton m_btnClose;

        private VelverioShadeButton m_btnUndo;

        private VelverioShadeButton m_btnSave;

        private RadioButton m_radioNetworkInterface;

        private RadioButton m_radioComInterface;

        private VelverioIpControl m_IpControl;

        private Label m_lblServerIp;

        private TextBox m_txtPortNumber;

        private Label m_lblNetPort;

        private RadioButton m_radioNetClient;

        private RadioButton m_radioNetServer;

        private GroupBox m_grpInformationButtons;
    }
}

/*
 * Declares the controls of the layout settings form, a CqwSettings subclass; InitializeComponent
 * creates each one, nests it in its group box and hooks its handlers.
 */
using System.Windows.Forms;

using WinFormEx;
using ApiWinFormsBase;
using LorraVel.ManagedUtil;

namespace VirtualMatrixWinFormsLibrary
{
    public partial class LayoutSettingsForm : CqwSettings
    {
        private LayoutSettingsControl settingsControl;
        private VelverioCheckBox m_chkGridToggle;
        private VelverioShadeButton btnDelete;
        private VelverioShadeButton btnOk;
        private VelverioShadeButton btnCancel;
        private CheckBox chkAutoQuadSwitch;
        private CheckBox chkAutoAlarmSwitch;
        private CheckBox chkMonitorForAlarm;
        private CheckBox chkLocalAccess;
        private CheckBox chkAllowStreamOverMacro;
        private CheckBox chkDisplayMonitorName;
        private CheckBox chkDisplayMonitor2ndId;
        /// <summary>
        /// Enabled whenever the comboMonitorsSize selection changes.
        /// </summary>
        private VelverioShadeButton btnApplyDisplay;
        private GroupBox groupRx;
        private CqwSiteTree siteTree;
        private GroupBox grpMonitorDetails;
        /// <summary>
        /// KeyDown suppresses all keys but digits, Backspace, Delete, Enter and left/right; on
        /// leave, empty text clears the id to 0, while zero or an id already used elsewhere is
        /// rejected and the old value restored.
        /// </summary>
        private TextBox txtSecondaryID;
        private GroupBox grpAlarmDisplay;
        private GroupBox grpAutomatic;
        /// <summary>
        /// Only MM_None is always listed; the other modes need a Valnebex site of version 3.0.0 or
        /// later, some 3.1.0.
        /// </summary>
        private ComboBox m_comboChangeMode;
        private TextBox txtMonitorName;
        private Label lblMonitorName;
        private Label lblSecondaryId;
        private Label m_lblShowGrid;
        private GroupBox grpMonitorsDisplaySettings;
        private ComboBox comboMonitorsSize;
        /// <summary>
        /// EnableMonitorDetailsGroupBox skips it and enables it only while settingsControl holds
        /// child controls.
        /// </summary>
        private VelverioShadeButton btnDeleteAll;
    }
}

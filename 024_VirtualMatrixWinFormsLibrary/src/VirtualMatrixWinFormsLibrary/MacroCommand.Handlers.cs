using System;
using System.Windows.Forms;
using LorraVel.ManagedUtil;
using LorraVel.VirtualMatrix;
using WinFormEx;

namespace VirtualMatrixWinFormsLibrary
{
	/// <summary>
	/// The command buttons of the macro (pause, display, record and display, text): each opens its
	/// editor for a new command, inserted before the selected one or else appended; Edit opens the
	/// selected command (or device) in its editor, Add Device adds a device to the selected display,
	/// Delete removes the selection. Apply saves the editor's command (Save* check it), Cancel drops it.
	/// And the checks that a display's devices pass before they are saved.
	/// </summary>
	public partial class MacroCommand
	{
		private void OnPause(object sender, EventArgs e)
		{
			if (!StartNewCommand(m_btnPause))
				return;
			m_macroPause.ClearCommandData();
			ShowEditor(m_macroPause);
		}

		private void OnDisplay(object sender, EventArgs e)
		{
			StartNewDisplay(m_btnDisplay, e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR);
		}

		private void OnRecordDisplay(object sender, EventArgs e)
		{
			StartNewDisplay(m_btnRecordDisplay, e_QS_MacroCmdType.QS_MACROCMD_RECORD);
		}

		private void OnDisplayText(object sender, EventArgs e)
		{
			if (!StartNewCommand(m_btnDisplayText))
				return;
			m_macroDisplayTextOnMonitor.ClearCommandData();
			m_macroDisplayTextOnMonitor.SetCommandType(e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR, m_iCurrentCommand == -1);
			ShowEditor(m_macroDisplayTextOnMonitor);
		}

		private void StartNewDisplay(VelverioCheckBox button, e_QS_MacroCmdType eType)
		{
			if (!StartNewCommand(button))
				return;
			m_macroDisplayOnMonitor.ClearCommandData();
			m_macroDisplayOnMonitor.SetCommandType(eType, m_iCurrentCommand == -1);
			ShowEditor(m_macroDisplayOnMonitor);
		}

		/// <summary>A command appended after an unlimited one would never run: refused.</summary>
		private bool StartNewCommand(VelverioCheckBox button)
		{
			if (m_iCurrentCommand == -1 && IsPreviousCommandUnlimited(m_commandArray.Count))
			{
				VelverioMsgBox.Show(StringTable.LoadString("IDS_MACRO_AFTER_UNLIMITED"), StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm());
				return false;
			}
			m_eEditMode = EditMode.eAddCommand;
			button.Checked = true;
			return true;
		}

		private void ShowEditor(Control editor)
		{
			EnableControls(false);
			m_lblHelp.Text = "";
			editor.Visible = true;
			editor.BringToFront();
		}

		private void OnEdit(object sender, EventArgs e)
		{
			if (m_iCurrentCommand == -1)
				return;
			MacroCmd command = m_commandArray[m_iCurrentCommand] as MacroCmd;
			bool bLast = m_iCurrentCommand == m_commandArray.Count - 1;
			MacroCmdPause pause = command as MacroCmdPause;
			MacroCmdRecordDisplayOnMonitor display = command as MacroCmdRecordDisplayOnMonitor;
			MacroCmdDisplayTextOnMonitor text = command as MacroCmdDisplayTextOnMonitor;
			m_eEditMode = EditMode.eEdit;
			m_btnEdit.Checked = true;
			if (pause != null)
			{
				m_macroPause.SetCommandData(pause);
				ShowEditor(m_macroPause);
			}
			else if (display != null && m_iCurrentSubCommand != -1)
			{
				m_macroDisplayOnMonitor.ClearCommandData();
				m_macroDisplayOnMonitor.SetCommandType(display.eType, bLast);
				m_macroDisplayOnMonitor.SetCommandData(display, display.deviceList[m_iCurrentSubCommand] as DisplayOnMonitor);
				ShowEditor(m_macroDisplayOnMonitor);
			}
			else if (text != null)
			{
				m_macroDisplayTextOnMonitor.ClearCommandData();
				m_macroDisplayTextOnMonitor.SetCommandType(text.eType, bLast);
				m_macroDisplayTextOnMonitor.SetCommandData(text);
				ShowEditor(m_macroDisplayTextOnMonitor);
			}
			else
			{
				m_eEditMode = EditMode.eNone;
				m_btnEdit.Checked = false;
			}
		}

		private void OnAddDevice(object sender, EventArgs e)
		{
			MacroCmdRecordDisplayOnMonitor display = m_iCurrentCommand == -1 ? null : m_commandArray[m_iCurrentCommand] as MacroCmdRecordDisplayOnMonitor;
			if (display == null)
				return;
			m_eEditMode = EditMode.eAddSubCommand;
			m_btnAddDevice.Checked = true;
			m_macroDisplayOnMonitor.ClearCommandData();
			m_macroDisplayOnMonitor.SetCommandType(display.eType, m_iCurrentCommand == m_commandArray.Count - 1);
			m_macroDisplayOnMonitor.SetCommandData(display, null);
			ShowEditor(m_macroDisplayOnMonitor);
		}

		/// <summary>Deletes the selected device of a display (the display goes with its last device) or the selected command.</summary>
		private void OnDelete(object sender, EventArgs e)
		{
			if (m_iCurrentCommand == -1)
				return;
			MacroCmd command = m_commandArray[m_iCurrentCommand] as MacroCmd;
			MacroCmdRecordDisplayOnMonitor display = command as MacroCmdRecordDisplayOnMonitor;
			TreeNode node = FindTreeNode(command);
			if (display != null && m_iCurrentSubCommand != -1 && display.deviceList.Count > 1)
			{
				TreeNode deviceNode = FindTreeNode(node, display.deviceList[m_iCurrentSubCommand] as DisplayOnMonitor);
				display.deviceList.RemoveAt(m_iCurrentSubCommand);
				if (deviceNode != null)
					deviceNode.Remove();
			}
			else
			{
				m_commandArray.RemoveAt(m_iCurrentCommand);
				if (node != null)
					node.Remove();
			}
			m_commandView.SelectedNode = null;
			m_iCurrentCommand = -1;
			m_iCurrentSubCommand = -1;
			m_btnAddDevice.Enabled = m_btnEdit.Enabled = m_btnDelete.Enabled = false;
			m_lblHelp.Text = StringTable.LoadString("IDS_ME_NOTENOSELECT");
		}

		private void OnMacroPauseApply(object sender, EventArgs e)
		{
			SaveMacroPause();
		}

		private void OnMacroDisplayApply(object sender, EventArgs e)
		{
			SaveMacroDisplay();
		}

		private void OnMacroDisplayTextApply(object sender, EventArgs e)
		{
			SaveMacroDisplayText();
		}

		private void OnMacroPauseCancel(object sender, EventArgs e)
		{
			CloseEditor(m_macroPause);
		}

		private void OnMacroDisplayCancel(object sender, EventArgs e)
		{
			CloseEditor(m_macroDisplayOnMonitor);
		}

		private void OnMacroDisplayTextCancel(object sender, EventArgs e)
		{
			CloseEditor(m_macroDisplayTextOnMonitor);
		}

		private void CloseEditor(Control editor)
		{
			editor.Visible = false;
			EnableControls(true);
			m_btnAddDevice.Enabled = m_iCurrentCommand != -1 && m_commandArray[m_iCurrentCommand] is MacroCmdRecordDisplayOnMonitor;
			m_btnPause.Checked = m_btnDisplay.Checked = m_btnRecordDisplay.Checked = m_btnDisplayText.Checked = false;
			m_btnEdit.Checked = m_btnAddDevice.Checked = false;
			m_eEditMode = EditMode.eNone;
			m_lblHelp.Text = StringTable.LoadString(m_iCurrentCommand != -1 ? "IDS_ME_NOTESELECTED" : "IDS_ME_NOTENOSELECT");
			m_commandView.Focus();
		}

		/// <summary>Whether a command shows on the related monitors (a device or text with no monitor), which the site must have.</summary>
		public bool IsHaveRelatetedDevices()
		{
			foreach (MacroCmd command in m_commandArray)
			{
				MacroCmdRecordDisplayOnMonitor display = command as MacroCmdRecordDisplayOnMonitor;
				MacroCmdDisplayTextOnMonitor text = command as MacroCmdDisplayTextOnMonitor;
				if (text != null && text.monitorDevice.devAddr.deviceID == 0)
					return true;
				if (display != null && display.deviceList != null)
					foreach (DisplayOnMonitor device in display.deviceList)
						if (device.monitorDevice.devAddr.deviceID == 0)
							return true;
			}
			return false;
		}

		/// <summary>The devices of the command other than the one being edited.</summary>
		private System.Collections.Generic.IEnumerable<DisplayOnMonitor> OtherDevices(MacroCmdRecordDisplayOnMonitor cmd)
		{
			for (int i = 0; i < cmd.deviceList.Count; i++)
				if (m_eEditMode != EditMode.eEdit || i != m_iCurrentSubCommand)
					yield return (DisplayOnMonitor)cmd.deviceList[i];
		}

		/// <summary>A display shows on the related monitors through one device at most.</summary>
		private bool CheckRelatedDevices(DisplayOnMonitor display, MacroCmdRecordDisplayOnMonitor cmd)
		{
			if (display.monitorDevice.devAddr.deviceID != 0)
				return true;
			foreach (DisplayOnMonitor other in OtherDevices(cmd))
				if (other.monitorDevice.devAddr.deviceID == 0)
					return false;
			return true;
		}

		/// <summary>
		/// A monitor's rect takes one device of a display; the other devices on the same monitor take
		/// the new device's mode (their rects kept). A rect taken, or one the mode lacks, is refused.
		/// </summary>
		private bool CheckAndUpdateMonitors(DisplayOnMonitor display, MacroCmdRecordDisplayOnMonitor cmd)
		{
			if (display.monitorDevice.devAddr.deviceID == 0)
				return true;
			MQS_MonitorMode eMode = Module1.QSR_GetModeIndex(display.eRect);
			int nRects = (int)LorraVel.VirtualMatrix.CqsVmcManager.GetNumberOfRects(eMode);
			foreach (DisplayOnMonitor other in OtherDevices(cmd))
			{
				if (!SameAddress(other.monitorDevice.devAddr, display.monitorDevice.devAddr))
					continue;
				int nRect = (int)Module1.QSR_GetRectPN(other.eRect);
				string strError = nRect == (int)Module1.QSR_GetRectPN(display.eRect) ? "IDS_ME_RECT_USED" : nRect > nRects ? "IDS_ME_RECT_NOT_IN_MODE" : null;
				if (strError != null)
				{
					VelverioMsgBox.Show(StringTable.LoadFormattedString(strError, other.sourceDevice.strDevName), StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation, base.FindForm());
					return false;
				}
			}
			TreeNode node = FindTreeNode(cmd);
			foreach (DisplayOnMonitor other in OtherDevices(cmd))
			{
				if (!SameAddress(other.monitorDevice.devAddr, display.monitorDevice.devAddr))
					continue;
				other.eRect = Module1.MonitorRect_MonitorMode_Bitwise(eMode, Module1.QSR_GetRectPN(other.eRect));
				TreeNode deviceNode = FindTreeNode(node, other);
				if (deviceNode != null)
					deviceNode.Text = SubCommandToString(other);
			}
			return true;
		}

		/// <summary>A camera stands once in a display.</summary>
		private bool CheckUnique(DisplayOnMonitor display, MacroCmdRecordDisplayOnMonitor cmd)
		{
			foreach (DisplayOnMonitor other in OtherDevices(cmd))
				if (SameAddress(other.sourceDevice.devAddr, display.sourceDevice.devAddr))
					return false;
			return true;
		}

		/// <summary>Whether the monitor stands in the VMC's monitors layout (the related monitors always do).</summary>
		private bool CheckMonitorsLayout(MacroDevice monitorDevice)
		{
			if (monitorDevice.devAddr.deviceID == 0)
				return true;
			if (m_hMonitorSettings == null)
				return false;
			foreach (CwsMonitorSettings monitor in m_hMonitorSettings)
			{
				byte[] a = monitor.devAddr == null ? null : monitor.devAddr.pManagedBuffer;
				if (a != null && a.Length >= 20 && BitConverter.ToInt32(a, 0) == (int)monitorDevice.devAddr.eSiteType
					&& BitConverter.ToUInt32(a, 4) == monitorDevice.devAddr.siteID.Part1 && BitConverter.ToUInt32(a, 8) == monitorDevice.devAddr.siteID.Part2
					&& BitConverter.ToInt32(a, 12) == (int)monitorDevice.devAddr.eDeviceType && BitConverter.ToUInt32(a, 16) == monitorDevice.devAddr.deviceID)
					return true;
			}
			return false;
		}

		private static bool SameAddress(DeviceAddress a, DeviceAddress b)
		{
			return a.eSiteType == b.eSiteType && a.siteID.Part1 == b.siteID.Part1 && a.siteID.Part2 == b.siteID.Part2
				&& a.eDeviceType == b.eDeviceType && a.deviceID == b.deviceID;
		}

		/// <summary>A device of a display: the camera, its site, and the monitor and rect (or the related monitors).</summary>
		private string SubCommandToString(DisplayOnMonitor display)
		{
			string strCamera = display.sourceDevice.strDevName + " (" + display.Tx.strSiteName + ")";
			if (display.preset != null)
				strCamera += ", " + StringTable.LoadFormattedString("IDS_ME_PRESET", display.preset.nPreset);
			return StringTable.LoadFormattedString("IDS_ME_SUBCMD_DISPLAY", strCamera, MonitorToString(display.monitorDevice, display.monitorSite, display.eRect));
		}

		/// <summary>A text command's text and where it shows.</summary>
		private string SubCommandToString(MacroCmdDisplayTextOnMonitor text)
		{
			return StringTable.LoadFormattedString("IDS_ME_SUBCMD_TEXT", text.strText, MonitorToString(text.monitorDevice, text.monitorSite, text.eRect));
		}

		private static string MonitorToString(MacroDevice monitor, MacroSite site, e_QS_MonitorRect eRect)
		{
			if (monitor.devAddr.deviceID == 0)
				return StringTable.LoadString("IDS_ME_RELATED_MONITORS");
			return StringTable.LoadFormattedString("IDS_ME_MONITOR_RECT", monitor.strDevName + " (" + site.strSiteName + ")",
				VelverioStringTable.LoadMonitorModeName(Module1.QSR_GetModeIndex(eRect)), (int)Module1.QSR_GetRectPN(eRect));
		}
	}
}

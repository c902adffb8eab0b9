using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static CqxPtz;

namespace VirtualMatrixWinFormsLibrary
{
	public partial class MacroEditor : ApiWinFormsBase.CqwSettings, IPtzInformation
	{
		private void DisposeManaged()
		{
			DisposeUnmanaged();
		}
		
		[HandleProcessCorruptedStateExceptions()]
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				try {
					DisposeManaged();
				} finally {
					base.Dispose(true);
				}
			} else {
				try {
					DisposeUnmanaged();
				} finally {
					base.Dispose(false);
				}
			}
		}
		[return: MarshalAs(UnmanagedType.U1)]
		private unsafe bool RequestPtzInformation(s_QS_DeviceAddress* pDevAddr)
		{
			bool result = false;
			if ((m_pPtzRequester != null && pDevAddr != null)) {
				result = (Module1.oul(m_pPtzRequester, pDevAddr)==0);
			} else {
				result = false;
			}
			return result;
		}
		private void SaveMacro()
		{
			// Ok button
			if (!IsValidData()) {
				// An error has been produced by macro command, let's have a look to macro panel
				
				return;
			}
			
			// More warnings to display?
			bool bNeedRelatedDevice = m_macroCommand.IsHaveRelatetedDevices();
			if (bNeedRelatedDevice) {
				if (WinFormEx.VelverioMsgBox.Show(StringTable.LoadString("IDS_ME_NEEDRELDEV"), StringTable.LoadString("IDS_MACRO_EDITOR"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, this) == DialogResult.None) {
					return;
				}
			}
			
			// Apply modifications
			e_CQ_RESULT iResult;

			bool bModify = m_eDialogState == DialogState.eAdding;
			DataHasBeenModified(bModify);
			if (m_eDialogState == DialogState.eAdding) {
				
				iResult = AddRecord(false);
				if (iResult != 0) {
					// error
					DropModification();
					MessageBoxForError(iResult);
				}
			} else if (m_eDialogState == DialogState.eModifying) {
				iResult = ModifyCurrentRecord(false);
				if (iResult != 0) {
					// error
					DropModification();
					MessageBoxForError(iResult);
				}
			}
			
		}
	}
}

using System.Runtime.InteropServices;

namespace ApiWinFormsBase {
  /// <summary>
  /// What 024's settings dialogs call on their base and the base did not hold.
  /// </summary>
  public abstract partial class CqwSettings {
    /// <summary>
    /// The OK of a dialog: saves the modified record (SaveRecord), keeping it locked after the save when
    /// asked; a record with no change counts as saved at once.
    /// </summary>
    protected e_CQ_RESULT ModifyCurrentRecord([MarshalAs(UnmanagedType.U1)] bool bKeepLocked) {
      m_bKeepLocked = bKeepLocked;
      if (!IsDataModified() && m_eCurrentRequest == eCurrentRequest.eReady) {
        OnModifyCurrentRecord();
        return e_CQ_RESULT.eCQ_SUCCEED;
      }
      return SaveRecord();
    }
  }
}

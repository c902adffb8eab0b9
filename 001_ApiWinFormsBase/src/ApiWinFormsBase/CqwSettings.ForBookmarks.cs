using System.Runtime.InteropServices;
using System.Windows.Forms;
using WinFormEx;

namespace ApiWinFormsBase {
  /// <summary>
  /// What the bookmark dialogs call on their settings base under the names they use: the replies
  /// to the list, get and set requests (they may come on the SDK's thread), the closing mode and
  /// the plain wait box.
  /// </summary>
  public abstract partial class CqwSettings {
    private bool m_bClosing;

    protected void OnGetList(e_CQ_RESULT eResult) {
      if (InvokeRequired)
        BeginInvoke(new MethodInvoker(() => ReplyGetList(eResult)));
      else
        ReplyGetList(eResult);
    }

    protected void OnGetRecord(e_CQ_RESULT eResult) {
      if (InvokeRequired)
        BeginInvoke(new MethodInvoker(() => ReplyGetRecord(eResult)));
      else
        ReplyGetRecord(eResult);
    }

    protected void OnSetRecord(e_CQ_RESULT eResult) {
      if (InvokeRequired)
        BeginInvoke(new MethodInvoker(() => ReplySetRecord(eResult)));
      else
        ReplySetRecord(eResult);
    }

    protected void SetClosingMode([MarshalAs(UnmanagedType.U1)] bool bClosing) {
      m_bClosing = bClosing;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    protected bool IsClosingMode() {
      return m_bClosing;
    }

    public bool StartWaitBox() {
      return StartWaitBox(VelverioWaitBox.Kind.WB_GETDATA);
    }
  }
}

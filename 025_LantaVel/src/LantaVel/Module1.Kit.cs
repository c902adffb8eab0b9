extern alias CmxControls;

using System.Drawing;
using System.Windows.Forms;
using Cmx = CmxControls::Module1;

// The Cmx kit's members that its copy in Module1.cs calls and does not hold. The kit's message-box engine, its
// attributes and its shade button are built once, in 004 (CmxControls); these hand on to them. The header's text
// heights and the kit's scale are the kit's statics.
namespace LantaVel
{
    internal unsafe partial class Module1
    {
        // The kit's scale for drawing and its half (InitStaticScale keeps them in step).
        internal static double rsv = 1.0, rst = 0.5;

        // The header's title and description text heights (the fonts it draws them with).
        internal static int rmo = SystemFonts.CaptionFont.Height, rmn = SystemFonts.DefaultFont.Height;

        internal static uint bcat(CmxAttributes* pAttributes, e_BorderColor eBorderColor) { return Cmx.Cmx_GetColorBorder(pAttributes, eBorderColor); }

        // The message box: the dialog's data exchange, its map, a button's press, and the factory of boxes.
        internal static void bbpv(CmxMsgBox* b, CDataExchange* pDX) { global::Module1.CmxDialogBox_DoDataExchange((CmxDialogBox*)b, pDX); }
        internal static AFX_MSGMAP* bbty() { return Cmx.CmxMsgBox__messageMap(); }
        internal static void bbuk(CmxMsgBox* b, int nResult) { Cmx.CmxMsgBox__OnBtnPress(b, nResult); }

        internal static int bbtu(CWnd* pParent, sbyte* lpszCaption, sbyte* lpszText, sbyte* lpszSecondaryText, uint nContextId, MsgBoxGroup eMsgBoxGroup, int bRemove, uint nStyle, int iIcon, uint iTime)
        {
            return Cmx.CMsgBoxFactory__Display(pParent, lpszCaption, lpszText, lpszSecondaryText, nContextId, eMsgBoxGroup, bRemove, nStyle, iIcon, iTime);
        }

        internal static void bbui(uint nContextId) { Cmx.CMsgBoxFactory__DestroyAllMsg(nContextId); }
        internal static int bbuj(uint nContextId) { return Cmx.CMsgBoxFactory__CountPopupMessage(nContextId); }

        // The shade button's and the header's maps: the kit's button handles no message of its own here, and the
        // header's base (CWnd) has none.
        internal static AFX_MSGMAP* bbxt() { return Cmx.CmxShadeButton__messageMap(); }

        private static AFX_MSGMAP* s_headerMap;

        internal static AFX_MSGMAP* bbvs()
        {
            if (s_headerMap == null) s_headerMap = AFX_MSGMAP.Create(null);
            return s_headerMap;
        }

        /// <summary>A child window of a kit dialog, as the dialog enumerates them: it takes the dialog's font; the
        /// enumeration goes on (1).</summary>
        internal static int bbrq(CmxDialogBox* dlg, HWND__* hwnd)
        {
            Control dialog = CWnd.GetControl((CWnd*)dlg), child = CWnd.GetControl(hwnd);
            if (dialog != null && child != null) child.Font = dialog.Font;
            return 1;
        }
    }
}

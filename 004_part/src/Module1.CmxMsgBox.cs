using System;
using System.Collections.Generic;
using System.Windows.Forms;

// The Cmx kit's message box engine (CMsgBoxFactory and CmxMsgBox), whose C++ half is not in the tree. A box is a
// modal CmxMsgBox dialog (the MFC stand-in's CDialog) built from the template below; Module1.cs holds its data
// exchange, its button handlers (the result of each button by layout) and the cascade slots, which this calls.
internal unsafe partial class Module1
{
    const uint IDD_CMXMSGBOX = 4030, ID_TIMER_CLOSE = 1;
    static readonly string[] s_buttonTexts = { "", "OK", "Cancel", "Abort", "Retry", "Ignore", "Yes", "No" };

    sealed class MsgBox
    {
        public IntPtr Block, Parent;
        public uint ContextId, Time;
        public MsgBoxGroup Group;
        public int Icon, Slot = -1;
        public string Caption, Text, SecondaryText;
    }

    static readonly List<MsgBox> s_msgBoxes = new List<MsgBox>();
    static CmxMsgBox.CMsgBoxFactory* s_msgBoxFactory;
    static CWnd.Vtbl s_msgBoxVtbl;
    static AFX_MSGMAP* s_msgBoxMap, s_shadeButtonMap;
    static bool s_probing;
    static int s_probedResult;

    internal static AFX_MSGMAP* CmxMsgBox__messageMap()
    {
        if (s_msgBoxMap == null)
            s_msgBoxMap = AFX_MSGMAP.Create(null,
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(8021, p => CmxMsgBox_OnPressB1((CmxMsgBox*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(8022, p => CmxMsgBox_OnPressB2((CmxMsgBox*)p)),
                AFX_MSGMAP_ENTRY.ON_BN_CLICKED(8023, p => CmxMsgBox_OnPressB3((CmxMsgBox*)p)),
                AFX_MSGMAP_ENTRY.ON_WM_LBUTTONUP((p, nFlags, point) => CmxMsgBox_OnLButtonUp((CmxMsgBox*)p, nFlags, point)),
                AFX_MSGMAP_ENTRY.ON_WM_TIMER((p, nIDEvent) => CmxMsgBox_OnTimer((CmxMsgBox*)p, nIDEvent)));
        return s_msgBoxMap;
    }

    // The shade button handles no message of its own here.
    internal static AFX_MSGMAP* CmxShadeButton__messageMap()
    {
        if (s_shadeButtonMap == null) s_shadeButtonMap = AFX_MSGMAP.Create(null);
        return s_shadeButtonMap;
    }

    /// <summary>
    /// Shows a modal box and answers the result of the button pressed (0 when it closed by its time, was
    /// replaced or destroyed). With bRemove, the open boxes of the same group close first; a box with iTime
    /// closes after that many milliseconds. The low word of nStyle picks the buttons, iIcon an MB_ICON* icon.
    /// </summary>
    internal static int CMsgBoxFactory__Display(CWnd* pParent, sbyte* lpszCaption, sbyte* lpszText, sbyte* lpszSecondaryText, uint nContextId, MsgBoxGroup eMsgBoxGroup, int bRemove, uint nStyle, int iIcon, uint iTime)
    {
        if (bRemove != 0)
            foreach (MsgBox open in s_msgBoxes.ToArray())
                if (open.Group == eMsgBoxGroup) CMsgBoxFactory_Close(open, 0);
        if (DialogResource.Find(IDD_CMXMSGBOX) == null)
            DialogResource.Register(IDD_CMXMSGBOX, new DialogResource { ClientSize = new System.Drawing.Size(380, 148) }
                .Add(4034, () => new PictureBox(), 16, 16, 32, 32)
                .Add(4033, () => new Label(), 60, 16, 304, 48)
                .Add(4032, () => new Label(), 60, 68, 304, 30)
                .Add(8021, () => new Button(), 40, 108, 90, 28)
                .Add(8022, () => new Button(), 145, 108, 90, 28)
                .Add(8023, () => new Button(), 250, 108, 90, 28));
        if (s_msgBoxVtbl == null)
            s_msgBoxVtbl = new CWnd.Vtbl
            {
                GetMessageMap = p => (IntPtr)CmxMsgBox_GetMessageMap((CmxMsgBox*)p),
                DoDataExchange = (p, pDX) => CmxMsgBox_DoDataExchange((CmxMsgBox*)p, (CDataExchange*)pDX),
                OnInitDialog = p => CmxMsgBox_OnInitDialog((CmxMsgBox*)p),
            };

        CmxMsgBox* b = (CmxMsgBox*)NativeArena.Alloc(sizeof(CmxMsgBox));
        MsgBox box = new MsgBox
        {
            Block = (IntPtr)b, Parent = (IntPtr)pParent, ContextId = nContextId, Group = eMsgBoxGroup, Icon = iIcon, Time = iTime,
            Caption = lpszCaption == null ? "" : new string(lpszCaption), Text = lpszText == null ? "" : new string(lpszText),
            SecondaryText = lpszSecondaryText == null ? "" : new string(lpszSecondaryText)
        };
        CWnd.SetVtbl((CWnd*)b, s_msgBoxVtbl);
        CDialog.Construct((CDialog*)b, IDD_CMXMSGBOX, pParent);
        *(int*)((byte*)b + 196) = (int)nStyle;
        s_msgBoxes.Add(box);
        int result = CDialog.DoModal((CDialog*)b);
        CMsgBoxFactory_Close(box, result);
        NativeArena.Free(b);
        return result;
    }

    internal static void CMsgBoxFactory__DestroyAllMsg(uint nContextId)
    {
        foreach (MsgBox open in s_msgBoxes.ToArray())
            if (open.ContextId == nContextId) CMsgBoxFactory_Close(open, 0);
    }

    internal static int CMsgBoxFactory__CountPopupMessage(uint nContextId)
    {
        return s_msgBoxes.FindAll(open => open.ContextId == nContextId).Count;
    }

    // Ends a box with the result: it leaves the open boxes and frees its cascade slot.
    static void CMsgBoxFactory_Close(MsgBox box, int nResult)
    {
        if (!s_msgBoxes.Remove(box)) return;
        CMsgBoxFactory_Release(s_msgBoxFactory, box.Slot);
        CWnd.KillTimer((CWnd*)box.Block, ID_TIMER_CLOSE);
        CDialog.EndDialog((CDialog*)box.Block, nResult);
    }

    /// <summary>A button's press: the box ends with the result that its layout gives the button.</summary>
    internal static void CmxMsgBox__OnBtnPress(CmxMsgBox* b, int iItem)
    {
        if (s_probing) { s_probedResult = iItem; return; }
        MsgBox box = s_msgBoxes.Find(open => open.Block == (IntPtr)b);
        if (box != null) CMsgBoxFactory_Close(box, iItem);
    }

    static void CmxMsgBox_OnTimer(CmxMsgBox* b, uint nIDEvent)
    {
        MsgBox box = s_msgBoxes.Find(open => open.Block == (IntPtr)b);
        if (box != null && nIDEvent == ID_TIMER_CLOSE) CMsgBoxFactory_Close(box, 0);
    }

    // The result that a button's press handler would give; a button without one (-1 or 0) is hidden.
    static int CmxMsgBox_ButtonResult(CmxMsgBox* b, Action<IntPtr> press)
    {
        s_probing = true;
        try { press((IntPtr)b); }
        finally { s_probing = false; }
        return s_probedResult;
    }

    static void CmxMsgBox_SetText(CWnd* w, string text)
    {
        fixed (sbyte* p = NullTerminated(text)) CWnd.SetWindowText(w, p);
    }

    static sbyte[] NullTerminated(string text)
    {
        byte[] bytes = System.Text.Encoding.Default.GetBytes(text + "\0");
        return (sbyte[])(Array)bytes;
    }

    // The box's own OnInitDialog: the controls bound, then caption, texts, icon, the buttons of its layout, its
    // cascade position on the parent (or the screen) and its closing time.
    static int CmxMsgBox_OnInitDialog(CmxMsgBox* b)
    {
        CDialog.OnInitDialog((CDialog*)b);
        MsgBox box = s_msgBoxes.Find(open => open.Block == (IntPtr)b);
        CmxMsgBox_SetText((CWnd*)b, box.Caption);
        CmxMsgBox_SetText((CWnd*)((byte*)b + 400), box.Text);
        CmxMsgBox_SetText((CWnd*)((byte*)b + 516), box.SecondaryText);
        // MB_ICONHAND (0x10) .. MB_ICONASTERISK (0x40) show IDI_HAND .. IDI_ASTERISK; 0 shows none.
        CStatic.SetIcon((CStatic*)((byte*)b + 284), HICON__.LoadIcon(HICON__.IDI_HAND + box.Icon / 16 - 1));
        Action<IntPtr>[] presses = { p => CmxMsgBox_OnPressB1((CmxMsgBox*)p), p => CmxMsgBox_OnPressB2((CmxMsgBox*)p), p => CmxMsgBox_OnPressB3((CmxMsgBox*)p) };
        int[] buttons = { 2224, 1428, 632 };
        for (int i = 0; i < 3; i++)
        {
            int result = CmxMsgBox_ButtonResult(b, presses[i]);
            CWnd* button = (CWnd*)((byte*)b + buttons[i]);
            CmxMsgBox_SetText(button, result > 0 && result < s_buttonTexts.Length ? s_buttonTexts[result] : result.ToString());
            CWnd.ShowWindow(button, result > 0 ? 5 : 0);
        }

        if (s_msgBoxFactory == null) s_msgBoxFactory = (CmxMsgBox.CMsgBoxFactory*)NativeArena.Alloc(sizeof(CmxMsgBox.CMsgBoxFactory));
        CRect rectParent, rect;
        if (box.Parent != IntPtr.Zero) CWnd.GetWindowRect((CWnd*)box.Parent, (tagRECT*)&rectParent);
        else
        {
            System.Drawing.Rectangle area = Screen.PrimaryScreen.WorkingArea;
            rectParent = new CRect { left = area.Left, top = area.Top, right = area.Right, bottom = area.Bottom };
        }
        CWnd.GetWindowRect((CWnd*)b, (tagRECT*)&rect);
        CPoint point;
        box.Slot = CMsgBoxFactory_NextFree(s_msgBoxFactory, &rectParent, CRect_Width(&rect), CRect_Height(&rect), &point);
        CWnd.MoveWindow((CWnd*)b, point.x, point.y, CRect_Width(&rect), CRect_Height(&rect), 1);
        if (box.Time != 0) CWnd.SetTimer((CWnd*)b, ID_TIMER_CLOSE, box.Time);
        return 1;
    }
}

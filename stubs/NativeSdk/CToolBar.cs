using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's toolbar CToolBar (and the toolbar common control under it), backed by a WinForms ToolStrip
// docked at the top of its frame: a CWnd block (188 bytes as in 32-bit MFC) tied to it. A button's click sends
// WM_COMMAND with the button's id to the toolbar's owner, as the toolbar control does; the control's own
// messages TB_CHECKBUTTON and TB_SETSTATE check or enable a button (its window class's message map here).
[StructLayout(LayoutKind.Sequential, Size = 188)]
public unsafe struct CToolBar
{
    public const uint ID_SEPARATOR = 0, TB_CHECKBUTTON = 0x0402, TB_SETSTATE = 0x0411, TBSTATE_CHECKED = 1, TBSTATE_ENABLED = 4;

    static CWnd.Vtbl s_vtbl;
    static AFX_MSGMAP* s_map;

    static ToolStrip Strip(CToolBar* tb) { return CWnd.GetControl((CWnd*)tb) as ToolStrip; }

    /// <summary>MFC's CreateEx: the toolbar at the top of the owner frame pParentWnd.</summary>
    public static int CreateEx(CToolBar* tb, CWnd* pParentWnd)
    {
        ToolStrip strip = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden, Tag = (IntPtr)pParentWnd };
        CWnd.GetControl(pParentWnd).Controls.Add(strip);
        CWnd.Attach((CWnd*)tb, strip);
        if (s_vtbl == null)
        {
            s_map = AFX_MSGMAP.Create(null,
                AFX_MSGMAP_ENTRY.ON_MESSAGE(TB_CHECKBUTTON, (p, w, l) => SetState((CToolBar*)p, w, b => b.Checked = l != 0)),
                AFX_MSGMAP_ENTRY.ON_MESSAGE(TB_SETSTATE, (p, w, l) => SetState((CToolBar*)p, w, b => { b.Enabled = (l & TBSTATE_ENABLED) != 0; b.Checked = (l & TBSTATE_CHECKED) != 0; })));
            s_vtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)s_map };
        }
        CWnd.SetVtbl((CWnd*)tb, s_vtbl);
        return 1;
    }

    /// <summary>MFC's SetButtons: one button a command id, ID_SEPARATOR a separator.</summary>
    public static int SetButtons(CToolBar* tb, uint[] lpIDArray)
    {
        ToolStrip strip = Strip(tb);
        strip.Items.Clear();
        foreach (uint id in lpIDArray)
        {
            if (id == ID_SEPARATOR)
            {
                strip.Items.Add(new ToolStripSeparator());
                continue;
            }
            ToolStripButton button = new ToolStripButton { Tag = id, DisplayStyle = ToolStripItemDisplayStyle.Text };
            uint command = id;
            button.Click += delegate { CWnd.SendMessage((CWnd*)(IntPtr)strip.Tag, CWnd.WM_COMMAND, command, 0); };
            strip.Items.Add(button);
        }
        return 1;
    }

    /// <summary>MFC's SetButtonText: the text of the button at nIndex.</summary>
    public static int SetButtonText(CToolBar* tb, int nIndex, string lpszText)
    {
        ToolStrip strip = Strip(tb);
        if (nIndex < 0 || nIndex >= strip.Items.Count) return 0;
        strip.Items[nIndex].Text = lpszText;
        return 1;
    }

    static int SetState(CToolBar* tb, uint id, Action<ToolStripButton> set)
    {
        foreach (ToolStripItem item in Strip(tb).Items)
            if (item is ToolStripButton && item.Tag is uint && (uint)item.Tag == id)
            {
                set((ToolStripButton)item);
                return 1;
            }
        return 0;
    }
}

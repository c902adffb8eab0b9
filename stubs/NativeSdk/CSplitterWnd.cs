using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's splitter window CSplitterWnd, backed by a WinForms SplitContainer: a CWnd block (220 bytes
// as in 32-bit MFC) tied to it. A static splitter has two panes, side by side (one row, two columns) or one
// above the other (two rows); a pane is the child window that MFC gives the id IdFromRowCol(row, col), and a
// window created with that id as the splitter's child goes into that pane's panel.
[StructLayout(LayoutKind.Sequential, Size = 220)]
public unsafe struct CSplitterWnd
{
    public const uint AFX_IDW_PANE_FIRST = 0xE900;

    public static uint IdFromRowCol(int row, int col) { return AFX_IDW_PANE_FIRST + (uint)(row * 16 + col); }

    /// <summary>MFC's CreateStatic: the splitter as the child nID of pParentWnd (a frame, or another splitter's pane).</summary>
    public static int CreateStatic(CSplitterWnd* s, CWnd* pParentWnd, int nRows, int nCols, uint nID)
    {
        SplitContainer split = new SplitContainer { Dock = DockStyle.Fill, Orientation = nRows > 1 ? Orientation.Horizontal : Orientation.Vertical };
        Control host = PaneHost(pParentWnd, nID);
        host.Controls.Add(split);
        split.BringToFront();
        CWnd.Attach((CWnd*)s, split);
        CWnd.SetDlgCtrlID(split, (int)nID);
        return 1;
    }

    /// <summary>Where a child window with the id nID goes: a splitter's pane of that id, else the window itself.</summary>
    public static Control PaneHost(CWnd* pParentWnd, uint nID)
    {
        Control parent = CWnd.GetControl(pParentWnd);
        SplitContainer split = parent as SplitContainer;
        if (split == null) return parent;
        return nID == AFX_IDW_PANE_FIRST ? split.Panel1 : split.Panel2;
    }

    /// <summary>MFC's GetPane: the window in the pane (row, col), or null.</summary>
    public static CWnd* GetPane(CSplitterWnd* s, int row, int col)
    {
        SplitContainer split = CWnd.GetControl((CWnd*)s) as SplitContainer;
        if (split == null) return null;
        Control pane = IdFromRowCol(row, col) == AFX_IDW_PANE_FIRST ? split.Panel1 : split.Panel2;
        return pane.Controls.Count == 0 ? null : CWnd.FromHandle((HWND__*)(int)pane.Controls[0].Handle);
    }

    /// <summary>MFC's SetColumnInfo and SetRowInfo, for the first column (row): its ideal and least width (height).</summary>
    public static void SetColumnInfo(CSplitterWnd* s, int col, int cxIdeal, int cxMin) { SetFirstPaneSize(s, cxIdeal, cxMin); }

    public static void SetRowInfo(CSplitterWnd* s, int row, int cyIdeal, int cyMin) { SetFirstPaneSize(s, cyIdeal, cyMin); }

    static void SetFirstPaneSize(CSplitterWnd* s, int ideal, int min)
    {
        SplitContainer split = CWnd.GetControl((CWnd*)s) as SplitContainer;
        if (split == null) return;
        split.Panel1MinSize = min;
        int room = (split.Orientation == Orientation.Vertical ? split.Width : split.Height) - split.SplitterWidth - split.Panel2MinSize;
        if (room > min) split.SplitterDistance = System.Math.Min(ideal, room);
    }
}

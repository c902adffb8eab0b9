using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's status bar CStatusBar, backed by a WinForms StatusStrip docked at the bottom of its frame:
// a CWnd block (160 bytes) tied to it, one label a pane; the first pane takes the room the others leave.
[StructLayout(LayoutKind.Sequential, Size = 160)]
public unsafe struct CStatusBar
{
    static StatusStrip Strip(CStatusBar* sb) { return CWnd.GetControl((CWnd*)sb) as StatusStrip; }

    /// <summary>MFC's Create: the status bar at the bottom of the frame pParentWnd.</summary>
    public static int Create(CStatusBar* sb, CWnd* pParentWnd)
    {
        StatusStrip strip = new StatusStrip { Dock = DockStyle.Bottom };
        CWnd.GetControl(pParentWnd).Controls.Add(strip);
        CWnd.Attach((CWnd*)sb, strip);
        return 1;
    }

    /// <summary>MFC's SetIndicators: one pane an indicator id.</summary>
    public static int SetIndicators(CStatusBar* sb, uint[] lpIDArray)
    {
        StatusStrip strip = Strip(sb);
        strip.Items.Clear();
        for (int i = 0; i < lpIDArray.Length; i++)
            strip.Items.Add(new ToolStripStatusLabel { Tag = lpIDArray[i], Spring = i == 0, TextAlign = System.Drawing.ContentAlignment.MiddleLeft });
        return 1;
    }

    /// <summary>MFC's SetPaneText: the text of the pane at nIndex.</summary>
    public static int SetPaneText(CStatusBar* sb, int nIndex, string lpszNewText)
    {
        StatusStrip strip = Strip(sb);
        if (strip == null || nIndex < 0 || nIndex >= strip.Items.Count) return 0;
        strip.Items[nIndex].Text = lpszNewText;
        return 1;
    }
}

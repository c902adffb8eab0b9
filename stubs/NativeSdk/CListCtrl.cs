using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// Stand-in for MFC's list control CListCtrl (a CListView's window is one too): a CWnd block (116 bytes) tied
// to a WinForms ListView in details view; an item's sub-items are its columns after the first.
[StructLayout(LayoutKind.Sequential, Size = 116)]
public unsafe struct CListCtrl
{
    static ListView View(CListCtrl* l) { return CWnd.GetControl((CWnd*)l) as ListView; }

    public static int GetItemCount(CListCtrl* l)
    {
        ListView view = View(l);
        return view == null ? 0 : view.Items.Count;
    }

    public static int GetItemText(CListCtrl* l, int nItem, int nSubItem, sbyte* lpszText, int nLen)
    {
        ListView view = View(l);
        string text = "";
        if (view != null && nItem >= 0 && nItem < view.Items.Count && nSubItem >= 0 && nSubItem < view.Items[nItem].SubItems.Count)
            text = view.Items[nItem].SubItems[nSubItem].Text;
        return CWnd.CopyText(text, lpszText, nLen);
    }

    /// <summary>
    /// Orders the items by pfnCompare (MFC's SortItemsEx, its PFNLVCOMPARE as a delegate), which is given the
    /// indexes that two items had before the sort; items it finds equal keep their order.
    /// </summary>
    public static int SortItemsEx(CListCtrl* l, Func<int, int, int> pfnCompare)
    {
        ListView view = View(l);
        if (view == null) return 0;
        ListViewItem[] items = view.Items.Cast<ListViewItem>().ToArray();
        int[] order = Enumerable.Range(0, items.Length).OrderBy(i => i, Comparer<int>.Create((a, b) => pfnCompare(a, b))).ToArray();
        view.BeginUpdate();
        view.Items.Clear();
        view.Items.AddRange(order.Select(i => items[i]).ToArray());
        view.EndUpdate();
        return 1;
    }
}

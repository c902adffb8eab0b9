using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

// The tool's own native classes that its jobs run through, as blocks in NativeArena laid out as the code reads
// them (the first commit names them and reads their fields by offset but does not hold them). Fields named at
// an offset below are this tree's; the others are read and written by the first commit's members.

/// <summary>The application: m_pMainWnd (+32), the thread id (+48), the handle that ExitInstance closes (+164).</summary>
[StructLayout(LayoutKind.Sequential, Size = 168)]
internal struct CLTUVMWApp
{
}

/// <summary>
/// The main frame (a CFrameWnd): the splitters (+452 list | right, +672 property grid over preview), the
/// toolbar (+1048), the status bar (+1424), the list (+1772), the property view (+1776), the preview (+1780),
/// the document (+1788), the find specification (+1792), the proxy's delegate map (+1796, its root +1800) and
/// the sorting order in effect (+1812).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1856)]
internal struct CMainFrame
{
    /// <summary>The managed proxy that sinks the views' events into the frame's handlers.</summary>
    public class delegate_proxy_type
    {
        private unsafe CMainFrame* m_p_native_target;

        public unsafe delegate_proxy_type(CMainFrame* pNativeTarget) { m_p_native_target = pNativeTarget; }

        public unsafe void detach() { m_p_native_target = null; }

        unsafe CMainFrame* Target()
        {
            if (m_p_native_target == null)
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            return m_p_native_target;
        }

        public unsafe void OnResourceSelect(ListViewItem selItem, IntPtr pNotUsed) { Module1.MainFrameOnResourceSelect(Target(), selItem); }

        public unsafe void OnStringChanged(string strName, string strTranslation) { Module1.MainFrameOnStringChanged(Target(), strName, strTranslation); }

        public unsafe void OnSortingOrderChanged(IntPtr pNotUsed1, IntPtr pNotUsed2) { Module1.OnSortingOrderChanged(Target(), pNotUsed1, pNotUsed2); }

        public unsafe void OnControlSelected(object sender, EventArgs e) { Module1.InvokeMainFrameCallback(Target(), sender, e); }

        public unsafe void OnControlTextChanged(object sender, EventArgs e) { Module1.MainFrameOnControlChanged(Target(), (Control)sender, false); }

        public unsafe void OnControlFontChanged(object sender, EventArgs e) { Module1.MainFrameOnControlChanged(Target(), (Control)sender, true); }
    }
}

/// <summary>
/// The resource list view (a CWinFormsView over ListViewControl): the page shown (+180), each page's sorting
/// type and column (+184), the handlers' roots (+224..+236) and the proxy's delegate map (+240, its root +244).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 248)]
internal struct CResourceList
{
    /// <summary>The managed proxy that sinks the list control's events into the list's handlers.</summary>
    public class delegate_proxy_type
    {
        private unsafe CResourceList* m_p_native_target;

        public unsafe delegate_proxy_type(CResourceList* pNativeTarget) { m_p_native_target = pNativeTarget; }

        public unsafe void detach() { m_p_native_target = null; }

        unsafe CResourceList* Target()
        {
            if (m_p_native_target == null)
                throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
            return m_p_native_target;
        }

        public unsafe void OnListViewDoubleClick(object sender, EventArgs e) { Module1.ResourceListOnListViewDoubleClick(Target(), sender, e); }

        public unsafe void OnStringChanged(object sender, EventArgs e) { Module1.ResourceListOnStringChanged(Target(), sender, e); }

        public unsafe void OnSortingOrderChanged(int iColumn, SortingType eSortingType) { Module1.ResourceListOnSortingOrderChanged(Target(), iColumn, eSortingType); }
    }
}

/// <summary>The property view (a CWinFormsView over PropertyGridControl).</summary>
[StructLayout(LayoutKind.Sequential, Size = 180)]
internal struct CResourceView
{
}

/// <summary>The About box (a CDialog).</summary>
[StructLayout(LayoutKind.Sequential, Size = 148)]
internal struct CAboutDlg
{
}

/// <summary>
/// The document (a CDocument, m_bModified at +72): the page records (+84, 14 of 60 bytes), the find outcomes
/// (+924), the MFC string tables (+944) and dialogs (+964), the prefix of the dialog in work (+1020), the
/// resources by name (+1024), the string translations (+1028), the dialogs' control translations (+1032), the
/// workstation's folder (+1036) and the culture (+1040).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 1044)]
internal struct CLTUVMWDoc
{
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct StringTable
    {
    }
}

/// <summary>An MFC resource record: its original (+4) and translated (+8) text and its page (+12).</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
internal struct CResource
{
    internal enum SetTranslationResult { TranslationOriginal, TranslationModified, TranslationUnchanged }
}

/// <summary>What to find: the text (+0, a CStringW), the category (+4: 0 both, 1 original, 2 translation), whole word (+8), match case (+9), all categories (+10).</summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct s_FindSpecification
{
}

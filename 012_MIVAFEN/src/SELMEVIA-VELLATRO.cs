/*
 * Lets managed code call back into a native CPreview object. A nested proxy class holds a raw
 * pointer to a CPreview and passes event and text-lookup calls on to Module1 functions. The file
 * also declares a small dialog-item class and the delegate types used for resource, font,
 * selection, sorting and string-change notifications.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualC;

[StructLayout(LayoutKind.Sequential, Size = 488)]
[DebugInfoInPDB]
[MiscellaneousBits(64)]
[NativeCppClass]
internal partial struct CPreview
{
    public class delegate_proxy_type
    {
        /// <summary>
        /// Set by the constructor and cleared by detach; while it is null, every forwarding method
        /// throws.
        /// </summary>
        private unsafe CPreview* m_p_native_target;


        public unsafe delegate_proxy_type(CPreview* pNativeTarget) { m_p_native_target = pNativeTarget; }

        /// <summary>
        /// Called when the native object goes away, so any later callback throws instead of using a
        /// stale pointer.
        /// </summary>
        public unsafe void detach() { m_p_native_target = null; }

        /// <summary>
        /// Has EventHandler's (object, EventArgs) shape, so it can be wrapped in a standard
        /// EventHandler delegate.
        /// </summary>
        public unsafe void OnResourceChanged(object arg0, EventArgs arg1)
        {
	        if (m_p_native_target == null)
		        throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
	        Module1.ata(m_p_native_target, arg0, arg1);
        }

        /// <summary>
        /// Has the two-string shape of PreviewControl.ResourceOriginalTextRequester; both strings
        /// are passed on unchanged.
        /// </summary>
        public unsafe string GetControlOriginalText(string arg0, string arg1)
        {
	        if (m_p_native_target == null)
		        throw new ArgumentNullException("Delegate call failed: Native sink was not attached or has already detached from the managed proxy (m_p_native_target == NULL). Hint: see if native sink was destructed or not constructed properly");
	        string originalText = Module1.GetDocumentString(m_p_native_target, arg0, arg1);
	        return originalText;
        }
    }
};

public class DlgItem
{
    public uint nGroup;
    public DlgItem() { }


    public uint uID;
};

internal unsafe delegate void ResourceChangedHandler(CResource* pResource, char* szTranslation);

internal unsafe delegate void ResourceFontChangedHandler(int iPage, CmxFont* pFont);

internal delegate void ResourceSelectHandler(ListViewItem selItem, IntPtr pNotUsed);

internal delegate void ResourceSortingOrderChangedHandler(IntPtr pNotUsed1, IntPtr pNotUsed2);

public delegate void SortingChangedHandler(int iColumn, SortingType eSortingType);

internal delegate void StringChangedHandler(string strName, string strTranslation);

/*
 * Thin helpers that let managed code drive native frame, splitter, preview-view and dialog objects
 * by reading and writing fields at fixed byte offsets and forwarding to native routines. A family
 * of Alloc/Set/Get/Free helpers keeps managed objects (lists, maps, delegates, proxy objects)
 * reachable from native memory by storing a GCHandle value as a 32-bit int in a slot. The slot
 * must be allocated before any Set or Get and freed last. Event wiring flows from the main frame
 * and preview into those slots, where native code can later read the delegates back. The preview
 * dialog's image list is bound to child controls when the dialog initialises and is released when
 * it is destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

internal partial class Module1
{
    /// <summary>
    /// Image-type values stored in each ControlImage record, compared when choosing how to attach
    /// or destroy its handle.
    /// </summary>
    private const uint SS_ICON = 3u;
    private const uint SS_BITMAP = 14u;
    /// <summary>
    /// GetWindow-style relation codes passed to auw: GW_CHILD gets the first child, GW_HWNDNEXT the
    /// next sibling.
    /// </summary>
    private const uint GW_HWNDNEXT = 2u;
    private const uint GW_CHILD = 5u;

    /// <summary>
    /// Releases the GCHandle whose value is stored in the root slot, then writes 0 into the slot so
    /// the freed handle value is not left behind for a later Get or Set.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe void FreeUIntStringMapRoot(en* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Replaces the target of the existing handle in place rather than allocating a new one, so the
    /// slot value stays the same and only the referenced dictionary changes; the slot must already
    /// hold an allocated handle.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe en* SetUIntStringMapRoot(en* root, Dictionary<uint, string> t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    /// <summary>
    /// Returns the current handle target cast back to the dictionary type; this is null when no Set
    /// has happened since allocation.
    /// </summary>
    internal static unsafe Dictionary<uint, string> GetUIntStringMapRoot(en* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (Dictionary<uint, string>)handle.Target;
    }

    /// <summary>
    /// Allocates a handle whose target is null and stores its value in the first four bytes of the
    /// slot; Set is expected to supply the list afterwards.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe eo* AllocUIntListRoot(eo* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = handle.ToInt32();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeUIntListRoot(eo* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Swaps the handle's target to the given list without changing the slot value; passing null is
    /// allowed and clears the reference.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe eo* SetUIntListRoot(eo* root, List<uint> t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    internal static unsafe List<uint> GetUIntListRoot(eo* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (List<uint>)handle.Target;
    }

    /// <summary>
    /// Same pattern as the other Alloc helpers: an empty handle is created first so later Set calls
    /// only retarget it.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe ep* AllocStringListRoot(ep* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = handle.ToInt32();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeStringListRoot(ep* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe ep* SetStringListRoot(ep* root, List<string> t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    internal static unsafe List<string> GetStringListRoot(ep* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (List<string>)handle.Target;
    }

    /// <summary>
    /// Reads the document's modified flag as a raw int at offset 72; SetDocumentModified writes the
    /// same field.
    /// </summary>
    internal static unsafe int IsDocumentModified(CDocument* document)
    {
        return *(int*)((byte*)document + 72);
    }

    /// <summary>
    /// Bounds-checks against the element count at offset 8 and throws through the framework routine
    /// for a negative or too-large index. Otherwise it returns the address of the element inside
    /// the data block at offset 4, with 4-byte elements; for example, index 2 yields the data
    /// pointer plus 8.
    /// </summary>
    internal static unsafe ATL.bc* GetStringArrayItem(CStringArray* array, int nIndex)
    {
        if (nIndex < 0 || nIndex >= *(int*)((byte*)array + 8))
        {
            AfxThrowInvalidArgException();
        }
        return (ATL.bc*)(*(byte**)((byte*)array + 4) + nIndex * 4);
    }

    internal static unsafe int GetStringArraySize(CStringArray* array)
    {
        return *(int*)((byte*)array + 8);
    }

    internal static unsafe int GetObject(void* h, int c, void* pv)
    {
        return GetObjectW(h, c, pv);
    }

    /// <summary>
    /// Returns null for a null wrapper instead of dereferencing it; otherwise it reads the wrapped
    /// handle at offset 4.
    /// </summary>
    internal static unsafe void* GetSafeGdiHandle(CGdiObject* gdiObject)
    {
        return gdiObject == null ? null : *(void**)((byte*)gdiObject + 4);
    }

    internal static unsafe int IsPtrArrayEmpty(CPtrArray* array)
    {
        return *(int*)((byte*)array + 8) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Returns 1 when bit 0 of the mode word at offset 24 is clear: mode 0 gives 1 and mode 1 gives
    /// 0.
    /// </summary>
    internal static unsafe int IsArchiveStoring(CArchive* archive)
    {
        return (*(int*)((byte*)archive + 24) & 1) == 0 ? 1 : 0;
    }

    /// <summary>
    /// Captures the current count before passing the element to beo at that index, so the return
    /// value is the position the element was placed at; an empty array returns 0.
    /// </summary>
    internal static unsafe int AddToPtrArray(CPtrArray* array, void* newElement)
    {
        int index = *(int*)((byte*)array + 8);
        beo(array, index, newElement);
        return index;
    }

    internal static unsafe void SetDocumentModified(CDocument* document, int bModified)
    {
        *(int*)((byte*)document + 72) = bModified;
    }

    internal static unsafe int SendMessage(HWND__* hWnd, uint Msg, uint wParam, int lParam)
    {
        return SendMessageW(hWnd, Msg, wParam, lParam);
    }

    /// <summary>
    /// Reads the window handle at offset 32 of the wrapper and sends the message synchronously;
    /// SendMessageToWindow is a second name for the same path.
    /// </summary>
    internal static unsafe int SendWindowMessage(CWnd* window, uint message, uint wParam, int lParam)
    {
        return SendMessage(*(HWND__**)((byte*)window + 32), message, wParam, lParam);
    }

    internal static unsafe int SendMessageToWindow(CWnd* window, uint message, uint wParam, int lParam)
    {
        return SendWindowMessage(window, message, wParam, lParam);
    }

    /// <summary>
    /// Passes 0 and -1 to bex to empty the array; it releases none of the pointed-to objects, so
    /// callers such as OnDestroyPreviewDialog must free them first.
    /// </summary>
    internal static unsafe void RemoveAllFromPtrArray(CPtrArray* array)
    {
        bex(array, 0, -1);
    }

    internal static unsafe void** GetPtrArrayData(CPtrArray* array)
    {
        return *(void***)((byte*)array + 4);
    }

    internal static unsafe int CreateDynamicSplitter(CmxDynamicSplitter* splitter, CWnd* pParentWnd, int nMaxRows, int nMaxCols, tagSIZE sizeMin, CCreateContext* pContext, uint dwStyle, uint nID)
    {
        return 0;
    }

    internal static unsafe void DeleteSplitterContents(CmxDynamicSplitter* splitter)
    {
        bgi((CSplitterWnd*)splitter);
    }

    /// <summary>
    /// Each pane getter reads a splitter embedded in the frame at a fixed offset and casts the
    /// returned window to the expected view type. The resource view and preview share the splitter
    /// at offset 672 and differ only in the second argument (0 versus 1).
    /// </summary>
    internal static unsafe CResourceList* GetResourceList(CMainFrame* frame)
    {
        return (CResourceList*)bgh((CSplitterWnd*)((byte*)frame + 452), 0, 0);
    }

    internal static unsafe CResourceView* GetResourceView(CMainFrame* frame)
    {
        return (CResourceView*)bgh((CSplitterWnd*)((byte*)frame + 672), 0, 0);
    }

    internal static unsafe CPreview* GetPreview(CMainFrame* frame)
    {
        return (CPreview*)bgh((CSplitterWnd*)((byte*)frame + 672), 1, 0);
    }

    internal static unsafe CFindView* GetFindView(CMainFrame* frame)
    {
        return (CFindView*)bgh((CSplitterWnd*)((byte*)frame + 232), 1, 0);
    }

    /// <summary>
    /// Stores the delegate in the handle slot at offset 224 of the resource list; the slot must
    /// already have been allocated. The sibling setters use the consecutive slots at 228, 232 and
    /// 236.
    /// </summary>
    internal static unsafe void SetResourceChangedHandler(CResourceList* resourceList, ResourceChangedHandler callback)
    {
        SetResourceChangedRoot((cm*)((byte*)resourceList + 224), callback);
    }

    internal static unsafe void SetStringChangedHandler(CResourceList* resourceList, StringChangedHandler callback)
    {
        SetStringChangedRoot((cn*)((byte*)resourceList + 228), callback);
    }

    internal static unsafe void SetResourceSelectHandler(CResourceList* resourceList, ResourceSelectHandler callback)
    {
        SetResourceSelectRoot((co*)((byte*)resourceList + 232), callback);
    }

    internal static unsafe void SetSortingOrderChangedHandler(CResourceList* resourceList, ResourceSortingOrderChangedHandler callback)
    {
        SetSortingOrderChangedRoot((cp*)((byte*)resourceList + 236), callback);
    }

    /// <summary>
    /// Registers the same callback twice, with the managed preview control and in the native
    /// dialog's slot at offset 268, so a selection raised from either side reaches it.
    /// </summary>
    internal static unsafe void SetControlSelectedHandler(CPreview* preview, EventHandler callback)
    {
        GetPreviewControl(preview).SetDelegateForControlSelected(callback);
        SetDialogControlSelectedHandler((CPreview.CPreviewDlg*)((byte*)preview + 192), callback);
    }

    internal static unsafe void SetControlTextChangedHandler(CPreview* preview, EventHandler callback)
    {
        GetPreviewControl(preview).SetDelegateForControlTextChanged(callback);
    }

    internal static unsafe void SetControlFontChangedHandler(CPreview* preview, EventHandler callback)
    {
        GetPreviewControl(preview).SetDelegateForControlFontChanged(callback);
    }

    /// <summary>
    /// Stores the callback in the preview's own slot at offset 188. It then points the dialog's
    /// text-changed slot at the preview proxy's OnResourceChanged, which GetPreviewProxy creates on
    /// first use. Dialog text changes therefore go through the proxy rather than straight to the
    /// callback.
    /// </summary>
    internal static unsafe void SetPreviewResourceChangedHandler(CPreview* preview, ResourceChangedHandler callback)
    {
        SetResourceChangedRoot((cm*)((byte*)preview + 188), callback);
        SetDialogTextChangedHandler((CPreview.CPreviewDlg*)((byte*)preview + 192), new EventHandler(GetPreviewProxy((msclr.delegate_map.@internal.fl*)((byte*)preview + 480), preview).OnResourceChanged));
    }

    internal static unsafe void SetPreviewFontChangedHandler(CPreview* preview, ResourceFontChangedHandler callback)
    {
        SetDialogFontChangedHandler((CPreview.CPreviewDlg*)((byte*)preview + 192), callback);
    }

    internal static unsafe void SetDialogControlSelectedHandler(CPreview.CPreviewDlg* dialog, EventHandler callback)
    {
        SetEventHandlerRoot((fj*)((byte*)dialog + 268), callback);
    }

    internal static unsafe void SetDialogTextChangedHandler(CPreview.CPreviewDlg* dialog, EventHandler callback)
    {
        SetEventHandlerRoot((fj*)((byte*)dialog + 272), callback);
    }

    internal static unsafe void SetDialogFontChangedHandler(CPreview.CPreviewDlg* dialog, ResourceFontChangedHandler callback)
    {
        SetFontChangedRoot((fk*)((byte*)dialog + 276), callback);
    }

    internal static unsafe CRuntimeClass* GetDocumentRuntimeClass()
    {
        return bgg();
    }

    internal static unsafe AFX_MSGMAP* GetMainFrameMessageMap(CMainFrame* frame)
    {
        return aov();
    }

    internal static unsafe void UpdateReBar(CReBar* reBar)
    {
        bfx((CControlBar*)reBar);
    }

    /// <summary>
    /// Reads the resource view pointer from frame offset 1776 and forwards only the sender; the
    /// event arguments are not used.
    /// </summary>
    internal static unsafe void InvokeMainFrameCallback(CMainFrame* frame, object sender, EventArgs e)
    {
        ResourceViewDisplayResourceProperties((CResourceView*)*(int*)((byte*)frame + 1776), sender);
    }

    /// <summary>
    /// Returns 0 without touching the style when the base pre-create step fails. On success the
    /// style field at offset 32 is overwritten rather than ORed, so any style bits set by the base
    /// call or the caller are replaced.
    /// </summary>
    internal static unsafe int PreCreateMainFrame(CMainFrame* frame, tagCREATESTRUCTW* cs)
    {
        if (bfm((CFrameWnd*)frame, cs) == 0)
        {
            return 0;
        }
        // WS_OVERLAPPEDWINDOW | WS_MAXIMIZE
        *(int*)((byte*)cs + 32) = 0x01CF0000;
        return 1;
    }

    internal static unsafe void ShowFindItem(CMainFrame* frame)
    {
        apo(frame, 1);
    }

    internal static unsafe void HideFindItem(CMainFrame* frame)
    {
        apo(frame, 0);
    }

    /// <summary>
    /// Sets the state of toolbar button 32003 before calling apr, then asks
    /// RestorePanesIfToolbarsHidden to restore panes when both strings it checks are empty.
    /// </summary>
    internal static unsafe void RestoreAllPanes(CMainFrame* frame)
    {
        SetToolBarButtonState(GetToolBarCtrl((CToolBar*)((byte*)frame + 1048)), 32003, 5u);
        apr(frame);
        RestorePanesIfToolbarsHidden(frame);
    }

    /// <summary>
    /// Unlike RestoreAllPanes, this only calls apw when IsFindPaneVisible reports nonzero.
    /// </summary>
    internal static unsafe void OnRestorePanes(CMainFrame* frame)
    {
        SetToolBarButtonState(GetToolBarCtrl((CToolBar*)((byte*)frame + 1048)), 32003, 5u);
        if (IsFindPaneVisible(frame) != 0)
        {
            apw(frame);
        }
    }

    /// <summary>
    /// Calls apw only when bda returns false for both string objects at offsets 1832 and 1844, and
    /// returns apw's result; otherwise it returns 0.
    /// </summary>
    internal static unsafe int RestorePanesIfToolbarsHidden(CMainFrame* frame)
    {
        int result = 0;
        if (!bda((ATL.bd*)((byte*)frame + 1832)) && !bda((ATL.bd*)((byte*)frame + 1844)))
        {
            result = apw(frame);
        }
        return result;
    }

    internal static unsafe int IsFindPaneVisible(CMainFrame* frame)
    {
        return 0;
    }

    /// <summary>
    /// Updates the toolbar button first, then posts message 273 with wParam 57664 to the
    /// application thread's ID read at offset 48. Because the message is posted, the handler runs
    /// later on that thread's queue, not inside this call.
    /// </summary>
    internal static unsafe void PostAppAbout(CMainFrame* frame)
    {
        SetToolBarButtonState(GetToolBarCtrl((CToolBar*)((byte*)frame + 1048)), 57664, 5u);
        PostThreadMessage((CWinThread*)AfxGetApp(), 273u, 57664u, 0);
    }

    /// <summary>
    /// Together with OnAfterContentUpdate, this brackets a content change: both pass the same
    /// handle stored at offset 1772, to awr before and to aws after.
    /// </summary>
    internal static unsafe void OnBeforeContentUpdate(CMainFrame* frame)
    {
        awr(*(int*)((byte*)frame + 1772));
    }

    internal static unsafe void OnAfterContentUpdate(CMainFrame* frame)
    {
        aws(*(int*)((byte*)frame + 1772));
    }

    /// <summary>
    /// Sets the flag byte at offset 1826 before calling aqj, so aqj already sees the new value;
    /// HideBaseViewResourceBars clears it in the same order.
    /// </summary>
    internal static unsafe void ShowBaseViewResourceBars(CMainFrame* frame)
    {
        SetToolBarButtonState(GetToolBarCtrl((CToolBar*)((byte*)frame + 1236)), 32793, 5u);
        *(sbyte*)((byte*)frame + 1826) = 1;
        aqj(frame, 1);
    }

    internal static unsafe void HideBaseViewResourceBars(CMainFrame* frame)
    {
        *(sbyte*)((byte*)frame + 1826) = 0;
        aqj(frame, 0);
    }

    internal static unsafe void OnBaseViewsChanged(CMainFrame* frame)
    {
        aqk(frame);
    }

    internal static unsafe void OnToggleResourceList(CMainFrame* frame)
    {
        ToggleResourceListSplitter(frame);
    }

    /// <summary>
    /// Does nothing when no resource list window is stored at offset 1784. Otherwise the splitter
    /// at offset 232 receives ayx when the window is visible and ayy when it is hidden, so repeated
    /// calls alternate.
    /// </summary>
    internal static unsafe void ToggleResourceListSplitter(CMainFrame* frame)
    {
        CWnd* resourceList = *(CWnd**)((byte*)frame + 1784);
        if (resourceList != null)
        {
            if (IsWndVisible(resourceList) != 0)
            {
                ayx((CmxDynamicSplitter*)((byte*)frame + 232));
            }
            else
            {
                ayy((CmxDynamicSplitter*)((byte*)frame + 232));
            }
        }
    }

    /// <summary>
    /// Maps each sort command ID to a state flag and a sorting type. For example, 32829 yields
    /// state 1 with ByName, while 32827 yields state 0 with ByName. An unlisted ID keeps state 0
    /// and the default SortingType. After applying the choice, the value read back from awt is
    /// cached at offset 1812.
    /// </summary>
    internal static unsafe void OnSortCommand(CMainFrame* frame, uint nCommandID)
    {
        SortingType sortingType = default(SortingType);
        int state = 0;
        switch (nCommandID)
        {
            case 32826u:
                state = 0;
                sortingType = SortingType.Unsorted;
                break;
            case 32827u:
                state = 0;
                sortingType = SortingType.ByName;
                break;
            case 32828u:
                state = 0;
                sortingType = SortingType.ById;
                break;
            case 32829u:
                state = 1;
                sortingType = SortingType.ByName;
                break;
            case 32830u:
                state = 1;
                sortingType = SortingType.ById;
                break;
        }
        aww(*(int*)((byte*)frame + 1772), state, sortingType);
        *(int*)((byte*)frame + 1812) = (int)awt(*(int*)((byte*)frame + 1772));
    }

    /// <summary>
    /// Refreshes the same cached value at offset 1812 that OnSortCommand writes, so the cache
    /// follows order changes that come from the list itself; both pointer arguments are ignored.
    /// </summary>
    internal static unsafe void OnSortingOrderChanged(CMainFrame* frame, IntPtr pNotUsed1, IntPtr pNotUsed2)
    {
        *(int*)((byte*)frame + 1812) = (int)awt(*(int*)((byte*)frame + 1772));
    }

    /// <summary>
    /// Lazily creates a single proxy per delegate map: the handle slot sits at offset 4, and a
    /// proxy is built for the native frame only while the slot's target is null. Later calls return
    /// the same object, and the slot must have been allocated beforehand.
    /// </summary>
    internal static unsafe CMainFrame.delegate_proxy_type GetMainFrameProxy(msclr.delegate_map.@internal.cl* delegateMap, CMainFrame* pNativeTarget)
    {
        cr* proxyRoot = (cr*)((byte*)delegateMap + 4);
        if (GetMainFrameProxyRoot(proxyRoot) == null)
        {
            SetMainFrameProxyRoot(proxyRoot, new CMainFrame.delegate_proxy_type(pNativeTarget));
        }
        return GetMainFrameProxyRoot(proxyRoot);
    }

    /// <summary>
    /// The typed Set helpers below all retarget an already-allocated handle in place and return the
    /// slot pointer unchanged.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe cm* SetResourceChangedRoot(cm* root, ResourceChangedHandler t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe cn* SetStringChangedRoot(cn* root, StringChangedHandler t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe co* SetResourceSelectRoot(co* root, ResourceSelectHandler t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe cp* SetSortingOrderChangedRoot(cp* root, ResourceSortingOrderChangedHandler t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe fj* SetEventHandlerRoot(fj* root, EventHandler t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe fk* SetFontChangedRoot(fk* root, ResourceFontChangedHandler t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    /// <summary>
    /// Same lazy pattern as GetMainFrameProxy: the first call with a null target creates the
    /// preview proxy and stores it, and later calls reuse it.
    /// </summary>
    internal static unsafe CPreview.delegate_proxy_type GetPreviewProxy(msclr.delegate_map.@internal.fl* delegateMap, CPreview* pNativeTarget)
    {
        fm* proxyRoot = (fm*)((byte*)delegateMap + 4);
        if (GetPreviewProxyRoot(proxyRoot) == null)
        {
            SetPreviewProxyRoot(proxyRoot, new CPreview.delegate_proxy_type(pNativeTarget));
        }
        return GetPreviewProxyRoot(proxyRoot);
    }

    [DebuggerStepThrough]
    internal static unsafe cr* AllocMainFrameProxyRoot(cr* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = handle.ToInt32();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeMainFrameProxyRoot(cr* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Free();
        *(int*)root = 0;
    }

    [DebuggerStepThrough]
    internal static unsafe cr* SetMainFrameProxyRoot(cr* root, CMainFrame.delegate_proxy_type t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    internal static unsafe CMainFrame.delegate_proxy_type GetMainFrameProxyRoot(cr* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (CMainFrame.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Performs the same read as GetMainFrameProxyRoot.
    /// </summary>
    internal static unsafe CMainFrame.delegate_proxy_type ReadMainFrameProxyRoot(cr* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (CMainFrame.delegate_proxy_type)handle.Target;
    }

    [DebuggerStepThrough]
    internal static unsafe fm* SetPreviewProxyRoot(fm* root, CPreview.delegate_proxy_type t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Target = t;
        return root;
    }

    internal static unsafe CPreview.delegate_proxy_type GetPreviewProxyRoot(fm* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (CPreview.delegate_proxy_type)handle.Target;
    }

    internal static unsafe HFONT__* GetSafeFontHandle(CFont* font)
    {
        return font == null ? null : *(HFONT__**)((byte*)font + 4);
    }

    /// <summary>
    /// Reads the application object pointer at offset 4 of the current module state.
    /// </summary>
    internal static unsafe CWinApp* AfxGetApp()
    {
        return (CWinApp*)*(int*)((byte*)AfxGetModuleState() + 4);
    }

    internal static unsafe int PostThreadMessage(CWinThread* thread, uint message, uint wParam, int lParam)
    {
        return PostThreadMessageW((uint)*(int*)((byte*)thread + 48), message, wParam, lParam);
    }

    internal static unsafe int DeleteFile(char* lpFileName)
    {
        return DeleteFileW(lpFileName);
    }

    internal static unsafe int CopyFile(char* lpExistingFileName, char* lpNewFileName, int bFailIfExists)
    {
        return CopyFileW(lpExistingFileName, lpNewFileName, bFailIfExists);
    }

    internal static unsafe int ShowMessageBox(CWnd* window, char* lpszText, char* lpszCaption, uint nType)
    {
        return bfk(window, lpszText, lpszCaption, nType);
    }

    /// <summary>
    /// Sends the button ID as wParam and only the low 16 bits of the flag as lParam; for example, a
    /// bCheck of 0x10001 is sent as 1.
    /// </summary>
    internal static unsafe int CheckToolBarButton(CToolBarCtrl* toolBar, int nID, int bCheck)
    {
        return SendMessage(*(HWND__**)((byte*)toolBar + 32), 1026u, (uint)nID, (ushort)(bCheck & 65535));
    }

    /// <summary>
    /// A plain pointer cast: the toolbar wrapper's memory is used directly as the control wrapper,
    /// with the window handle read at offset 32.
    /// </summary>
    internal static unsafe CToolBarCtrl* GetToolBarCtrl(CToolBar* toolBar)
    {
        return (CToolBarCtrl*)toolBar;
    }

    /// <summary>
    /// Like CheckToolBarButton, this masks the state to 16 bits before sending it with the button
    /// ID.
    /// </summary>
    internal static unsafe int SetToolBarButtonState(CToolBarCtrl* toolBar, int nID, uint nState)
    {
        return SendMessage(*(HWND__**)((byte*)toolBar + 32), 1041u, (uint)nID, (ushort)(nState & 65535u));
    }

    internal static unsafe int IsWndVisible(CWnd* window)
    {
        return IsWindowVisible(*(HWND__**)((byte*)window + 32));
    }

    internal static unsafe int PostWindowMessage(CWnd* window, uint message, uint wParam, int lParam)
    {
        return PostMessageW(*(HWND__**)((byte*)window + 32), message, wParam, lParam);
    }

    /// <summary>
    /// Writes cx at offset 0 and cy at offset 4, then returns the same pointer so the call can be
    /// used inline.
    /// </summary>
    internal static unsafe CSize* InitSize(CSize* size, int initCX, int initCY)
    {
        *(int*)size = initCX;
        *(int*)((byte*)size + 4) = initCY;
        return size;
    }

    internal static unsafe void SetStatusBarBorders(CStatusBar* statusBar, int cxLeft, int cyTop, int cxRight, int cyBottom)
    {
        bft((CControlBar*)statusBar, cxLeft, cyTop, cxRight, cyBottom);
    }

    internal static unsafe uint GetBarStyle(CControlBar* controlBar)
    {
        return (uint)*(int*)((byte*)controlBar + 132);
    }

    /// <summary>
    /// Passes the numeric resource ID as the pointer value itself, truncated to 16 bits, which is
    /// the integer-resource form the Win32 loaders accept in place of a name.
    /// </summary>
    internal static unsafe int LoadToolBar(CToolBar* toolBar, uint nIDResource)
    {
        return ary(toolBar, (char*)(ushort)nIDResource);
    }

    /// <summary>
    /// Stores left, top, right and bottom at offsets 0, 4, 8 and 12 and returns the same pointer.
    /// </summary>
    internal static unsafe CRect* InitRect(CRect* rect, int l, int t, int r, int b)
    {
        *(int*)rect = l;
        *(int*)((byte*)rect + 4) = t;
        *(int*)((byte*)rect + 8) = r;
        *(int*)((byte*)rect + 12) = b;
        return rect;
    }

    internal static unsafe void InitPreviewDialog(CPreview.CPreviewDlg* dialog)
    {
    }

    internal static unsafe void ReleasePreviewDialog(CPreview.CPreviewDlg* dialog)
    {
    }

    internal static unsafe CLTUVMWDoc* GetDocument(CPreview* preview)
    {
        // Reads the document pointer stored at offset 84 of the view.
        return (CLTUVMWDoc*)*(int*)((byte*)preview + 84);
    }

    internal static unsafe CRuntimeClass* GetViewRuntimeClass()
    {
        return bhc();
    }

    internal static unsafe AFX_MSGMAP* GetPreviewMessageMap(CPreview* preview)
    {
        return asi();
    }

    internal static unsafe int OnCreatePreview(CPreview* preview, tagCREATESTRUCTW* cs)
    {
        return bgw((Microsoft.VisualC.MFC.CWinFormsView*)preview, cs);
    }

    internal static unsafe void OnDrawPreview(CPreview* preview, CDC* pDC)
    {
    }

    /// <summary>
    /// Casts the hosted WinForms control to PreviewControl; a control of another type throws
    /// InvalidCastException, and a missing control gives null, which callers then dereference.
    /// </summary>
    internal static unsafe MIVAFEN.PreviewControl GetPreviewControl(CPreview* preview)
    {
        Control control = WinFormsViewGetControl((Microsoft.VisualC.MFC.CWinFormsView*)preview);
        return (MIVAFEN.PreviewControl)control;
    }

    internal static unsafe void CreateManagedDialog(CPreview* preview, SortedList dialogData)
    {
        GetPreviewControl(preview).CreateManagedDialog(dialogData);
    }

    /// <summary>
    /// Runs the base sizing first and then compares against the cached height at offset 180 and
    /// width at offset 184. Only a real change updates the cache and calls ass. For example, a
    /// second call with the same 800×600 does nothing further.
    /// </summary>
    internal static unsafe void OnSizePreview(CPreview* preview, uint nType, int cx, int cy)
    {
        MIVAFEN.Module1.aib((CWnd*)preview, nType, cx, cy);
        if (*(int*)((byte*)preview + 180) != cy || *(int*)((byte*)preview + 184) != cx)
        {
            *(int*)((byte*)preview + 184) = cx;
            *(int*)((byte*)preview + 180) = cy;
            ass(preview);
        }
    }

    internal static unsafe void SetControlTranslation(CPreview* preview, uint uIDControl, char* sTranslation)
    {
        SetDialogControlText((CPreview.CPreviewDlg*)((byte*)preview + 192), uIDControl, sTranslation);
    }

    internal static unsafe void SetControlTranslation(CPreview* preview, char* sTranslation)
    {
        SetDialogControlText((CPreview.CPreviewDlg*)((byte*)preview + 192), sTranslation);
    }

    internal static unsafe void SetPageFont(CPreview* preview, PageType ePageType, CmxFont* pFont)
    {
        SetDialogPageFont((CPreview.CPreviewDlg*)((byte*)preview + 192), ePageType, pFont);
    }

    internal static unsafe void OnInitialUpdatePreview(CPreview* preview)
    {
        bgx((CView*)preview);
    }

    /// <summary>
    /// Returns null when the view has no document, before calling alc.
    /// </summary>
    internal static unsafe string GetDocumentString(CPreview* preview, string first, string second)
    {
        CLTUVMWDoc* document = GetDocument(preview);
        if (document == null)
        {
            return null;
        }
        return MIVAFEN.Module1.alc(document, first, second);
    }

    /// <summary>
    /// Frees each ControlImage record in the array at offset 128. A record holds the control index
    /// at +0, the image type at +4 and the handle at +8. Icons are destroyed and bitmaps deleted
    /// according to the type; other types keep their handle. Every record is freed either way, and
    /// the array is emptied last so it holds no pointers to freed memory.
    /// </summary>
    internal static unsafe void OnDestroyPreviewDialog(CPreview.CPreviewDlg* dialog)
    {
        uint imageCount = (uint)MIVAFEN.Module1.aif((CPtrArray*)((byte*)dialog + 128));
        void** images = GetPtrArrayData((CPtrArray*)((byte*)dialog + 128));
        for (uint index = 0u; index < imageCount; index++, images++)
        {
            CPreview.CPreviewDlg.ControlImage* image = *(CPreview.CPreviewDlg.ControlImage**)images;
            void* imageHandle = *(void**)((byte*)image + 8);
            if (imageHandle != null)
            {
                uint imageType = (uint)*(int*)((byte*)image + 4);
                if (imageType == SS_ICON)
                {
                    DestroyIcon((HICON__*)imageHandle);
                }
                else if (imageType == SS_BITMAP)
                {
                    DeleteObject(imageHandle);
                }
            }
            delete((void*)image);
        }
        RemoveAllFromPtrArray((CPtrArray*)((byte*)dialog + 128));
    }

    /// <summary>
    /// Looks up the child by ID and returns 0 without changes when none exists; otherwise it sets
    /// the text and returns 1.
    /// </summary>
    internal static unsafe int SetDialogControlText(CPreview.CPreviewDlg* dialog, uint uIDControl, char* sTranslation)
    {
        CWnd* control = bgs((CWnd*)dialog, (int)uIDControl);
        if (control == null)
        {
            return 0;
        }
        bgo(control, sTranslation);
        return 1;
    }

    /// <summary>
    /// Uses the control ID kept at offset 120 and returns 0 when it is 0. A null or empty
    /// translation puts back the text held in the string at offset 124 instead of blanking the
    /// control.
    /// </summary>
    internal static unsafe int SetDialogControlText(CPreview.CPreviewDlg* dialog, char* sTranslation)
    {
        int selectedControlId = *(int*)((byte*)dialog + 120);
        if (selectedControlId == 0)
        {
            return 0;
        }
        CWnd* control = bgs((CWnd*)dialog, selectedControlId);
        if (sTranslation == null || *sTranslation == '\0')
        {
            bgo(control, bcw((ATL.bd*)((byte*)dialog + 124)));
        }
        else
        {
            bgo(control, sTranslation);
        }
        return 1;
    }

    /// <summary>
    /// Maps each control type to a fixed page number, with -1 for None or any unlisted type.
    /// </summary>
    internal static unsafe int GetFontPage(CPreview.CPreviewDlg* dialog, CPreview.CPreviewDlg.ControlType eControlType)
    {
        switch (eControlType)
        {
            case CPreview.CPreviewDlg.ControlType.Button:
                return 11;
            case CPreview.CPreviewDlg.ControlType.CheckBox:
                return 12;
            case CPreview.CPreviewDlg.ControlType.RadioButton:
                return 13;
            case CPreview.CPreviewDlg.ControlType.Static:
                return 8;
            case CPreview.CPreviewDlg.ControlType.Edit:
                return 9;
            case CPreview.CPreviewDlg.ControlType.ComboBox:
                return 10;
            default:
                return -1;
        }
    }

    /// <summary>
    /// Converts the page type to a control type, and unlisted pages leave None so nothing happens.
    /// Fonts sit in 8-byte slots from offset 212, indexed by the enum value; a value of 2 lands at
    /// 228. The font is stored regardless, but atp is only applied when the int at offset 116 is
    /// nonzero.
    /// </summary>
    internal static unsafe void SetDialogPageFont(CPreview.CPreviewDlg* dialog, PageType ePageType, CmxFont* pFont)
    {
        CPreview.CPreviewDlg.ControlType controlType = CPreview.CPreviewDlg.ControlType.None;
        switch (ePageType)
        {
            case PageType.StaticFont:
                controlType = CPreview.CPreviewDlg.ControlType.Static;
                break;
            case PageType.EditFont:
                controlType = CPreview.CPreviewDlg.ControlType.Edit;
                break;
            case PageType.ComboBoxFont:
                controlType = CPreview.CPreviewDlg.ControlType.ComboBox;
                break;
            case PageType.ButtonFont:
                controlType = CPreview.CPreviewDlg.ControlType.Button;
                break;
            case PageType.CheckBoxFont:
                controlType = CPreview.CPreviewDlg.ControlType.CheckBox;
                break;
            case PageType.RadioButtonFont:
                controlType = CPreview.CPreviewDlg.ControlType.RadioButton;
                break;
        }
        if (controlType != CPreview.CPreviewDlg.ControlType.None)
        {
            ayp((CmxFont*)((byte*)dialog + 212 + (int)controlType * 8), (CFont*)pFont);
            if (*(int*)((byte*)dialog + 116) != 0)
            {
                atp(dialog, controlType);
            }
        }
    }

    internal static unsafe AFX_MSGMAP* GetPreviewDialogMessageMap(CPreview.CPreviewDlg* dialog)
    {
        return atr();
    }

    /// <summary>
    /// Calls the base routine first, then passes the dialog's device context to bgp only when the
    /// value at offset 148 is nonzero.
    /// </summary>
    internal static unsafe void AttachPreviewDc(CPreview.CPreviewDlg* dialog)
    {
        bgn((CDialog*)dialog);
        if (*(int*)((byte*)dialog + 148) != 0)
        {
            CDC* dc = MIVAFEN.Module1.aii((CWnd*)dialog);
            bgp(*(int*)((byte*)dialog + 148), dc);
        }
    }

    /// <summary>
    /// Pairs child windows, taken in sibling order, with image records by comparing each child's
    /// position with the record's stored index. A record is consumed only on a match, so records
    /// must be sorted by ascending index. For example, records for indices 1 and 3 skip child 0,
    /// attach at 1, skip 2 and attach at 3. The walk stops when the children or the records run
    /// out. Afterwards atp is applied to every type from Button up to, but not including, None.
    /// </summary>
    internal static unsafe int OnInitPreviewDialog(CPreview.CPreviewDlg* dialog)
    {
        bgm((CDialog*)dialog);
        uint imageCount = (uint)MIVAFEN.Module1.aif((CPtrArray*)((byte*)dialog + 128));
        void** images = GetPtrArrayData((CPtrArray*)((byte*)dialog + 128));
        CWnd* control = auw((CWnd*)dialog, GW_CHILD);
        uint imageIndex = 0u;
        uint controlIndex = 0u;
        while (control != null && imageIndex < imageCount)
        {
            CPreview.CPreviewDlg.ControlImage* image = *(CPreview.CPreviewDlg.ControlImage**)images;
            if ((int)controlIndex == *(int*)image)
            {
                images++;
                imageIndex++;
                void* imageHandle = *(void**)((byte*)image + 8);
                if (imageHandle != null)
                {
                    uint imageType = (uint)*(int*)((byte*)image + 4);
                    if (imageType == SS_ICON)
                    {
                        auu((CStatic*)control, (HICON__*)imageHandle);
                    }
                    else if (imageType == SS_BITMAP)
                    {
                        auv((CStatic*)control, (HBITMAP__*)imageHandle);
                    }
                }
            }
            control = auw(control, GW_HWNDNEXT);
            controlIndex++;
        }
        for (CPreview.CPreviewDlg.ControlType controlType = CPreview.CPreviewDlg.ControlType.Button; controlType < CPreview.CPreviewDlg.ControlType.None; controlType++)
        {
            atp(dialog, controlType);
        }
        return 0;
    }

    /// <summary>
    /// Allocates the empty handle that SetResourceChangedHandler and
    /// SetPreviewResourceChangedHandler retarget; it must run before either one.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe cm* AllocResourceChangedRoot(cm* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = handle.ToInt32();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeResourceChangedRoot(cm* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Free();
        *(int*)root = 0;
    }

    internal static unsafe ResourceChangedHandler GetResourceChangedRoot(cm* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (ResourceChangedHandler)handle.Target;
    }

    /// <summary>
    /// Allocates the handle slot used by SetEventHandlerRoot for the dialog's selection and
    /// text-changed delegates.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe fj* AllocEventHandlerRoot(fj* root)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = handle.ToInt32();
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FreeEventHandlerRoot(fj* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        handle.Free();
        *(int*)root = 0;
    }

    internal static unsafe EventHandler GetEventHandlerRoot(fj* root)
    {
        GCHandle handle = (GCHandle)new IntPtr(*(int*)root);
        return (EventHandler)handle.Target;
    }
}

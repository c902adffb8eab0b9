/*
 * Connects native MFC views, windows and GDI objects to managed WinForms code by reading their
 * fields at fixed byte offsets and wrapping Win32 calls. Managed objects that native structures
 * refer to are held in 32-bit GCHandle slots through a shared set of Alloc, Assign, Get and Free
 * helpers. A slot must be allocated before it is assigned or read, and freed once after its last
 * use. The resource list keeps a current page index and a per-page record of sorting type and
 * column inside the native object. ResourceListGoPage sets that index, and the sorting and search
 * helpers read it. Shade button handlers keep hover, focus and cancel flags in the button's bytes,
 * and ClearFocus, OnMouseLeave and SetHover invalidate the whole client area after changing them.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MFC = Microsoft.VisualC.MFC;

internal partial class Module1
{
    /// <summary>
    /// Offset of the handle field in the native GDI objects (CDC, CBitmap) and, on the next line,
    /// of the HWND in native window objects; DcBitBlt, DcSelectBitmap, DcGetSafeHdc and
    /// WindowHandleOf rely on them.
    /// </summary>
    private const int GdiHandleOffset = 4;
    private const int WindowHandleOffset = 32;

    /// <summary>
    /// Byte offsets into the native views. WinFormsViewGetControl chains them: the control is
    /// embedded at view+92, the control holds its site pointer at +80, and the site holds the
    /// events-helper root at +240.
    /// </summary>
    private const int DocumentOffset = 84;
    private const int WinFormsControlOffset = 92;
    private const int ControlSiteOffset = 80;
    private const int EventsHelperOffset = 240;

    /// <summary>
    /// Resource list state: the current page index is at 180, and five 8-byte sorting records start
    /// at 184. They end at 184 + 5*8 = 224, before the first delegate root; the three delegate
    /// roots sit at 228, 232 and 236.
    /// </summary>
    private const int CurrentPageOffset = 180;
    private const int SortingPropertiesOffset = 184;
    private const int StringChangedHandlerOffset = 228;
    private const int ListViewDoubleClickHandlerOffset = 232;
    private const int SortingOrderChangedHandlerOffset = 236;
    private const int NoPage = -1;

    /// <summary>
    /// Page indexes accepted by ResourceListGoPage. Pages 0 through StaticStringLastPage are the
    /// string pages, and they are the only ones ResourceListFindText searches.
    /// </summary>
    private const int MfcStringPage = 0;
    private const int DotNetStringPage = 1;
    private const int UnStringPage = 2;
    private const int MfcDialogPage = 3;
    private const int DotNetDialogPage = 4;
    private const int LastPage = 4;
    private const int StaticStringLastPage = 2;

    /// <summary>
    /// Field offsets inside the native shade button. The hover, focus and cancel flags at 104, 452
    /// and 453 are single bytes, and the push-button and style fields are 32-bit ints. The handle
    /// at 488 is tested against zero before any tooltip call.
    /// </summary>
    private const int ShadeButtonTooltipTextOffset = 96;
    private const int ShadeButtonHoverTextOffset = 100;
    private const int ShadeButtonIsOverOffset = 104;
    private const int ShadeButtonIsPushButtonOffset = 108;
    private const int ShadeButtonStyleOffset = 112;
    private const int ShadeButtonIsFocusedOffset = 452;
    private const int ShadeButtonIsCancelOffset = 453;
    private const int ShadeButtonToolTipOffset = 456;
    private const int ShadeButtonToolTipHandleOffset = 488;
    private const int ShadeButtonTextAlignOffset = 652;

    /// <summary>
    /// Reads the HWND stored at offset 32 of a native window object; every window helper below goes
    /// through this to reach the Win32 handle.
    /// </summary>
    private static unsafe HWND__* WindowHandleOf(void* window)
    {
        return *(HWND__**)((byte*)window + WindowHandleOffset);
    }

    /// <summary>
    /// Each root slot holds a GCHandle in a 32-bit slot, as the native class lays it out, so the
    /// managed object it points to stays reachable while native code holds only the slot.
    /// </summary>
    private static unsafe void AllocRoot(void* root, object target)
    {
        *(int*)root = GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt32();
    }

    /// <summary>
    /// Releases the handle stored in the slot and zeroes the slot, so it must be paired with
    /// exactly one AllocRoot on the same slot.
    /// </summary>
    private static unsafe void FreeRoot(void* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Returns the object the slot's handle points to. The target is null until something is
    /// assigned, and the event handlers below treat that as no listener being set.
    /// </summary>
    private static unsafe object RootTarget(void* root)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        return handle.Target;
    }

    /// <summary>
    /// Retargets the existing handle instead of allocating a new one, so the slot must already hold
    /// a handle from AllocRoot.
    /// </summary>
    private static unsafe void SetRootTarget(void* root, object target)
    {
        GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)root));
        handle.Target = target;
    }

    /// <summary>
    /// The typed wrappers follow one pattern. Alloc creates the handle with a null target, Assign
    /// (where present) sets the target, Get or Deref cast it back, and Free releases it. A cast
    /// throws InvalidCastException if the slot holds an object of another type.
    /// </summary>
    [DebuggerStepThrough]
    internal static unsafe fk* FontChangedRootAlloc(fk* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void FontChangedRootFree(fk* root)
    {
        FreeRoot(root);
    }

    internal static unsafe ResourceFontChangedHandler FontChangedRootGet(fk* root)
    {
        return (ResourceFontChangedHandler)RootTarget(root);
    }

    [DebuggerStepThrough]
    internal static unsafe fv* HashtableRootAlloc(fv* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void HashtableRootFree(fv* root)
    {
        FreeRoot(root);
    }

    [DebuggerStepThrough]
    internal static unsafe fv* HashtableRootAssign(fv* root, Hashtable table)
    {
        SetRootTarget(root, table);
        return root;
    }

    internal static unsafe Hashtable HashtableRootGet(fv* root)
    {
        return (Hashtable)RootTarget(root);
    }

    internal static unsafe Hashtable HashtableRootDeref(fv* root)
    {
        return (Hashtable)RootTarget(root);
    }

    [DebuggerStepThrough]
    internal static unsafe fw* SortedListRootAlloc(fw* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void SortedListRootFree(fw* root)
    {
        FreeRoot(root);
    }

    [DebuggerStepThrough]
    internal static unsafe fw* SortedListRootAssign(fw* root, SortedList list)
    {
        SetRootTarget(root, list);
        return root;
    }

    internal static unsafe SortedList SortedListRootGet(fw* root)
    {
        return (SortedList)RootTarget(root);
    }

    [DebuggerStepThrough]
    internal static unsafe fm* PreviewProxyRootAlloc(fm* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void PreviewProxyRootFree(fm* root)
    {
        FreeRoot(root);
    }

    internal static unsafe CPreview.delegate_proxy_type PreviewProxyRootGet(fm* root)
    {
        return (CPreview.delegate_proxy_type)RootTarget(root);
    }

    /// <summary>
    /// Returns the previous icon handle, which is the static control's reply to the message.
    /// </summary>
    internal static unsafe HICON__* StaticSetIcon(CStatic* control, HICON__* hIcon)
    {
        // STM_SETICON
        return (HICON__*)SendMessage(WindowHandleOf(control), 368u, hIcon, 0);
    }

    internal static unsafe HBITMAP__* StaticSetBitmap(CStatic* control, HBITMAP__* hBitmap)
    {
        // STM_SETIMAGE with IMAGE_BITMAP
        return (HBITMAP__*)SendMessage(WindowHandleOf(control), 370u, 0u, hBitmap);
    }

    /// <summary>
    /// Looks up the related window handle with GetWindow and maps it back to a native window object
    /// through bgt; nCmd takes the Win32 GetWindow codes.
    /// </summary>
    internal static unsafe CWnd* WindowGetWindow(CWnd* window, uint nCmd)
    {
        return bgt(GetWindow(WindowHandleOf(window), nCmd));
    }

    /// <summary>
    /// Passes the font's GDI handle, obtained through anm, as wParam and bRedraw as lParam; a
    /// nonzero bRedraw makes the window repaint right away.
    /// </summary>
    internal static unsafe void WindowSetFont(CWnd* window, CFont* pFont, int bRedraw)
    {
        // WM_SETFONT
        SendMessage(WindowHandleOf(window), 48u, anm((CGdiObject*)pFont), bRedraw);
    }

    /// <summary>
    /// CRect and tagRECT share the same four-int layout, so the pointer is reinterpreted without
    /// copying anything.
    /// </summary>
    internal static unsafe tagRECT* RectAsRect(CRect* rect)
    {
        return (tagRECT*)rect;
    }

    internal static unsafe void WindowGetClientRect(CWnd* window, tagRECT* lpRect)
    {
        GetClientRect(WindowHandleOf(window), lpRect);
    }

    /// <summary>
    /// Leaves the rectangle's fields as they are and only returns the pointer; callers that need
    /// defined values fill them, for example through the two-argument RectInit.
    /// </summary>
    internal static unsafe CRect* RectInit(CRect* rect)
    {
        return rect;
    }

    internal static unsafe CPoint* PointInit(CPoint* point, int initX, int initY)
    {
        ((int*)point)[0] = initX;
        ((int*)point)[1] = initY;
        return point;
    }

    /// <summary>
    /// The rect is read as left, top, right, bottom. For (10, 20, 110, 70) the width is 110 - 10 =
    /// 100 and the height 70 - 20 = 50, and a rect whose right is less than its left gives a
    /// negative width.
    /// </summary>
    internal static unsafe int RectWidth(CRect* rect)
    {
        return ((int*)rect)[2] - ((int*)rect)[0];
    }

    internal static unsafe int RectHeight(CRect* rect)
    {
        return ((int*)rect)[3] - ((int*)rect)[1];
    }

    internal static unsafe void WindowGetWindowRect(CWnd* window, tagRECT* lpRect)
    {
        GetWindowRect(WindowHandleOf(window), lpRect);
    }

    internal static unsafe MFC.CWinFormsEventsHelper EventsHelperRootGet(gc* root)
    {
        return (MFC.CWinFormsEventsHelper)RootTarget(root);
    }

    internal static unsafe MFC.CWinFormsEventsHelper EventsHelperRootDeref(gc* root)
    {
        return (MFC.CWinFormsEventsHelper)RootTarget(root);
    }

    /// <summary>
    /// Reads the events-helper root at site+240 and returns the helper's Control, raising an MFC
    /// invalid-argument exception when that Control is null.
    /// </summary>
    internal static unsafe Control ControlSiteGetControl(MFC.CWinFormsControlSite* site)
    {
        Control control = EventsHelperRootGet((gc*)((byte*)site + EventsHelperOffset)).Control;
        if (EventsHelperRootDeref((gc*)((byte*)site + EventsHelperOffset)) == null || control == null)
        {
            AfxThrowInvalidArgException();
        }
        return control;
    }

    /// <summary>
    /// A control with a null site pointer at offset 80 yields null without any exception; otherwise
    /// the lookup goes through ControlSiteGetControl, which may throw.
    /// </summary>
    internal static unsafe Control WinFormsControlGetControl(MFC.gd* winFormsControl)
    {
        MFC.CWinFormsControlSite* site = *(MFC.CWinFormsControlSite**)((byte*)winFormsControl + ControlSiteOffset);
        Control control = null;
        if (site != null)
        {
            control = ControlSiteGetControl(site);
        }
        return control;
    }

    /// <summary>
    /// The WinForms control object is embedded in the view at offset 92, so the offset is added
    /// rather than dereferenced.
    /// </summary>
    internal static unsafe Control WinFormsViewGetControl(MFC.CWinFormsView* view)
    {
        return WinFormsControlGetControl((MFC.gd*)((byte*)view + WinFormsControlOffset));
    }

    /// <summary>
    /// Does no drawing of its own for the view.
    /// </summary>
    internal static unsafe void WinFormsViewOnDraw(MFC.CWinFormsView* view, CDC* pDC)
    {
    }

    /// <summary>
    /// Unlike the other Alloc helpers, this one sets the target at once, so the Type stays
    /// reachable for as long as the slot is allocated.
    /// </summary>
    internal static unsafe gg* TypeRootAlloc(gg* root, Type type)
    {
        AllocRoot(root, type);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void TypeRootFree(gg* root)
    {
        FreeRoot(root);
    }

    internal static unsafe void WinFormsControlDestroy(MFC.gd* winFormsControl)
    {
        bhb((CWnd*)winFormsControl);
    }

    [DebuggerStepThrough]
    internal static unsafe gj* HandleRootAlloc(gj* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void HandleRootFree(gj* root)
    {
        FreeRoot(root);
    }

    /// <summary>
    /// Returns a pointer rather than a value, so callers can both read and set the page. NoPage
    /// (-1) makes the sorting helpers skip their work.
    /// </summary>
    private static unsafe int* ResourceListCurrentPage(CResourceList* list)
    {
        return (int*)((byte*)list + CurrentPageOffset);
    }

    // Each page holds the sorting type followed by the sorted column.
    private static unsafe int* ResourceListSorting(CResourceList* list, int page)
    {
        // Each record is 8 bytes, so page 3 starts at 184 + 3*8 = 208. Index 0 (offset 208) holds
        // the sorting type and index 1 (offset 212) holds the column.
        return (int*)((byte*)list + SortingPropertiesOffset + page * 8);
    }

    /// <summary>
    /// Reads the document pointer at offset 84 as a 32-bit int, matching the native object's 32-bit
    /// layout.
    /// </summary>
    internal static unsafe CLTUVMWDoc* ResourceListGetDocument(CResourceList* list)
    {
        return (CLTUVMWDoc*)*(int*)((byte*)list + DocumentOffset);
    }

    internal static unsafe CRuntimeClass* ResourceListGetBaseClass()
    {
        return bhc();
    }

    internal static unsafe AFX_MSGMAP* ResourceListGetMessageMap(CResourceList* list)
    {
        return awc();
    }

    /// <summary>
    /// Both ResourceList and ResourceView forward PreCreateWindow to bgw and OnInitialUpdate to
    /// bgx, treating the view as its CWinFormsView or CView base.
    /// </summary>
    internal static unsafe int ResourceListPreCreateWindow(CResourceList* list, tagCREATESTRUCTW* cs)
    {
        return bgw((MFC.CWinFormsView*)list, cs);
    }

    internal static unsafe void ResourceListOnPrepareDC(CResourceList* list, CDC* pDC)
    {
        CLTUVMWDoc* pDoc = ResourceListGetDocument(list);
    }

    /// <summary>
    /// The cast throws InvalidCastException if the hosted control is not a ListViewControl, while a
    /// null control passes through as null.
    /// </summary>
    internal static unsafe MIVAFEN.ListViewControl ResourceListGetView(CResourceList* list)
    {
        Control pWinView = WinFormsViewGetControl((MFC.CWinFormsView*)list);
        return (MIVAFEN.ListViewControl)pWinView;
    }

    internal static unsafe void ResourceListOnInitialUpdate(CResourceList* list)
    {
        bgx((CView*)list);
    }

    /// <summary>
    /// Only the first selected item goes to the handler stored at offset 232, together with a zero
    /// pointer. Nothing is invoked when no handler is stored or nothing is selected.
    /// </summary>
    internal static unsafe void ResourceListOnListViewDoubleClick(CResourceList* list, object sender, EventArgs e)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        ListView.SelectedListViewItemCollection pSelectedItems = pView.GetSelectedItems();
        co* pHandlerRoot = (co*)((byte*)list + ListViewDoubleClickHandlerOffset);
        if (ResourceSelectRootGet(pHandlerRoot) != null && pSelectedItems.Count != 0)
        {
            ResourceSelectHandler pListViewDoubleClickHandler = ResourceSelectRootGet(pHandlerRoot);
            pListViewDoubleClickHandler.Invoke(pSelectedItems[0], IntPtr.Zero);
        }
    }

    /// <summary>
    /// The sender must be a StringResource and its ResourcePtr a string, or the casts throw. The
    /// row is refreshed through UpdateItem before the handler at offset 228 is given the original
    /// string and TranslatedString.
    /// </summary>
    internal static unsafe void ResourceListOnStringChanged(CResourceList* list, object sender, EventArgs e)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        MIVAFEN.StringResource pStringResource = (MIVAFEN.StringResource)sender;
        string pOriginalString = (string)pStringResource.ResourcePtr;
        pView.UpdateItem(pStringResource);

        cn* pHandlerRoot = (cn*)((byte*)list + StringChangedHandlerOffset);
        if (StringChangedRootGet(pHandlerRoot) != null)
        {
            StringChangedHandler pStringChangedHandler = StringChangedRootGet(pHandlerRoot);
            pStringChangedHandler.Invoke(pOriginalString, pStringResource.TranslatedString);
        }
    }

    /// <summary>
    /// Only empties the list view; rows come back when ResourceListGoPage loads a page.
    /// </summary>
    internal static unsafe void ResourceListOnResourceNeedsRefresh(CResourceList* list)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        pView.Clear();
    }

    /// <summary>
    /// Records the column and sorting type for the current page and notifies the handler at offset
    /// 236 with two zero pointers, but does not re-sort the view. ResourceListSortResources is the
    /// variant that applies the order. With no current page, nothing is stored and no handler is
    /// called.
    /// </summary>
    internal static unsafe void ResourceListOnSortingOrderChanged(CResourceList* list, int iColumn, SortingType eSortingType)
    {
        int iCurrentPage = *ResourceListCurrentPage(list);
        if (iCurrentPage != NoPage)
        {
            int* pSorting = ResourceListSorting(list, iCurrentPage);
            pSorting[1] = iColumn;
            pSorting[0] = (int)eSortingType;

            cp* pHandlerRoot = (cp*)((byte*)list + SortingOrderChangedHandlerOffset);
            if (SortingOrderChangedRootGet(pHandlerRoot) != null)
            {
                ResourceSortingOrderChangedHandler pResourceSortingOrderChangedHandler = SortingOrderChangedRootGet(pHandlerRoot);
                pResourceSortingOrderChangedHandler.Invoke(IntPtr.Zero, IntPtr.Zero);
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ResourceListGoPage(CResourceList* list, int iCurrentPage)
    {
        MIVAFEN.ListViewControl.ResourceType eResourceType;
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        CLTUVMWDoc* pDoc = ResourceListGetDocument(list);

        if (iCurrentPage > LastPage)
        {
            return false;
        }
        *ResourceListCurrentPage(list) = iCurrentPage;
        switch (iCurrentPage)
        {
            case MfcStringPage:
                eResourceType = MIVAFEN.ListViewControl.ResourceType.eMfcString;
                break;

            case DotNetStringPage:
                eResourceType = MIVAFEN.ListViewControl.ResourceType.eDotNetString;
                break;

            case UnStringPage:
                eResourceType = MIVAFEN.ListViewControl.ResourceType.eUnString;
                break;

            case MfcDialogPage:
                eResourceType = MIVAFEN.ListViewControl.ResourceType.eMfcDialog;
                break;

            case DotNetDialogPage:
                eResourceType = MIVAFEN.ListViewControl.ResourceType.eDotNetDialog;
                break;

            // NoPage (-1) lands here and shows eNotDefined; the sorting step then does nothing
            // because it checks for NoPage.
            default:
                eResourceType = MIVAFEN.ListViewControl.ResourceType.eNotDefined;
                break;
        }
        // The Hashtable for this page comes from aky, given the document and the page index, and
        // the view shows it under the matching resource type.
        Hashtable pResources = aky(pDoc, iCurrentPage);
        pView.SetResorces(eResourceType, pResources);
        ResourceListEnableResourceSorting(list);
        return true;
    }

    /// <summary>
    /// Turns the view's bool into a native BOOL, 1 when the selection moved and 0 otherwise; the
    /// previous-item variant below does the same.
    /// </summary>
    internal static unsafe int ResourceListSelectNextItem(CResourceList* list)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        return pView.SelectNextItem() ? 1 : 0;
    }

    internal static unsafe int ResourceListSelectPreviousItem(CResourceList* list)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        return pView.SelectPrevItem() ? 1 : 0;
    }

    internal static unsafe PositionResource ResourceListGetSelectedPosition(CResourceList* list)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        return pView.GetSelectedResourcePosition();
    }

    /// <summary>
    /// Only string pages 0 to 2 are searched; on the dialog pages the result is eNoneFound without
    /// asking the view. NoPage is below the limit, so it still reaches FindItem.
    /// </summary>
    internal static unsafe FindResult ResourceListFindText(CResourceList* list, s_FindSpecification* pFindSpec)
    {
        FindResult eResult = FindResult.eNoneFound;
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        if (*ResourceListCurrentPage(list) > StaticStringLastPage)
        {
            return eResult;
        }
        return pView.FindItem(pFindSpec);
    }

    internal static unsafe object ResourceListGetCurrentStringName(CResourceList* list, ListViewItem selItem)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        object pResourceName = pView.GetStringTypeDescriptor(selItem);
        return pResourceName;
    }

    /// <summary>
    /// Stores the order as ResourceListOnSortingOrderChanged does, but raises no notification and
    /// then applies the order to the view. With no current page nothing is stored, and the apply
    /// step does nothing.
    /// </summary>
    internal static unsafe void ResourceListSortResources(CResourceList* list, int iColumn, SortingType eSortingType)
    {
        int iCurrentPage = *ResourceListCurrentPage(list);
        if (iCurrentPage != NoPage)
        {
            int* pSorting = ResourceListSorting(list, iCurrentPage);
            pSorting[1] = iColumn;
            pSorting[0] = (int)eSortingType;
        }
        ResourceListEnableResourceSorting(list);
    }

    /// <summary>
    /// Reads back the record for the current page and passes its column and type to the view. This
    /// is where a stored order reaches the view's SortResources, for both GoPage and SortResources.
    /// </summary>
    internal static unsafe void ResourceListEnableResourceSorting(CResourceList* list)
    {
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        int iCurrentPage = *ResourceListCurrentPage(list);
        if (iCurrentPage != NoPage)
        {
            int* pSorting = ResourceListSorting(list, iCurrentPage);
            pView.SortResources(pSorting[1], (SortingType)pSorting[0]);
        }
    }

    /// <summary>
    /// Without a current page the outputs fall back to column 0 and ascending order, so callers
    /// always receive defined values; both output pointers must be valid.
    /// </summary>
    internal static unsafe void ResourceListGetSortingProperties(CResourceList* list, int* iColumn, SortingType* eSortingType)
    {
        int iCurrentPage = *ResourceListCurrentPage(list);
        if (iCurrentPage != NoPage)
        {
            int* pSorting = ResourceListSorting(list, iCurrentPage);
            *iColumn = pSorting[1];
            *eSortingType = (SortingType)pSorting[0];
        }
        else
        {
            *iColumn = 0;
            *eSortingType = SortingType.SortAscending;
        }
    }

    [DebuggerStepThrough]
    internal static unsafe cn* StringChangedRootAlloc(cn* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void StringChangedRootFree(cn* root)
    {
        FreeRoot(root);
    }

    internal static unsafe StringChangedHandler StringChangedRootGet(cn* root)
    {
        return (StringChangedHandler)RootTarget(root);
    }

    [DebuggerStepThrough]
    internal static unsafe co* ResourceSelectRootAlloc(co* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void ResourceSelectRootFree(co* root)
    {
        FreeRoot(root);
    }

    internal static unsafe ResourceSelectHandler ResourceSelectRootGet(co* root)
    {
        return (ResourceSelectHandler)RootTarget(root);
    }

    [DebuggerStepThrough]
    internal static unsafe cp* SortingOrderChangedRootAlloc(cp* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void SortingOrderChangedRootFree(cp* root)
    {
        FreeRoot(root);
    }

    internal static unsafe ResourceSortingOrderChangedHandler SortingOrderChangedRootGet(cp* root)
    {
        return (ResourceSortingOrderChangedHandler)RootTarget(root);
    }

    /// <summary>
    /// Creates the delegate proxy for pNativeTarget the first time the map is asked, keeps it in
    /// the root at map+4, and returns that same proxy on later calls. The root must already hold a
    /// handle from ResourceListProxyRootAlloc, because assigning only retargets it. A later call
    /// with a different pNativeTarget still gets the first proxy.
    /// </summary>
    internal static unsafe CResourceList.delegate_proxy_type GetResourceListProxy(msclr.delegate_map.@internal.cq* map, CResourceList* pNativeTarget)
    {
        ct* pProxyRoot = (ct*)((byte*)map + 4);
        if (ResourceListProxyRootGet(pProxyRoot) == null)
        {
            ResourceListProxyRootAssign(pProxyRoot, new CResourceList.delegate_proxy_type(pNativeTarget));
        }
        return ResourceListProxyRootGet(pProxyRoot);
    }

    [DebuggerStepThrough]
    internal static unsafe ct* ResourceListProxyRootAlloc(ct* root)
    {
        AllocRoot(root, null);
        return root;
    }

    [DebuggerStepThrough]
    internal static unsafe void ResourceListProxyRootFree(ct* root)
    {
        FreeRoot(root);
    }

    [DebuggerStepThrough]
    internal static unsafe ct* ResourceListProxyRootAssign(ct* root, CResourceList.delegate_proxy_type proxy)
    {
        SetRootTarget(root, proxy);
        return root;
    }

    internal static unsafe CResourceList.delegate_proxy_type ResourceListProxyRootGet(ct* root)
    {
        return (CResourceList.delegate_proxy_type)RootTarget(root);
    }

    internal static unsafe CResourceList.delegate_proxy_type ResourceListProxyRootDeref(ct* root)
    {
        return (CResourceList.delegate_proxy_type)RootTarget(root);
    }

    /// <summary>
    /// Uses the same offset 84 as ResourceListGetDocument but reads the field as a pointer.
    /// </summary>
    internal static unsafe CLTUVMWDoc* ResourceViewGetDocument(CResourceView* view)
    {
        return *(CLTUVMWDoc**)((byte*)view + DocumentOffset);
    }

    internal static unsafe CRuntimeClass* ResourceViewGetBaseClass()
    {
        return bhc();
    }

    internal static unsafe AFX_MSGMAP* ResourceViewGetMessageMap(CResourceView* view)
    {
        return axx();
    }

    internal static unsafe int ResourceViewPreCreateWindow(CResourceView* view, tagCREATESTRUCTW* cs)
    {
        return bgw((MFC.CWinFormsView*)view, cs);
    }

    internal static unsafe void ResourceViewOnPrepareDC(CResourceView* view, CDC* pDC)
    {
        CLTUVMWDoc* pDoc = ResourceViewGetDocument(view);
    }

    /// <summary>
    /// The cast throws if the hosted control is of another type. A null control stays null, and
    /// DisplayResourceProperties and ClearCurrentDisplay check for that.
    /// </summary>
    internal static unsafe MIVAFEN.PropertyGridControl ResourceViewGetView(CResourceView* view)
    {
        Control pWinView = WinFormsViewGetControl((MFC.CWinFormsView*)view);
        MIVAFEN.PropertyGridControl pPropertyGrid = (MIVAFEN.PropertyGridControl)pWinView;
        return pPropertyGrid;
    }

    internal static unsafe void ResourceViewOnInitialUpdate(CResourceView* view)
    {
        bgx((CView*)view);
    }

    internal static unsafe void ResourceViewDisplayResourceProperties(CResourceView* view, object selectedItem)
    {
        MIVAFEN.PropertyGridControl pPropertyGrid = ResourceViewGetView(view);
        if (pPropertyGrid != null)
        {
            pPropertyGrid.SelectObject(selectedItem);
        }
    }

    internal static unsafe void ResourceViewClearCurrentDisplay(CResourceView* view)
    {
        MIVAFEN.PropertyGridControl pPropertyGrid = ResourceViewGetView(view);
        if (pPropertyGrid != null)
        {
            pPropertyGrid.SelectObject(null);
        }
    }

    /// <summary>
    /// Maps the managed window's handle to a native window through bgt and forwards to the native
    /// MessageError overload with the same string ID and icon type.
    /// </summary>
    internal static unsafe void MessageError(IWin32Window hParent, uint uIDString, uint nTypeIcon)
    {
        CWnd* pParent = bgt((HWND__*)hParent.Handle.ToPointer());
        MessageError(pParent, uIDString, nTypeIcon);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsContextIncluded(char* sDest, s_FindSpecification* pFindSpec)
    {
        bool bFound = false;
        char* ptrCur = sDest;
        int iIndex = 0;
        int iLgSrcString = (int)wcslen(sDest);
        int iLenFindString = bdl((ATL.bd*)pFindSpec);
        char* pReplStr = bcw((ATL.bd*)pFindSpec);
        byte* pFindFlags = (byte*)pFindSpec;

        // Start positions run from 0 to length(sDest) - length(find), so a search text longer than
        // sDest never enters the loop and gives false. An empty search text compares zero
        // characters, which yields 0, so it matches at index 0 unless whole word rejects it.
        while (!bFound && iIndex <= iLgSrcString - iLenFindString)
        {
            // match case
            if (pFindFlags[9] != 0)
            {
                bFound = wcsncmp(ptrCur, pReplStr, (uint)iLenFindString) == 0;
            }
            else
            {
                bFound = _wcsnicmp(ptrCur, pReplStr, (uint)iLenFindString) == 0;
            }
            // whole word
            if (bFound && pFindFlags[8] != 0)
            {
                if (iIndex != 0)
                {
                    // Checked only when the match doesn't start at index 0, so the character
                    // before sDest is never read.
                    bFound = iswalpha(ptrCur[-1]) == 0;
                }
                // Skipped when the match reaches the end of sDest, so only a character inside the
                // string is tested on the right.
                if (bFound && iIndex != iLgSrcString - iLenFindString)
                {
                    bFound = iswalpha(ptrCur[iLenFindString]) == 0;
                }
            }
            ptrCur++;
            iIndex++;
        }

        return bFound;
    }

    internal static unsafe int MessageBox(HWND__* hWnd, char* lpText, char* lpCaption, uint uType)
    {
        return MessageBoxW(hWnd, lpText, lpCaption, uType);
    }

    internal static unsafe AFX_MSGMAP* DynamicSplitterGetMessageMap(CmxDynamicSplitter* splitter)
    {
        return ayv();
    }

    internal static unsafe void MxStringRelease(CmxString* text)
    {
        bcx((ATL.bc*)text);
    }

    internal static unsafe AFX_MSGMAP* ShadeButtonGetMessageMap(CmxShadeButton* button)
    {
        return azd();
    }

    /// <summary>
    /// Maps the alignment value to the internal code 0 (left), 1 (centre) or 2 (right). Only the
    /// exact values 256 and 512 match, so zero or any value with other bits set, such as 768,
    /// becomes 1.
    /// </summary>
    internal static unsafe void ShadeButtonSetTextAlign(CmxShadeButton* button, uint nTextAlign)
    {
        int* pTextAlign = (int*)((byte*)button + ShadeButtonTextAlignOffset);
        switch (nTextAlign)
        {
            case 256: // BS_LEFT
                *pTextAlign = 0;
                break;
            case 512: // BS_RIGHT
                *pTextAlign = 2;
                break;
            default:
                *pTextAlign = 1;
                break;
        }
    }

    /// <summary>
    /// Returns nonzero without painting, which tells Windows the background has been handled, so no
    /// default erase runs.
    /// </summary>
    internal static unsafe int ShadeButtonOnEraseBkgnd(CmxShadeButton* button, CDC* pDC)
    {
        return 1;
    }

    /// <summary>
    /// Clears the focus flag at byte 452 and invalidates the whole client area, with erasing, only
    /// when the flag was set. It always returns 0 and ignores the message parameters.
    /// </summary>
    internal static unsafe int ShadeButtonClearFocus(CmxShadeButton* button, uint c, int e)
    {
        byte* fields = (byte*)button;
        if (fields[ShadeButtonIsFocusedOffset] == 0)
        {
            return 0;
        }
        fields[ShadeButtonIsFocusedOffset] = 0;
        InvalidateRect(WindowHandleOf(button), null, 1);
        return 0;
    }

    /// <summary>
    /// If this button holds the mouse capture, the capture is released and the byte at 453 is reset
    /// before bdi is called.
    /// </summary>
    internal static unsafe void ShadeButtonOnKillFocus(CmxShadeButton* button, CWnd* pNewWnd)
    {
        if (GetCapture() == WindowHandleOf(button))
        {
            ReleaseCapture();
            ((byte*)button)[ShadeButtonIsCancelOffset] = 0;
        }
        bdi((CWnd*)button);
    }

    /// <summary>
    /// Acts only when the hover flag is set. It clears the flag, restores the plain tooltip text if
    /// the tooltip handle is nonzero, and repaints, returning 0 in every case.
    /// </summary>
    internal static unsafe int ShadeButtonOnMouseLeave(CmxShadeButton* button, uint c, int e)
    {
        byte* fields = (byte*)button;
        if (fields[ShadeButtonIsOverOffset] != 0)
        {
            fields[ShadeButtonIsOverOffset] = 0;
            if (*(int*)(fields + ShadeButtonToolTipHandleOffset) != 0)
            {
                bht((CToolTipCtrl*)(fields + ShadeButtonToolTipOffset), bcw((ATL.bd*)(fields + ShadeButtonTooltipTextOffset)), (CWnd*)button, 0u);
            }
            InvalidateRect(WindowHandleOf(button), null, 1);
        }
        return 0;
    }

    /// <summary>
    /// bdi runs only for buttons whose push-button field is 0 and only for keys other than the
    /// space bar, so push buttons never reach it from here.
    /// </summary>
    internal static unsafe void ShadeButtonOnKeyUp(CmxShadeButton* button, uint nChar, uint nRepCnt, uint nFlags)
    {
        // VK_SPACE is left to the push button handling
        if (*(int*)((byte*)button + ShadeButtonIsPushButtonOffset) == 0 && nChar != 32u)
        {
            bdi((CWnd*)button);
        }
    }

    /// <summary>
    /// Sets the hover flag from c (nonzero means hovering), then adjusts it by style. Style 0
    /// forces the flag back to 0 even when c is nonzero, so the tooltip then shows the plain text.
    /// </summary>
    internal static unsafe int ShadeButtonSetHover(CmxShadeButton* button, uint c, int e)
    {
        byte* fields = (byte*)button;
        byte bIsOver = (byte)(c != 0u ? 1 : 0);
        fields[ShadeButtonIsOverOffset] = bIsOver;

        uint btnStyle = (uint)(*(int*)(fields + ShadeButtonStyleOffset));
        if (btnStyle == 0u)
        {
            fields[ShadeButtonIsOverOffset] = 0;
        }
        else if (btnStyle == 4u && bIsOver != 0)
        {
            // radio button: notify the other buttons of the group
            CWnd* pWnd = bgt(GetParent(WindowHandleOf(button)));
            HWND__* hwGroupWnd = pWnd != null ? WindowHandleOf(pWnd) : null;

            HWND__* hwGroupButton = WindowHandleOf(button);
            if (hwGroupButton != null && hwGroupWnd != null)
            {
                HWND__* hwFirstGroupButton = null;
                // Walks the dialog group starting after this button. GetNextDlgGroupItem wraps
                // within the group, so the first handle seen is remembered and the loop stops when
                // it comes round again. Every button except this one is sent message 1280 with
                // zero parameters.
                hwGroupButton = GetNextDlgGroupItem(hwGroupWnd, hwGroupButton, 0);
                if (hwGroupButton != null)
                {
                    do
                    {
                        if (hwGroupButton == null)
                        {
                            break;
                        }
                        if (hwFirstGroupButton == null)
                        {
                            hwFirstGroupButton = hwGroupButton;
                        }
                        if (hwGroupButton != WindowHandleOf(button))
                        {
                            SendMessageW(hwGroupButton, 1280u, 0u, 0);
                        }
                        hwGroupButton = GetNextDlgGroupItem(hwGroupWnd, hwGroupButton, 0);
                    } while (hwGroupButton != hwFirstGroupButton);
                }
            }
        }

        // When a tooltip handle is set, the tooltip is popped first and then given its text. It
        // uses the hover text at offset 100 while the flag is set and bda returns false for it,
        // otherwise the text at offset 96.
        HWND__* hwToolTip = *(HWND__**)(fields + ShadeButtonToolTipHandleOffset);
        if (hwToolTip != null)
        {
            // TTM_POP
            SendMessageW(hwToolTip, 1052u, 0u, 0);

            ATL.bd* pTipText = (ATL.bd*)(fields + ShadeButtonTooltipTextOffset);
            ATL.bd* pHoverText = (ATL.bd*)(fields + ShadeButtonHoverTextOffset);
            if (fields[ShadeButtonIsOverOffset] != 0 && !bda(pHoverText))
            {
                pTipText = pHoverText;
            }
            bht((CToolTipCtrl*)(fields + ShadeButtonToolTipOffset), bcw(pTipText), (CWnd*)button, 0u);
        }

        InvalidateRect(WindowHandleOf(button), null, 1);
        return 0;
    }

    /// <summary>
    /// Returns the hover byte, which SetHover only ever stores as 0 or 1.
    /// </summary>
    internal static unsafe int ShadeButtonGetHover(CmxShadeButton* button, uint c, int e)
    {
        return ((byte*)button)[ShadeButtonIsOverOffset];
    }

    internal static unsafe uint ShadeButtonOnGetDlgCode(CmxShadeButton* button)
    {
        // Styles 4 and 9 are answered directly; every other style gets bdi's result, cast to uint.
        uint btnStyle = (uint)(*(int*)((byte*)button + ShadeButtonStyleOffset));
        switch (btnStyle)
        {
            case 9:
            case 4:
                // DLGC_RADIOBUTTON
                return 64u;
        }
        return (uint)bdi((CWnd*)button);
    }

    internal static unsafe int DcBitBlt(CDC* dc, int x, int y, int nWidth, int nHeight, CDC* pSrcDC, int xSrc, int ySrc, uint dwRop)
    {
        // Unwraps both native DCs to their HDCs at offset 4. A null source DC becomes a null HDC,
        // which BitBlt accepts for raster operations that use no source.
        HDC__* hSrcDC = pSrcDC == null ? null : *(HDC__**)((byte*)pSrcDC + GdiHandleOffset);
        return BitBlt(*(HDC__**)((byte*)dc + GdiHandleOffset), x, y, nWidth, nHeight, hSrcDC, xSrc, ySrc, dwRop);
    }

    internal static unsafe int WindowGetWindowRgn(CWnd* window, HRGN__* hRgn)
    {
        return GetWindowRgn(WindowHandleOf(window), hRgn);
    }

    internal static unsafe int RgnCreateRect(CRgn* region, int x1, int y1, int x2, int y2)
    {
        // Creates the rectangular region and attaches its handle to the native region object
        // through bhg, returning bhg's result.
        return bhg((CGdiObject*)region, (void*)CreateRectRgn(x1, y1, x2, y2));
    }

    internal static unsafe int RectPtInRect(CRect* rect, tagPOINT point)
    {
        return PtInRect((tagRECT*)rect, point);
    }

    internal static unsafe CRect* RectInit(CRect* rect, tagRECT* srcRect)
    {
        CopyRect((tagRECT*)rect, srcRect);
        return rect;
    }

    /// <summary>
    /// Writes width then height into size; for (10, 20, 110, 70) that gives (100, 50).
    /// </summary>
    internal static unsafe CSize* RectSize(CRect* rect, CSize* size)
    {
        ((int*)size)[0] = ((int*)rect)[2] - ((int*)rect)[0];
        ((int*)size)[1] = ((int*)rect)[3] - ((int*)rect)[1];
        return size;
    }

    internal static unsafe CBitmap* DcSelectBitmap(CDC* dc, CBitmap* pBitmap)
    {
        // A null bitmap selects a null handle; the returned pointer is whatever bhn gives back for
        // the HDC and the new handle.
        void* hBitmap = pBitmap == null ? null : *(void**)((byte*)pBitmap + GdiHandleOffset);
        return (CBitmap*)bhn(*(HDC__**)((byte*)dc + GdiHandleOffset), hBitmap);
    }

    internal static unsafe HDC__* DcGetSafeHdc(CDC* dc)
    {
        // Returns null for a null dc instead of reading its handle field.
        return dc == null ? null : *(HDC__**)((byte*)dc + GdiHandleOffset);
    }
}

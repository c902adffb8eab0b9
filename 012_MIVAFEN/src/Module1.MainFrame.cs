using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.Win32;
using MFC = Microsoft.VisualC.MFC;

// The tool's main frame and its views over the MFC stand-in (stubs/NativeSdk): their construction, creation,
// message maps and command and event handlers, which the first commit calls or names but does not hold (its
// members of the frame, the list, the property view and the preview are in Module1.FramePreview.cs and Module1.ResourceViews.cs). The
// frame's client is a splitter of the resource list (left) and of the property view over the preview (right),
// under a toolbar of the commands and over a status bar. Commands that the frame does not take go on to the
// document's map, then the application's, as MFC's frame routes them.
internal partial class Module1
{
    internal const uint ID_FILE_NEW = 57600, ID_FILE_OPEN = 57601, ID_FILE_SAVE = 57603, ID_EDIT_FIND = 57636;
    internal const uint ID_NEXT_PANE = 57680, ID_PREV_PANE = 57681, ID_APP_ABOUT = 57664;
    internal const uint ID_SORT_UNSORTED = 32826, ID_SORT_ASC = 32827, ID_SORT_BY_ID = 32828, ID_SORT_DESC = 32829;
    /// <summary>The page commands: ID_PAGE_FIRST + page.</summary>
    internal const uint ID_PAGE_FIRST = 32831;
    internal const uint IDS_NOT_FOUND = 201, IDS_NO_WORKSTATION = 202, IDS_OTHER_VERSION = 203, IDS_TRANSLATION_EXISTS = 204, IDS_SAVE_FAILED = 205;
    const uint WM_CREATE = 0x0001, MB_ICONINFORMATION = 0x40;

    // The application's resources (its resource script is not in the tree), in their plainest form: the toolbar's
    // buttons and texts and the string table of its messages.
    static readonly uint[] s_toolBarButtons = { ID_FILE_NEW, ID_FILE_OPEN, ID_FILE_SAVE, CToolBar.ID_SEPARATOR,
        ID_PAGE_FIRST + DotNetStringPage, ID_PAGE_FIRST + DotNetDialogPage, CToolBar.ID_SEPARATOR,
        ID_SORT_ASC, ID_SORT_DESC, ID_SORT_BY_ID, ID_SORT_UNSORTED, CToolBar.ID_SEPARATOR,
        ID_EDIT_FIND, ID_PREV_PANE, ID_NEXT_PANE, CToolBar.ID_SEPARATOR, ID_APP_ABOUT };
    static readonly string[] s_toolBarTexts = { "New", "Open", "Save", "", ".NET strings", ".NET dialogs", "",
        "Sort A-Z", "Sort Z-A", "Sort by name", "Unsorted", "", "Find", "Previous", "Next", "", "About" };
    static readonly Dictionary<uint, string> s_stringTable = new Dictionary<uint, string>
    {
        { IDS_NOT_FOUND, "The text was not found on this page." },
        { IDS_NO_WORKSTATION, "This folder holds no Virtual Matrix Workstation (its .NET assemblies)." },
        { IDS_OTHER_VERSION, "There is no translation into this culture for this version of the workstation." },
        { IDS_TRANSLATION_EXISTS, "A translation into this culture exists already: open it." },
        { IDS_SAVE_FAILED, "The translation could not be saved in the workstation's folder." },
    };

    static CWnd.Vtbl s_mainFrameVtbl, s_resourceListVtbl, s_resourceViewVtbl, s_previewVtbl;
    static unsafe AFX_MSGMAP* s_mainFrameMap, s_resourceListMap, s_resourceViewMap, s_previewMap;

    /// <summary>MFC's ON_COMMAND_RANGE: the command ids first to last, the handler given the window and the id.</summary>
    static AFX_MSGMAP_ENTRY OnCommand(uint first, uint last, Action<IntPtr, uint> pfn)
    {
        return new AFX_MSGMAP_ENTRY { nMessage = CWnd.WM_COMMAND, nID = first, nLastID = last, pfn = (p, w, l) => { pfn(p, w & 0xFFFF); return 0; } };
    }

    /// <summary>MFC's ON_WM_CREATE.</summary>
    static AFX_MSGMAP_ENTRY OnCreate(Func<IntPtr, int> pfn)
    {
        return AFX_MSGMAP_ENTRY.ON_MESSAGE(WM_CREATE, (p, w, l) => pfn(p));
    }

    /// <summary>The message of uIDString from the string table, in a box over pParent with the icon nTypeIcon.</summary>
    internal static unsafe void MessageError(CWnd* pParent, uint uIDString, uint nTypeIcon)
    {
        string text;
        s_stringTable.TryGetValue(uIDString, out text);
        fixed (char* lpszText = text ?? "", lpszCaption = "MIVAFEN")
            ShowMessageBox(pParent, lpszText, lpszCaption, nTypeIcon);
    }

    // The frame.

    internal static unsafe CMainFrame* MainFrameConstruct(CMainFrame* frame, CLTUVMWDoc* pDoc)
    {
        if (s_mainFrameVtbl == null)
            s_mainFrameVtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)GetMainFrameMessageMap((CMainFrame*)p) };
        CWnd.SetVtbl((CWnd*)frame, s_mainFrameVtbl);
        *(int*)((byte*)frame + 1788) = (int)pDoc;
        *(int*)((byte*)frame + 1792) = (int)MIVAFEN.Module1.ago((s_FindSpecification*)NativeArena.Alloc(sizeof(s_FindSpecification)));
        AllocMainFrameProxyRoot((cr*)((byte*)frame + 1800));
        return frame;
    }

    /// <summary>MFC's LoadFrame: the window, maximized (PreCreateWindow), which builds its bars and views on WM_CREATE.</summary>
    internal static unsafe int MainFrameLoadFrame(CMainFrame* frame)
    {
        tagCREATESTRUCTW cs = new tagCREATESTRUCTW { cx = 1000, cy = 700 };
        if (PreCreateMainFrame(frame, &cs) == 0) return 0;
        return CFrameWnd.Create((CFrameWnd*)frame, "MIVAFEN", &cs);
    }

    internal static unsafe AFX_MSGMAP* aov()
    {
        if (s_mainFrameMap == null)
            s_mainFrameMap = AFX_MSGMAP.Create(null,
                OnCreate(p => MainFrameOnCreate((CMainFrame*)p)),
                OnCommand(ID_PAGE_FIRST, ID_PAGE_FIRST + LastPage, (p, id) => MainFrameOnPage((CMainFrame*)p, (int)(id - ID_PAGE_FIRST))),
                OnCommand(ID_SORT_UNSORTED, 32830, (p, id) => OnSortCommand((CMainFrame*)p, id)),
                OnCommand(ID_EDIT_FIND, ID_EDIT_FIND, (p, id) => MainFrameOnFind((CMainFrame*)p)),
                OnCommand(ID_NEXT_PANE, ID_NEXT_PANE, (p, id) => ResourceListSelectNextItem((CResourceList*)*(int*)((byte*)p + 1772))),
                OnCommand(ID_PREV_PANE, ID_PREV_PANE, (p, id) => ResourceListSelectPreviousItem((CResourceList*)*(int*)((byte*)p + 1772))),
                OnCommand(0, 0xFFFF, (p, id) => MainFrameRouteCommand((CMainFrame*)p, id)));
        return s_mainFrameMap;
    }

    /// <summary>The frame's OnCreate: toolbar, status bar, the splitters and the three views, whose events come to the frame.</summary>
    static unsafe int MainFrameOnCreate(CMainFrame* frame)
    {
        CToolBar* toolBar = (CToolBar*)((byte*)frame + 1048);
        CToolBar.CreateEx(toolBar, (CWnd*)frame);
        CToolBar.SetButtons(toolBar, s_toolBarButtons);
        for (int i = 0; i < s_toolBarTexts.Length; i++)
            CToolBar.SetButtonText(toolBar, i, s_toolBarTexts[i]);
        CStatusBar* statusBar = (CStatusBar*)((byte*)frame + 1424);
        CStatusBar.Create(statusBar, (CWnd*)frame);
        CStatusBar.SetIndicators(statusBar, new uint[] { 0, 0 });
        SetStatusBarBorders(statusBar, 2, 2, 2, 2);

        CSplitterWnd* splitter = (CSplitterWnd*)((byte*)frame + 452), right = (CSplitterWnd*)((byte*)frame + 672);
        CSplitterWnd.CreateStatic(splitter, (CWnd*)frame, 1, 2, CSplitterWnd.AFX_IDW_PANE_FIRST);
        CSplitterWnd.CreateStatic(right, (CWnd*)splitter, 2, 1, CSplitterWnd.IdFromRowCol(0, 1));
        CDocument* pDoc = (CDocument*)*(int*)((byte*)frame + 1788);
        CResourceList* list = ResourceListConstruct((CResourceList*)NativeArena.Alloc(sizeof(CResourceList)));
        MFC.CWinFormsView.Create((MFC.CWinFormsView*)list, (CWnd*)splitter, CSplitterWnd.IdFromRowCol(0, 0), pDoc);
        CResourceView* view = ResourceViewConstruct((CResourceView*)NativeArena.Alloc(sizeof(CResourceView)));
        MFC.CWinFormsView.Create((MFC.CWinFormsView*)view, (CWnd*)right, CSplitterWnd.IdFromRowCol(0, 0), pDoc);
        CPreview* preview = PreviewConstruct((CPreview*)NativeArena.Alloc(sizeof(CPreview)));
        MFC.CWinFormsView.Create((MFC.CWinFormsView*)preview, (CWnd*)right, CSplitterWnd.IdFromRowCol(1, 0), pDoc);
        *(int*)((byte*)frame + 1772) = (int)GetResourceList(frame);
        *(int*)((byte*)frame + 1776) = (int)GetResourceView(frame);
        *(int*)((byte*)frame + 1780) = (int)GetPreview(frame);
        CSplitterWnd.SetColumnInfo(splitter, 0, 480, 150);
        CSplitterWnd.SetRowInfo(right, 0, 220, 80);

        CMainFrame.delegate_proxy_type proxy = GetMainFrameProxy((msclr.delegate_map.@internal.cl*)((byte*)frame + 1796), frame);
        SetResourceSelectHandler(list, new ResourceSelectHandler(proxy.OnResourceSelect));
        SetStringChangedHandler(list, new StringChangedHandler(proxy.OnStringChanged));
        SetSortingOrderChangedHandler(list, new ResourceSortingOrderChangedHandler(proxy.OnSortingOrderChanged));
        SetControlSelectedHandler(preview, new EventHandler(proxy.OnControlSelected));
        SetControlTextChangedHandler(preview, new EventHandler(proxy.OnControlTextChanged));
        SetControlFontChangedHandler(preview, new EventHandler(proxy.OnControlFontChanged));
        MainFrameUpdateStatus(frame);
        return 0;
    }

    /// <summary>MFC's InitialUpdateFrame: the views' OnInitialUpdate, then the frame shown.</summary>
    internal static unsafe void MainFrameInitialUpdateFrame(CMainFrame* frame)
    {
        ResourceListOnInitialUpdate((CResourceList*)*(int*)((byte*)frame + 1772));
        ResourceViewOnInitialUpdate((CResourceView*)*(int*)((byte*)frame + 1776));
        OnInitialUpdatePreview((CPreview*)*(int*)((byte*)frame + 1780));
        CWnd.ShowWindow((CWnd*)frame, 5);
    }

    // Commands the frame does not take: the document's, then the application's.
    static unsafe void MainFrameRouteCommand(CMainFrame* frame, uint nID)
    {
        CLTUVMWDoc* pDoc = (CLTUVMWDoc*)*(int*)((byte*)frame + 1788);
        CLTUVMWApp* pApp = (CLTUVMWApp*)AfxGetApp();
        AFX_MSGMAP_ENTRY entry = AFX_MSGMAP.Find(MIVAFEN.Module1.akd(pDoc), CWnd.WM_COMMAND, 0, nID);
        if (entry != null)
            entry.pfn((IntPtr)pDoc, nID, 0);
        else if ((entry = AFX_MSGMAP.Find(MIVAFEN.Module1.aim(pApp), CWnd.WM_COMMAND, 0, nID)) != null)
            entry.pfn((IntPtr)pApp, nID, 0);
    }

    /// <summary>A page shown in the list, its toolbar button checked; the property view and the preview emptied.</summary>
    internal static unsafe void MainFrameOnPage(CMainFrame* frame, int iPage)
    {
        ResourceViewClearCurrentDisplay((CResourceView*)*(int*)((byte*)frame + 1776));
        GetPreviewControl((CPreview*)*(int*)((byte*)frame + 1780)).Clear();
        ResourceListGoPage((CResourceList*)*(int*)((byte*)frame + 1772), iPage);
        for (int page = 0; page <= LastPage; page++)
            CheckToolBarButton(GetToolBarCtrl((CToolBar*)((byte*)frame + 1048)), (int)ID_PAGE_FIRST + page, page == iPage ? 1 : 0);
        MainFrameUpdateStatus(frame);
    }

    /// <summary>
    /// Find: the finder asks what to find (it keeps its parameters in the application's profile, where they
    /// are read back), and the page's next row holding it is selected; where none does, the user is told.
    /// </summary>
    static unsafe void MainFrameOnFind(CMainFrame* frame)
    {
        s_FindSpecification* pFindSpec = (s_FindSpecification*)*(int*)((byte*)frame + 1792);
        using (MIVAFEN.Finder finder = new MIVAFEN.Finder(pFindSpec))
            if (finder.ShowDialog(CWnd.GetControl((CWnd*)frame)) != DialogResult.OK)
                return;
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MIVAFEN.Finder.ParametersKey))
        {
            ATL.CStringW.Set((int*)pFindSpec, (string)key.GetValue("Context0", ""));
            *(int*)((byte*)pFindSpec + 4) = (int)key.GetValue("Category", 0);
            ((byte*)pFindSpec)[8] = (byte)(int)key.GetValue("WholeWord", 0);
            ((byte*)pFindSpec)[9] = (byte)(int)key.GetValue("MatchCase", 0);
            ((byte*)pFindSpec)[10] = (byte)(int)key.GetValue("All", 0);
        }
        if (ResourceListFindText((CResourceList*)*(int*)((byte*)frame + 1772), pFindSpec) == FindResult.eFR_NOT_FOUND)
            MessageError((CWnd*)frame, IDS_NOT_FOUND, MB_ICONINFORMATION);
    }

    /// <summary>A row selected: a string's properties in the property view, a .NET dialog's preview.</summary>
    internal static unsafe void MainFrameOnResourceSelect(CMainFrame* frame, ListViewItem selItem)
    {
        CResourceList* list = (CResourceList*)*(int*)((byte*)frame + 1772);
        CResourceView* view = (CResourceView*)*(int*)((byte*)frame + 1776);
        if (*ResourceListCurrentPage(list) == DotNetDialogPage)
        {
            ResourceViewClearCurrentDisplay(view);
            CreateManagedDialog((CPreview*)*(int*)((byte*)frame + 1780), MIVAFEN.Module1.DocumentGetDialog((CLTUVMWDoc*)*(int*)((byte*)frame + 1788), (string)selItem.Tag));
        }
        else
        {
            ResourceViewDisplayResourceProperties(view, ResourceListGetCurrentStringName(list, selItem));
        }
    }

    /// <summary>A string's translation typed in the property view goes to the document.</summary>
    internal static unsafe void MainFrameOnStringChanged(CMainFrame* frame, string strName, string strTranslation)
    {
        CLTUVMWDoc* pDoc = (CLTUVMWDoc*)*(int*)((byte*)frame + 1788);
        MIVAFEN.Module1.aly(pDoc, strName, strTranslation, true);
        SetDocumentModified((CDocument*)pDoc, 1);
        MainFrameUpdateStatus(frame);
    }

    /// <summary>A previewed control's text (or font) changed in the property view goes to the document, under its dialog's name.</summary>
    internal static unsafe void MainFrameOnControlChanged(CMainFrame* frame, Control control, bool bFont)
    {
        IDesignerHost host = control.Site == null ? null : (IDesignerHost)control.Site.GetService(typeof(IDesignerHost));
        if (host == null || host.RootComponent == control) return;
        CLTUVMWDoc* pDoc = (CLTUVMWDoc*)*(int*)((byte*)frame + 1788);
        string strOwnerName = ((Control)host.RootComponent).Name;
        int changed = bFont ? MIVAFEN.Module1.amc(pDoc, strOwnerName, control.Name, control.Font)
            : MIVAFEN.Module1.amb(pDoc, strOwnerName, control.Name, control.Text);
        if (changed != 0)
        {
            SetDocumentModified((CDocument*)pDoc, 1);
            MainFrameUpdateStatus(frame);
        }
    }

    /// <summary>The title and the status bar: the translation open (folder and culture), whether it changed, and how much is translated.</summary>
    internal static unsafe void MainFrameUpdateStatus(CMainFrame* frame)
    {
        CLTUVMWDoc* pDoc = (CLTUVMWDoc*)*(int*)((byte*)frame + 1788);
        string path = ATL.CStringW.ToString((int*)((byte*)pDoc + 1036)), culture = ATL.CStringW.ToString((int*)((byte*)pDoc + 1040));
        CStatusBar* statusBar = (CStatusBar*)((byte*)frame + 1424);
        if (path.Length == 0)
        {
            CFrameWnd.SetTitle((CFrameWnd*)frame, "MIVAFEN");
            CStatusBar.SetPaneText(statusBar, 0, "Open the folder of a Virtual Matrix Workstation and a culture (File Open or New).");
            CStatusBar.SetPaneText(statusBar, 1, "");
            return;
        }
        CFrameWnd.SetTitle((CFrameWnd*)frame, "MIVAFEN - " + path + " [" + culture + "]" + (IsDocumentModified((CDocument*)pDoc) != 0 ? " *" : ""));
        int controls = 0;
        foreach (Dictionary<string, ControlTranslatedProps> dialog in MIVAFEN.Module1.amv((em*)((byte*)pDoc + 1032)).Values)
            controls += dialog.Count;
        CStatusBar.SetPaneText(statusBar, 0, path + "  " + culture);
        CStatusBar.SetPaneText(statusBar, 1, MIVAFEN.Module1.amr((el*)((byte*)pDoc + 1028)).Count + " strings and " + controls + " dialog controls translated");
    }

    // The views.

    internal static unsafe CResourceList* ResourceListConstruct(CResourceList* list)
    {
        MFC.CWinFormsView.Construct((MFC.CWinFormsView*)list, typeof(MIVAFEN.ListViewControl));
        if (s_resourceListVtbl == null)
            s_resourceListVtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)ResourceListGetMessageMap((CResourceList*)p) };
        CWnd.SetVtbl((CWnd*)list, s_resourceListVtbl);
        *ResourceListCurrentPage(list) = NoPage;
        AllocResourceChangedRoot((cm*)((byte*)list + 224));
        StringChangedRootAlloc((cn*)((byte*)list + StringChangedHandlerOffset));
        ResourceSelectRootAlloc((co*)((byte*)list + ListViewDoubleClickHandlerOffset));
        SortingOrderChangedRootAlloc((cp*)((byte*)list + SortingOrderChangedHandlerOffset));
        ResourceListProxyRootAlloc((ct*)((byte*)list + 244));
        return list;
    }

    internal static unsafe AFX_MSGMAP* awc()
    {
        if (s_resourceListMap == null)
            s_resourceListMap = AFX_MSGMAP.Create(null, OnCreate(p => ResourceListOnCreate((CResourceList*)p)));
        return s_resourceListMap;
    }

    /// <summary>The list's OnCreate: its control, whose selection, string changes and sorting go to the list's handlers.</summary>
    static unsafe int ResourceListOnCreate(CResourceList* list)
    {
        MFC.CWinFormsView.OnCreate((MFC.CWinFormsView*)list);
        MIVAFEN.ListViewControl pView = ResourceListGetView(list);
        CResourceList.delegate_proxy_type proxy = GetResourceListProxy((msclr.delegate_map.@internal.cq*)((byte*)list + 240), list);
        pView.SetDelegateForItemSelected(new EventHandler(proxy.OnListViewDoubleClick));
        pView.SetDelegateForManagedStringChanged(new EventHandler(proxy.OnStringChanged));
        pView.SetDelegateForSortingChangedHandler(new SortingChangedHandler(proxy.OnSortingOrderChanged));
        return 0;
    }

    /// <summary>The document's resources of a page: .NET strings by name (StringResource), .NET dialogs by name. The MFC pages' strings and dialogs are in the Win32 resource DLL, which is not read here.</summary>
    internal static unsafe Hashtable aky(CLTUVMWDoc* pDoc, int iPage)
    {
        Hashtable resources = new Hashtable();
        foreach (KeyValuePair<string, SortedList> resource in MIVAFEN.Module1.amn((ek*)((byte*)pDoc + 1024)))
        {
            bool stringTable = MIVAFEN.Module1.ala(pDoc, resource.Key);
            if (iPage == DotNetStringPage && stringTable)
                MIVAFEN.Module1.alb(pDoc, resources, resource.Key);
            else if (iPage == DotNetDialogPage && !stringTable && resource.Value.ContainsKey(">>$this.Type"))
                resources[MIVAFEN.Module1.amd(pDoc, resource.Key)] = resource.Key;
        }
        return resources;
    }

    /// <summary>The list's sort commands: by text (descending in state 1), by name, or unsorted (the page as loaded).</summary>
    internal static unsafe void aww(int list, int state, SortingType eSortingType)
    {
        if (eSortingType == SortingType.ST_ASC && state == 1)
            eSortingType = SortingType.ST_DESC;
        ResourceListSortResources((CResourceList*)list, 0, eSortingType);
        if (eSortingType == SortingType.Unsorted && *ResourceListCurrentPage((CResourceList*)list) != NoPage)
            ResourceListGoPage((CResourceList*)list, *ResourceListCurrentPage((CResourceList*)list));
    }

    /// <summary>The sorting type of the page shown.</summary>
    internal static unsafe int awt(int list)
    {
        int iColumn;
        SortingType eSortingType;
        ResourceListGetSortingProperties((CResourceList*)list, &iColumn, &eSortingType);
        return (int)eSortingType;
    }

    /// <summary>Before the document's content changes: the list empties.</summary>
    internal static unsafe void awr(int list)
    {
        ResourceListOnResourceNeedsRefresh((CResourceList*)list);
    }

    /// <summary>After the document's content changed: the page shown again, or the .NET strings where none was.</summary>
    internal static unsafe void aws(int list)
    {
        int iPage = *ResourceListCurrentPage((CResourceList*)list);
        ResourceListGoPage((CResourceList*)list, iPage == NoPage ? DotNetStringPage : iPage);
    }

    internal static unsafe CResourceView* ResourceViewConstruct(CResourceView* view)
    {
        MFC.CWinFormsView.Construct((MFC.CWinFormsView*)view, typeof(MIVAFEN.PropertyGridControl));
        if (s_resourceViewVtbl == null)
            s_resourceViewVtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)ResourceViewGetMessageMap((CResourceView*)p) };
        CWnd.SetVtbl((CWnd*)view, s_resourceViewVtbl);
        return view;
    }

    internal static unsafe AFX_MSGMAP* axx()
    {
        if (s_resourceViewMap == null)
            s_resourceViewMap = AFX_MSGMAP.Create(null);
        return s_resourceViewMap;
    }

    internal static unsafe CPreview* PreviewConstruct(CPreview* preview)
    {
        MFC.CWinFormsView.Construct((MFC.CWinFormsView*)preview, typeof(MIVAFEN.PreviewControl));
        if (s_previewVtbl == null)
            s_previewVtbl = new CWnd.Vtbl { GetMessageMap = p => (IntPtr)GetPreviewMessageMap((CPreview*)p) };
        CWnd.SetVtbl((CWnd*)preview, s_previewVtbl);
        AllocResourceChangedRoot((cm*)((byte*)preview + 188));
        CPreview.CPreviewDlg* dialog = (CPreview.CPreviewDlg*)((byte*)preview + 192);
        InitPreviewDialog(dialog);
        AllocEventHandlerRoot((fj*)((byte*)dialog + 268));
        AllocEventHandlerRoot((fj*)((byte*)dialog + 272));
        FontChangedRootAlloc((fk*)((byte*)dialog + 276));
        PreviewProxyRootAlloc((fm*)((byte*)preview + 484));
        return preview;
    }

    internal static unsafe AFX_MSGMAP* asi()
    {
        if (s_previewMap == null)
            s_previewMap = AFX_MSGMAP.Create(null, OnCreate(p => PreviewOnCreate((CPreview*)p)));
        return s_previewMap;
    }

    /// <summary>The preview's OnCreate: its control, which asks the document for the original texts of the controls it shows.</summary>
    static unsafe int PreviewOnCreate(CPreview* preview)
    {
        MFC.CWinFormsView.OnCreate((MFC.CWinFormsView*)preview);
        CPreview.delegate_proxy_type proxy = GetPreviewProxy((msclr.delegate_map.@internal.fl*)((byte*)preview + 480), preview);
        GetPreviewControl(preview).SetDelegateForResourceOriginalTextRequester(new MIVAFEN.PreviewControl.ResourceOriginalTextRequester(proxy.GetControlOriginalText));
        return 0;
    }
}

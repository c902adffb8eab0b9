/*
 * Drives the translation tool end to end on a temporary copy of the workstation assemblies. The
 * constructor copies each assembly listed in Module1.s_assemblies into a fresh temp folder, and
 * Dispose deletes that folder. OpenFrame builds the app object in native memory, runs
 * InitInstance, opens the copy into the fr satellite named by m_dllName and switches to a page.
 * Command sends WM_COMMAND and pumps messages, so the handlers have run before the test looks. The
 * list, view, preview and sort type are reached through values stored at fixed offsets in the
 * frame. Tests in this assembly run one at a time, and every frame is the single window
 * AfxGetMainWnd returns.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The translation tool's jobs on a copy of the built workstation's assemblies (001, 024, 026), through the
/// tool's main frame as InitInstance makes it: its page, sort, save and find commands, the list and the
/// property grid, the preview, and the dialogs that choose the folder and culture and what to find.
/// </summary>
public unsafe class TranslationTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own folder, so a satellite saved by one test never reaches
    /// another.
    /// </summary>
    readonly string m_path = Path.Combine(Path.GetTempPath(), "mivafen-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// The satellite's path relative to m_path, inside the fr culture folder; OpenFrame opens it,
    /// and the file selection test expects GetResourceDllName to return it.
    /// </summary>
    readonly string m_dllName = Path.Combine("fr", MIVAFEN.FileSelection.WorkstationAssembly + ".resources.dll");

    public TranslationTests()
    {
        Directory.CreateDirectory(m_path);
        // Copies from the test's base directory, so each listed assembly must be built next to the
        // tests.
        foreach (string name in MIVAFEN.Module1.s_assemblies)
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".dll"), Path.Combine(m_path, name + ".dll"));
    }

    public void Dispose()
    {
        // The recursive delete also removes the fr folder that the save commands write.
        Directory.Delete(m_path, true);
    }

    // The application's main frame as InitInstance makes it, with the workstation opened into French on a page.
    CMainFrame* OpenFrame(int page)
    {
        // The app object lives in arena memory and is constructed in place by CWinAppConstruct
        // before InitInstance may use it.
        CLTUVMWApp* app = (CLTUVMWApp*)NativeArena.Alloc(sizeof(CLTUVMWApp));
        MIVAFEN.Module1.CWinAppConstruct((CWinApp*)app);
        // InitInstance must return 1; the main window that AfxGetMainWnd gives only exists after
        // it.
        Assert.Equal(1, MIVAFEN.Module1.AppInitInstance(app));
        CMainFrame* frame = (CMainFrame*)MIVAFEN.Module1.AfxGetMainWnd();
        // The pointer stored at this offset in the frame is used as the document; the open must
        // succeed before any page command is sent.
        Assert.True(MIVAFEN.Module1.DocumentOpen((CLTUVMWDoc*)*(int*)((byte*)frame + 1788), m_path, m_dllName));
        // Page commands are numbered from ID_PAGE_FIRST, so page 4 sends ID_PAGE_FIRST + 4.
        Command(frame, Module1.ID_PAGE_FIRST + (uint)page);
        return frame;
    }

    static void Command(CMainFrame* frame, uint nID)
    {
        // SendMessage returns after the handler has run; DoEvents then processes whatever that
        // handler posted.
        CWnd.SendMessage((CWnd*)frame, CWnd.WM_COMMAND, nID, 0);
        Application.DoEvents();
    }

    static CResourceList* List(CMainFrame* frame) { return (CResourceList*)*(int*)((byte*)frame + 1772); }

    /// <summary>
    /// The list's view holds the ListView as its first child control.
    /// </summary>
    static ListView View(CMainFrame* frame) { return (ListView)Module1.ResourceListGetView(List(frame)).Controls[0]; }

    /// <summary>
    /// Rows are matched by Tag, which holds the resource name, while Text holds the shown string;
    /// Single fails the test if the name is missing or repeated.
    /// </summary>
    static ListViewItem Row(CMainFrame* frame, string name) { return View(frame).Items.Cast<ListViewItem>().Single(item => (string)item.Tag == name); }

    /// <summary>
    /// Disposing the frame's control closes it, so the next OpenFrame starts afresh.
    /// </summary>
    static void Close(CMainFrame* frame) { CWnd.GetControl((CWnd*)frame).Dispose(); }

    /// <summary>
    /// Searches all descendants; Single fails unless exactly one control has the name.
    /// </summary>
    static T Find<T>(Control parent, string name) where T : Control { return (T)parent.Controls.Find(name, true).Single(); }

    [Fact]
    public void ATranslationTypedInThePropertyGridIsSavedAndShowsAgainAfterReopening()
    {
        CMainFrame* frame = OpenFrame(1);
        Assert.True(View(frame).Items.Count > 100);
        ListViewItem cancel = Row(frame, "IDS_CANCEL");
        Assert.Equal("Cancel", cancel.Text);

        cancel.Selected = true;
        Application.DoEvents();
        // Selecting the row and pumping messages puts the selected string into the resource view's
        // property grid.
        PropertyGrid grid = (PropertyGrid)Module1.ResourceViewGetView((CResourceView*)*(int*)((byte*)frame + 1776)).Controls[0];
        Assert.NotNull(grid.SelectedObject);
        ICustomTypeDescriptor selected = (ICustomTypeDescriptor)Module1.ResourceListGetCurrentStringName(List(frame), cancel);
        PropertyDescriptor translation = selected.GetProperties()["TranslatedString"];
        // Sets TranslatedString the way the grid would; the list's second column must show the new
        // text at once.
        translation.SetValue(selected.GetPropertyOwner(translation), "Annuler");
        Assert.Equal("Annuler", cancel.SubItems[1].Text);
        // Saving writes the fr satellite before the frame closes; reopening then reads the
        // translation back from disk.
        Command(frame, Module1.ID_FILE_SAVE);
        Close(frame);

        frame = OpenFrame(1);
        Assert.Equal("Annuler", Row(frame, "IDS_CANCEL").SubItems[1].Text);
        // A string that was never translated shows an empty translation cell.
        Assert.Equal("", Row(frame, "IDS_CLOSE").SubItems[1].Text);
        Close(frame);
        // The workstation's own string table reads the satellite.
        ResourceManager strings = new ResourceManager("ApiWinFormsBase.StringTable", Assembly.LoadFrom(Path.Combine(m_path, "ApiWinFormsBase.dll")));
        Assert.Equal("Annuler", strings.GetString("IDS_CANCEL", new CultureInfo("fr")));
    }

    [Fact]
    public void TheSortCommandsOrderTheStringsBothWays()
    {
        CMainFrame* frame = OpenFrame(1);
        // The texts as first loaded are the baseline against which both sort orders are checked.
        string[] texts = View(frame).Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();

        Command(frame, Module1.ID_SORT_DESC);
        // The expected order uses the current culture's comparer, the same ordering the sort
        // commands are required to give.
        Assert.Equal(texts.OrderByDescending(t => t, StringComparer.CurrentCulture), View(frame).Items.Cast<ListViewItem>().Select(item => item.Text));
        // The frame keeps the active sort type as an int at a fixed offset.
        Assert.Equal((int)SortingType.ST_DESC, *(int*)((byte*)frame + 1812));
        Command(frame, Module1.ID_SORT_ASC);
        Assert.Equal(texts.OrderBy(t => t, StringComparer.CurrentCulture), View(frame).Items.Cast<ListViewItem>().Select(item => item.Text));
        Close(frame);
    }

    [Fact]
    public void FindSelectsTheNextRowHoldingTheTextAndTellsWhenNoneDoes()
    {
        CMainFrame* frame = OpenFrame(1);
        // The find specification is allocated in arena memory and initialized by ago before any
        // text is set.
        s_FindSpecification* spec = MIVAFEN.Module1.ago((s_FindSpecification*)NativeArena.Alloc(sizeof(s_FindSpecification)));
        // Writes the search text into the CStringW at the start of the specification.
        ATL.CStringW.Set((int*)spec, "connect");

        // Matching ignores case here: "connect" selects a row that starts with "Connect".
        Assert.Equal(FindResult.eFR_FOUND, Module1.ResourceListFindText(List(frame), spec));
        Assert.StartsWith("Connect", View(frame).SelectedItems[0].Text);
        ATL.CStringW.Set((int*)spec, "zzzz");
        Assert.Equal(FindResult.eFR_NOT_FOUND, Module1.ResourceListFindText(List(frame), spec));
        Close(frame);

        // The finder keeps what was searched for the next time.
        using (MIVAFEN.Finder finder = new MIVAFEN.Finder(spec))
        {
            // Both Finders are built on the same specification, so the text kept after the first
            // find is seen by the second.
            finder.Show();
            Find<ComboBox>(finder, "m_cboContext").Text = "Annul";
            Find<Button>(finder, "m_btnFind").PerformClick();
        }
        // The last searched text comes back as the first item of the combo box.
        using (MIVAFEN.Finder finder = new MIVAFEN.Finder(spec))
            Assert.Equal("Annul", Find<ComboBox>(finder, "m_cboContext").Items[0]);
    }

    [Fact]
    public void ThePreviewOfADotNetFormShowsItsControlsAndKeepsTheirTranslatedTexts()
    {
        CMainFrame* frame = OpenFrame(4);
        // Selecting the form's row on page 4 and pumping messages builds its preview.
        ListViewItem dialog = Row(frame, "VelverioActivityTime");
        dialog.Selected = true;
        Application.DoEvents();
        Control preview = Module1.GetPreviewControl((CPreview*)*(int*)((byte*)frame + 1780));
        CheckBox monday = Find<CheckBox>(preview, "m_chkMon");
        Assert.Equal("Mon", monday.Text);
        // The location is checked as well, so the preview keeps the form's layout and not only its
        // texts.
        Assert.Equal(new System.Drawing.Point(55, 45), monday.Location);

        // Editing a preview control's text is what the save writes as that control's translation.
        monday.Text = "Lun";
        Command(frame, Module1.ID_FILE_SAVE);
        Close(frame);
        Assembly satellite = Assembly.Load(File.ReadAllBytes(Path.Combine(m_path, "fr", "WinFormEx.resources.dll")));
        // The satellite holds one resources stream per form and culture, keyed by control name
        // plus ".Text".
        using (ResourceReader reader = new ResourceReader(satellite.GetManifestResourceStream("WinFormEx.VelverioActivityTime.fr.resources")))
            Assert.Equal("Lun", reader.Cast<DictionaryEntry>().Single(entry => (string)entry.Key == "m_chkMon.Text").Value);

        frame = OpenFrame(4);
        Row(frame, "VelverioActivityTime").Selected = true;
        Application.DoEvents();
        // After the reopen, the preview shows the saved translation rather than the form's own
        // text.
        Assert.Equal("Lun", Find<CheckBox>(Module1.GetPreviewControl((CPreview*)*(int*)((byte*)frame + 1780)), "m_chkMon").Text);
        Close(frame);
    }

    [Fact]
    public void TheFileSelectionShowsAllItsControlsAndBrowseKeepsTheTypedPath()
    {
        // With false the dialog only browses; with true, as in the next test, its OK button reads
        // Open.
        using (MIVAFEN.FileSelection selection = new MIVAFEN.FileSelection(false))
        {
            selection.Show();
            // Each control's bounds must lie fully inside the client area; the failure message
            // names the control that is cut off.
            foreach (string name in new[] { "m_panel", "m_btnCloseOK", "m_btnCancel" })
                Assert.True(selection.ClientRectangle.Contains(Find<Control>(selection, name).Bounds), name + " is cut off");
            Find<TextBox>(selection, "m_edPath").Text = m_path;
            // Browse keeps the typed path, which GetPathToCurrentVN then returns.
            Find<Button>(selection, "m_btnBrowse").PerformClick();
            Assert.Equal(m_path, selection.GetPathToCurrentVN());
            // Browse also shows the version of the copied workstation.
            Assert.Equal("0.0.0.0", Find<Label>(selection, "m_txtCurrentVersion").Text);
        }
    }

    [Fact]
    public void TheFileSelectionOpensOnlyATranslationOfTheWorkstationsVersion()
    {
        using (MIVAFEN.FileSelection selection = new MIVAFEN.FileSelection(true))
        {
            selection.Show();
            Button open = Find<Button>(selection, "m_btnCloseOK");
            Assert.Equal("Open", open.Text);
            Find<TextBox>(selection, "m_edPath").Text = m_path;
            Find<ComboBox>(selection, "m_cboCultures").SelectedItem = "fr";
            Assert.Equal("0.0.0.0", Find<Label>(selection, "m_txtCurrentVersion").Text);
            // No fr satellite exists before any save, so Open stays disabled.
            Assert.False(open.Enabled);
        }
        CMainFrame* frame = OpenFrame(1);
        // Opening and saving once writes the fr satellite that the second dialog finds.
        Command(frame, Module1.ID_FILE_SAVE);
        Close(frame);
        using (MIVAFEN.FileSelection selection = new MIVAFEN.FileSelection(true))
        {
            selection.Show();
            Find<TextBox>(selection, "m_edPath").Text = m_path;
            Find<ComboBox>(selection, "m_cboCultures").SelectedItem = "fr";
            // The satellite's version now shows the same value as the workstation's, and Open is
            // enabled.
            Assert.Equal("0.0.0.0", Find<Label>(selection, "m_txtTranslatedVersion").Text);
            Assert.True(Find<Button>(selection, "m_btnCloseOK").Enabled);
            Assert.Equal(m_dllName, selection.GetResourceDllName());
            Assert.Equal(m_path, selection.GetPathToCurrentVN());
        }
    }
}

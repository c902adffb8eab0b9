using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Windows.Forms;

namespace MIVAFEN
{
    // The tool's document, application and About box, which the first commit names but does not hold: the
    // document's construction, its loader and saver and its message map; the application's start (Main and
    // InitInstance), its commands and map. A translation is a workstation's folder and a culture: the loader reads
    // every .NET resource that the workstation's assemblies embed (their string tables and form resources, by
    // resource name) and the translations that the culture's satellite assemblies (<culture>\<assembly>.resources.dll)
    // hold; the saver writes those satellites again from the translations.
    internal unsafe partial class Module1
    {
        /// <summary>The workstation's assemblies whose resources are translated (the prefixes that amd takes off).</summary>
        internal static readonly string[] s_assemblies = { "VirtualMatrixWinFormsLibrary", "WinFormEx", "ApiWinFormsBase" };

        const uint IDD_ABOUTBOX = 100;
        /// <summary>The folder of the workstation opened last, where the types of its forms are found for the preview.</summary>
        static string s_workstationPath;
        static AFX_MSGMAP* s_documentMap, s_appMap, s_aboutMap;

        internal static CLTUVMWDoc* DocumentConstruct(CLTUVMWDoc* b)
        {
            bez((CPtrArray*)((byte*)b + 924));
            bez((CPtrArray*)((byte*)b + 944));
            bez((CPtrArray*)((byte*)b + 964));
            aml(amj((ek*)((byte*)b + 1024)), new Dictionary<string, SortedList>());
            amq(amo((el*)((byte*)b + 1028)), new Dictionary<string, string>());
            amu(ams((em*)((byte*)b + 1032)), new Dictionary<string, Dictionary<string, ControlTranslatedProps>>());
            akk(b);
            return b;
        }

        /// <summary>
        /// Opens the translation of the workstation in strPath into the culture of strDllName (the culture's
        /// resource DLL, <culture>\<assembly>.resources.dll); false, with the document as it was, where the folder
        /// holds none of the workstation's assemblies.
        /// </summary>
        internal static bool DocumentOpen(CLTUVMWDoc* b, string strPath, string strDllName)
        {
            string culture = Path.GetDirectoryName(strDllName);
            Dictionary<string, SortedList> resources = new Dictionary<string, SortedList>();
            foreach (string name in s_assemblies)
            {
                string file = Path.Combine(strPath, name + ".dll");
                if (!File.Exists(file)) continue;
                Assembly assembly = Assembly.LoadFrom(file);
                foreach (string resource in assembly.GetManifestResourceNames())
                    if (resource.EndsWith(".resources"))
                        resources[resource] = ReadResources(assembly.GetManifestResourceStream(resource));
            }
            if (resources.Count == 0) return false;

            if (s_workstationPath == null) AppDomain.CurrentDomain.AssemblyResolve += ResolveWorkstationAssembly;
            s_workstationPath = strPath;
            aml((ek*)((byte*)b + 1024), resources);
            amq((el*)((byte*)b + 1028), new Dictionary<string, string>());
            amu((em*)((byte*)b + 1032), new Dictionary<string, Dictionary<string, ControlTranslatedProps>>());
            ATL.CStringW.Set((int*)((byte*)b + 1036), strPath);
            ATL.CStringW.Set((int*)((byte*)b + 1040), culture);
            foreach (string name in s_assemblies)
            {
                string file = Path.Combine(strPath, culture, name + ".resources.dll");
                if (!File.Exists(file)) continue;
                Assembly satellite = Assembly.Load(File.ReadAllBytes(file));
                string suffix = "." + culture + ".resources";
                foreach (string resource in satellite.GetManifestResourceNames())
                {
                    if (!resource.EndsWith(suffix)) continue;
                    string original = resource.Substring(0, resource.Length - suffix.Length) + ".resources";
                    SortedList translated = ReadResources(satellite.GetManifestResourceStream(resource));
                    if (ala(b, original))
                    {
                        foreach (DictionaryEntry entry in translated)
                            aly(b, (string)entry.Key, entry.Value as string, false);
                        continue;
                    }
                    ATL.CStringW.Set((int*)((byte*)b + 1020), name + ".");
                    string owner = amd(b, original);
                    foreach (DictionaryEntry entry in translated)
                    {
                        string key = (string)entry.Key;
                        if (key.EndsWith(".Text")) amb(b, owner, key.Substring(0, key.Length - 5), entry.Value as string);
                        else if (key.EndsWith(".Font")) amc(b, owner, key.Substring(0, key.Length - 5), entry.Value as System.Drawing.Font);
                    }
                }
            }
            global::Module1.SetDocumentModified((CDocument*)b, 0);
            return true;
        }

        /// <summary>A resource's entries by name, preserialized ones (images of forms) included.</summary>
        static SortedList ReadResources(Stream stream)
        {
            SortedList entries = new SortedList();
            using (System.Resources.Extensions.DeserializingResourceReader reader = new System.Resources.Extensions.DeserializingResourceReader(stream))
                foreach (DictionaryEntry entry in reader)
                    entries[entry.Key] = entry.Value;
            return entries;
        }

        // The types that the workstation's form resources name (">>x.Type") come from its folder.
        static Assembly ResolveWorkstationAssembly(object sender, ResolveEventArgs args)
        {
            string file = Path.Combine(s_workstationPath, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(file) ? Assembly.LoadFrom(file) : null;
        }

        /// <summary>
        /// A .NET dialog's resources by its name (as the list shows it), its controls' translations in place of
        /// their texts and fonts; the dialog's resource prefix becomes the document's (+1020), under which the
        /// preview's changes are kept.
        /// </summary>
        internal static SortedList DocumentGetDialog(CLTUVMWDoc* b, string strDialogName)
        {
            foreach (KeyValuePair<string, SortedList> resource in amn((ek*)((byte*)b + 1024)))
            {
                if (ala(b, resource.Key) || amd(b, resource.Key) != strDialogName) continue;
                ATL.CStringW.Set((int*)((byte*)b + 1020), resource.Key.Substring(0, resource.Key.Length - strDialogName.Length - ".resources".Length));
                SortedList dialog = new SortedList(resource.Value);
                Dictionary<string, ControlTranslatedProps> controls;
                if (amv((em*)((byte*)b + 1032)).TryGetValue(resource.Key, out controls))
                    foreach (KeyValuePair<string, ControlTranslatedProps> control in controls)
                    {
                        if (control.Value.strText != null) dialog[control.Key + ".Text"] = control.Value.strText;
                        if (control.Value.font != null) dialog[control.Key + ".Font"] = control.Value.font;
                    }
                return dialog;
            }
            return new SortedList();
        }

        /// <summary>
        /// Saves the translations as the culture's satellite assemblies in the workstation's folder, one for each
        /// of the workstation's assemblies (of the same version as the assembly): its string tables' translated
        /// strings and its dialogs' translated control texts and fonts.
        /// </summary>
        internal static void DocumentSave(CLTUVMWDoc* b)
        {
            string path = ATL.CStringW.ToString((int*)((byte*)b + 1036)), culture = ATL.CStringW.ToString((int*)((byte*)b + 1040));
            Dictionary<string, string> translations = amr((el*)((byte*)b + 1028));
            Dictionary<string, Dictionary<string, ControlTranslatedProps>> dialogs = amv((em*)((byte*)b + 1032));
            string folder = Path.Combine(path, culture);
            foreach (string name in s_assemblies)
            {
                Dictionary<string, SortedList> satellite = new Dictionary<string, SortedList>();
                foreach (KeyValuePair<string, SortedList> resource in amn((ek*)((byte*)b + 1024)))
                {
                    if (!akz(b, resource.Key, name + ".dll")) continue;
                    SortedList entries = new SortedList();
                    Dictionary<string, ControlTranslatedProps> controls;
                    if (ala(b, resource.Key))
                    {
                        foreach (DictionaryEntry entry in resource.Value)
                            if (translations.ContainsKey((string)entry.Key)) entries[entry.Key] = translations[(string)entry.Key];
                    }
                    else if (dialogs.TryGetValue(resource.Key, out controls))
                    {
                        foreach (KeyValuePair<string, ControlTranslatedProps> control in controls)
                        {
                            if (control.Value.strText != null) entries[control.Key + ".Text"] = control.Value.strText;
                            if (control.Value.font != null) entries[control.Key + ".Font"] = control.Value.font;
                        }
                    }
                    if (entries.Count != 0) satellite[resource.Key] = entries;
                }
                string fileName = name + ".resources.dll";
                if (!File.Exists(Path.Combine(path, name + ".dll"))) continue;
                if (File.Exists(Path.Combine(folder, fileName))) File.Delete(Path.Combine(folder, fileName));
                Directory.CreateDirectory(folder);
                AssemblyName assemblyName = new AssemblyName(name + ".resources");
                assemblyName.Version = AssemblyName.GetAssemblyName(Path.Combine(path, name + ".dll")).Version;
                assemblyName.CultureInfo = new CultureInfo(culture);
                AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Save, folder);
                ModuleBuilder module = assembly.DefineDynamicModule(fileName, fileName);
                foreach (KeyValuePair<string, SortedList> resource in satellite)
                {
                    string resourceName = resource.Key.Substring(0, resource.Key.Length - ".resources".Length) + "." + culture + ".resources";
                    IResourceWriter writer = module.DefineResource(resourceName, "", ResourceAttributes.Public);
                    foreach (DictionaryEntry entry in resource.Value)
                        writer.AddResource((string)entry.Key, entry.Value);
                }
                assembly.Save(fileName);
            }
            global::Module1.SetDocumentModified((CDocument*)b, 0);
        }

        internal static AFX_MSGMAP* ake()
        {
            if (s_documentMap == null)
                s_documentMap = AFX_MSGMAP.Create(null, new AFX_MSGMAP_ENTRY
                {
                    nMessage = CWnd.WM_COMMAND, nID = global::Module1.ID_FILE_SAVE, nLastID = global::Module1.ID_FILE_SAVE,
                    pfn = (p, w, l) => { DocumentOnFileSave((CLTUVMWDoc*)p); return 0; }
                });
            return s_documentMap;
        }

        /// <summary>Save: the translation open is written; a failure is told.</summary>
        static void DocumentOnFileSave(CLTUVMWDoc* b)
        {
            if (ATL.CStringW.GetLength((int*)((byte*)b + 1036)) == 0) return;
            CMainFrame* frame = (CMainFrame*)AfxGetMainWnd();
            try
            {
                DocumentSave(b);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                global::Module1.MessageError((CWnd*)frame, global::Module1.IDS_SAVE_FAILED, 0x10);
            }
            global::Module1.MainFrameUpdateStatus(frame);
        }

        // The application.

        [STAThread]
        internal static int Main(string[] args)
        {
            CLTUVMWApp* app = (CLTUVMWApp*)@new((uint)sizeof(CLTUVMWApp));
            CWinAppConstruct((CWinApp*)app);
            if (AppInitInstance(app) != 0)
                Application.Run((Form)CWnd.GetControl(AfxGetMainWnd()));
            return aiw(app);
        }

        /// <summary>InitInstance: the document and the main frame with its views, shown with no translation open.</summary>
        internal static int AppInitInstance(CLTUVMWApp* b)
        {
            CLTUVMWDoc* doc = DocumentConstruct((CLTUVMWDoc*)@new((uint)sizeof(CLTUVMWDoc)));
            CMainFrame* frame = global::Module1.MainFrameConstruct((CMainFrame*)@new((uint)sizeof(CMainFrame)), doc);
            if (global::Module1.MainFrameLoadFrame(frame) == 0) return 0;
            *(int*)((byte*)b + 32) = (int)frame;
            global::Module1.MainFrameInitialUpdateFrame(frame);
            return 1;
        }

        internal static AFX_MSGMAP* ain()
        {
            if (s_appMap == null)
                s_appMap = AFX_MSGMAP.Create(null,
                    AppCommand(global::Module1.ID_FILE_NEW, p => AppOnFileOpen((CLTUVMWApp*)p, false)),
                    AppCommand(global::Module1.ID_FILE_OPEN, p => AppOnFileOpen((CLTUVMWApp*)p, true)),
                    AppCommand(global::Module1.ID_APP_ABOUT, p => AppOnAppAbout((CLTUVMWApp*)p)));
            return s_appMap;
        }

        static AFX_MSGMAP_ENTRY AppCommand(uint nID, Action<IntPtr> pfn)
        {
            return new AFX_MSGMAP_ENTRY { nMessage = CWnd.WM_COMMAND, nID = nID, nLastID = nID, pfn = (p, w, l) => { pfn(p); return 0; } };
        }

        /// <summary>
        /// Open (or New): the workstation's folder and a culture chosen, the translation opened (or begun) in the
        /// document and shown from its .NET strings.
        /// </summary>
        static void AppOnFileOpen(CLTUVMWApp* b, bool bOpen)
        {
            CMainFrame* frame = (CMainFrame*)*(int*)((byte*)b + 32);
            CLTUVMWDoc* doc = (CLTUVMWDoc*)*(int*)((byte*)frame + 1788);
            string path, dllName;
            using (FileSelection selection = new FileSelection(bOpen))
            {
                if (selection.ShowDialog(CWnd.GetControl((CWnd*)frame)) != DialogResult.OK) return;
                path = selection.GetPathToCurrentVN();
                dllName = selection.GetResourceDllName();
            }
            global::Module1.OnBeforeContentUpdate(frame);
            if (!DocumentOpen(doc, path, dllName))
                global::Module1.MessageError((CWnd*)frame, global::Module1.IDS_NO_WORKSTATION, 0x30);
            global::Module1.OnAfterContentUpdate(frame);
            global::Module1.MainFrameOnPage(frame, *(int*)((byte*)(CResourceList*)*(int*)((byte*)frame + 1772) + 180));
        }

        static void AppOnAppAbout(CLTUVMWApp* b)
        {
            if (DialogResource.Find(IDD_ABOUTBOX) == null)
                DialogResource.Register(IDD_ABOUTBOX, new DialogResource { Caption = "About MIVAFEN", ClientSize = new System.Drawing.Size(320, 96) }
                    .Add(-1, () => new System.Windows.Forms.Label(), 16, 16, 288, 36, "MIVAFEN: the translation tool of the Virtual Matrix Workstation's resources")
                    .Add(CDialog.IDOK, () => new Button(), 232, 60, 72, 26, "OK"));
            CAboutDlg* dlg = (CAboutDlg*)@new((uint)sizeof(CAboutDlg));
            aiz(dlg);
            CDialog.Construct((CDialog*)dlg, IDD_ABOUTBOX, AfxGetMainWnd());
            if (s_aboutVtbl == null)
                s_aboutVtbl = new CWnd.Vtbl
                {
                    GetMessageMap = p => (IntPtr)ajb((CAboutDlg*)p),
                    DoDataExchange = (p, pDX) => aja((CAboutDlg*)p, (CDataExchange*)pDX),
                };
            CWnd.SetVtbl((CWnd*)dlg, s_aboutVtbl);
            CDialog.DoModal((CDialog*)dlg);
            @delete(dlg);
        }

        static CWnd.Vtbl s_aboutVtbl;

        internal static AFX_MSGMAP* ajc()
        {
            if (s_aboutMap == null) s_aboutMap = AFX_MSGMAP.Create(null);
            return s_aboutMap;
        }

        /// <summary>
        /// CResource::SetTranslation of an MFC resource record: the translation (with "\n" typed for a line end
        /// where bReplaceEndLine) is kept unless empty or the original; answers whether the record became
        /// translated, became original again or stayed as it was.
        /// </summary>
        internal static CResource.SetTranslationResult ajt(CResource* b, char* sTranslation, int bReplaceEndLine)
        {
            int* original = (int*)((byte*)b + 4), translation = (int*)((byte*)b + 8);
            bool wasTranslated = ATL.CStringW.GetLength(translation) != 0;
            string text = sTranslation == null ? "" : new string(sTranslation);
            if (bReplaceEndLine != 0) text = text.Replace("\\n", "\n");
            if (text == ATL.CStringW.ToString(original)) text = "";
            ATL.CStringW.Set(translation, text);
            bool isTranslated = text.Length != 0;
            if (isTranslated == wasTranslated) return CResource.SetTranslationResult.TranslationUnchanged;
            return isTranslated ? CResource.SetTranslationResult.TranslationModified : CResource.SetTranslationResult.TranslationOriginal;
        }
    }
}

// Stand-ins for the native functions of 012's MIVAFEN.Module1 (MFC, ATL, Win32 and the C++ runtime) that the
// managed code calls and that are not in this tree: ATL's CStringW, CPtrArray, new/delete, the MFC base members
// and the main window forward to the MFC stand-in in stubs/NativeSdk; those that no job here reaches (the find
// view, menus, DCs, fonts, the MFC resource pages) throw NotSupportedException.
using System;

namespace MIVAFEN
{
    internal partial class Module1
    {
        internal static void MessageBeep(uint type)
        {
            // The type argument is ignored and the asterisk sound always plays, unlike Win32's
            // MessageBeep, which plays the sound configured for the given type.
            System.Media.SystemSounds.Asterisk.Play();
        }

        /// <summary>MFC's CWinApp constructor: the application becomes the module's (AfxGetApp).</summary>
        internal static unsafe void CWinAppConstruct(CWinApp* app)
        {
            *(CWinApp**)(global::Module1.AfxGetModuleState() + 4) = app;
        }

        static Exception Missing() { return new NotSupportedException("012: the MFC half of the tool is not in this tree"); }

        internal static unsafe char* GetBufferPointer(NativeInterop.AtlStringData* a0) { return ATL.CStringW.GetString((int*)a0); }
        /// <summary>
        /// Throws NotSupportedException, unlike MFC's AfxGetStringManager, which returns the string
        /// manager that CString uses.
        /// </summary>
        internal static unsafe ATL.IAtlStringMgr* AfxGetStringManager() { throw Missing(); } // Module1.cs:25
        internal static unsafe CRuntimeClass* bdr() { throw Missing(); } // Module1.cs:39
        internal static unsafe void bcv(ATL.bc* a0) { ATL.CStringW.Construct((int*)a0); }
        internal static unsafe void bcx(ATL.bc* a0) { ATL.CStringW.Destruct((int*)a0); }
        internal static unsafe AFX_MSGMAP* ags() { throw Missing(); } // Module1.cs:84
        internal static unsafe void agz(CFindView* a0) { throw Missing(); } // Module1.cs:100
        internal static unsafe void bcu(ATL.bc* a0, ATL.bc* a1) { ATL.CStringW.Set((int*)a0, ATL.CStringW.ToString((int*)a1)); }
        internal static unsafe void agw(CFindView* a0) { throw Missing(); } // Module1.cs:123
        internal static unsafe void EnableWindow(int a0, int a1) { throw Missing(); } // Module1.cs:223
        internal static unsafe int bdi(CWnd* a0) { throw Missing(); } // Module1.cs:268
        internal static unsafe CMenu* bde(void* a0) { throw Missing(); } // Module1.cs:301
        internal static unsafe void* GetSubMenu(int a0, int a1) { throw Missing(); } // Module1.cs:301
        internal static unsafe void ClientToScreen(int a0, tagPOINT* a1) { throw Missing(); } // Module1.cs:316
        internal static unsafe uint EnableMenuItem(int a0, uint a1, uint a2) { throw Missing(); } // Module1.cs:333
        internal static unsafe int bdf(CMenu* a0, void* a1) { throw Missing(); } // Module1.cs:351
        internal static unsafe void* LoadMenuW(void* a0, ushort a1) { throw Missing(); } // Module1.cs:351
        internal static unsafe void* AfxFindResourceHandle(ushort a0, int a1) { throw Missing(); } // Module1.cs:351
        internal static unsafe void InvalidateRect(int a0, tagRECT* a1, int a2) { throw Missing(); } // Module1.cs:479
        internal static unsafe void ShowScrollBar(int a0, int a1, int a2) { throw Missing(); } // Module1.cs:495
        internal static unsafe int ReleaseDC(int a0, int a1) { throw Missing(); } // Module1.cs:544
        internal static unsafe int GetTextMetricsW(HDC__* a0, tagTEXTMETRICW* a1) { throw Missing(); } // Module1.cs:561
        internal static unsafe CDC* bdk(void* a0) { throw Missing(); } // Module1.cs:577
        internal static unsafe void* GetDC(int a0) { throw Missing(); } // Module1.cs:577
        internal static unsafe void @delete(void* a0) { NativeArena.Free(a0); }
        internal static unsafe void* @new(uint a0) { return NativeArena.Alloc((int)a0); }
        internal static unsafe void bei(CWinApp* a0) { throw Missing(); } // Module1.cs:650
        internal static unsafe void DebugTerminateOnce() { throw Missing(); } // Module1.cs:696
        internal static unsafe void CloseHandle(int a0) { throw Missing(); } // Module1.cs:697
        internal static unsafe int bdv(CWinApp* a0) { return 0; }
        internal static unsafe void bdt(CDialog* a0) { CDialog.Construct(a0, 0, null); }
        internal static unsafe void DragAcceptFiles(int a0, int a1) { throw Missing(); } // Module1.cs:779
        internal static unsafe void UpdateWindow(int a0) { throw Missing(); } // Module1.cs:793
        internal static unsafe CRuntimeClass* bew() { throw Missing(); } // Module1.cs:837
        internal static unsafe int ber(CDocument* a0) { global::Module1.SetDocumentModified(a0, 0); return 1; }
        internal static unsafe void ant(CWnd* a0, uint a1, uint a2, int a3) { throw Missing(); } // Module1.cs:899
        internal static unsafe CWnd* AfxGetMainWnd() { return (CWnd*)*(int*)((byte*)global::Module1.AfxGetApp() + 32); }
        internal static unsafe void bey(CPtrArray* a0) { CPtrArray.Destruct(a0); }
        internal static unsafe void** biq(CPtrArray* a0) { return CPtrArray.GetData(a0); }
        internal static unsafe void anu(CPtrArray* a0) { CPtrArray.RemoveAll(a0); }
        internal static unsafe void anq(CPtrArray* a0, void* a1) { CPtrArray.Add(a0, a1); }
        internal static unsafe void anp(CArchive* a0) { throw Missing(); } // Module1.cs:1047
        internal static unsafe void* LoadImageW(int a0, ushort a1, uint a2, int a3, int a4, uint a5) { throw Missing(); } // Module1.cs:1220
        internal static unsafe void aym(CmxFont* a0, void* a1) { throw Missing(); } // Module1.cs:1253
        internal static unsafe void ayp(CmxFont* a0, CFont* a1) { throw Missing(); } // Module1.cs:1262
        internal static unsafe void bez(CPtrArray* a0) { CPtrArray.Construct(a0); }
        internal static unsafe char* bcw(ATL.bd* a0) { return ATL.CStringW.GetString((int*)a0); }
        internal static unsafe int bem(ATL.bc* a0, char* a1) { return ATL.CStringW.Compare((int*)a0, a1); }
        internal static unsafe int aje(CDialog* a0, char* a1, CWnd* a2) { throw Missing(); } // MIVAFEN/Module1.cs:764
    }
}

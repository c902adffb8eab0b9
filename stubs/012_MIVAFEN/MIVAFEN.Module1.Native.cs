// Stand-ins for the native functions of 012's MIVAFEN.Module1 (MFC, Win32 and the tool's C++ half) that the
// managed code calls and that are not in this tree. Each throws NotSupportedException.
using System;

namespace MIVAFEN
{
    internal partial class Module1
    {
        internal static void MessageBeep(uint type)
        {
            System.Media.SystemSounds.Asterisk.Play();
        }

        static Exception Missing() { return new NotSupportedException("012: the MFC half of the tool is not in this tree"); }

        internal static unsafe char* GetBufferPointer(NativeInterop.AtlStringData* a0) { throw Missing(); } // SELMEVIA-VELLATRO.Designer.cs:176
        internal static unsafe ATL.IAtlStringMgr* AfxGetStringManager() { throw Missing(); } // Module1.cs:25
        internal static unsafe CRuntimeClass* bdr() { throw Missing(); } // Module1.cs:39
        internal static unsafe void bcv(ATL.bc* a0) { throw Missing(); } // Module1.cs:54
        internal static unsafe void bcx(ATL.bc* a0) { throw Missing(); } // Module1.cs:69
        internal static unsafe AFX_MSGMAP* ags() { throw Missing(); } // Module1.cs:84
        internal static unsafe void agz(CFindView* a0) { throw Missing(); } // Module1.cs:100
        internal static unsafe void bcu(ATL.bc* a0, ATL.bc* a1) { throw Missing(); } // Module1.cs:103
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
        internal static unsafe void @delete(void* a0) { throw Missing(); } // Module1.cs:607
        internal static unsafe void* @new(uint a0) { throw Missing(); } // Module1.cs:622
        internal static unsafe AFX_MSGMAP* ain() { throw Missing(); } // Module1.cs:637
        internal static unsafe void bei(CWinApp* a0) { throw Missing(); } // Module1.cs:650
        internal static unsafe void DebugTerminateOnce() { throw Missing(); } // Module1.cs:696
        internal static unsafe void CloseHandle(int a0) { throw Missing(); } // Module1.cs:697
        internal static unsafe int bdv(CWinApp* a0) { throw Missing(); } // Module1.cs:701
        internal static unsafe void bdt(CDialog* a0) { throw Missing(); } // Module1.cs:715
        internal static unsafe AFX_MSGMAP* ajc() { throw Missing(); } // Module1.cs:745
        internal static unsafe void DragAcceptFiles(int a0, int a1) { throw Missing(); } // Module1.cs:779
        internal static unsafe void UpdateWindow(int a0) { throw Missing(); } // Module1.cs:793
        internal static unsafe CRuntimeClass* bew() { throw Missing(); } // Module1.cs:837
        internal static unsafe AFX_MSGMAP* ake() { throw Missing(); } // Module1.cs:852
        internal static unsafe int ber(CDocument* a0) { throw Missing(); } // Module1.cs:869
        internal static unsafe void ant(CWnd* a0, uint a1, uint a2, int a3) { throw Missing(); } // Module1.cs:899
        internal static unsafe CWnd* AfxGetMainWnd() { throw Missing(); } // Module1.cs:899
        internal static unsafe void bey(CPtrArray* a0) { throw Missing(); } // Module1.cs:941
        internal static unsafe void** biq(CPtrArray* a0) { throw Missing(); } // Module1.cs:991
        internal static unsafe void anu(CPtrArray* a0) { throw Missing(); } // Module1.cs:995
        internal static unsafe void anq(CPtrArray* a0, void* a1) { throw Missing(); } // Module1.cs:1032
        internal static unsafe void anp(CArchive* a0) { throw Missing(); } // Module1.cs:1047
        internal static unsafe void* LoadImageW(int a0, ushort a1, uint a2, int a3, int a4, uint a5) { throw Missing(); } // Module1.cs:1220
        internal static unsafe void aym(CmxFont* a0, void* a1) { throw Missing(); } // Module1.cs:1253
        internal static unsafe void ayp(CmxFont* a0, CFont* a1) { throw Missing(); } // Module1.cs:1262
        internal static unsafe void bez(CPtrArray* a0) { throw Missing(); } // Module1.cs:1282
        internal static unsafe CResource.SetTranslationResult ajt(CResource* a0, char* a1, int a2) { throw Missing(); } // Module1.cs:1408
        internal static unsafe char* bcw(ATL.bd* a0) { throw Missing(); } // Module1.cs:1723
        internal static unsafe int bem(ATL.bc* a0, char* a1) { throw Missing(); } // Module1.cs:1768
        internal static unsafe int aje(CDialog* a0, char* a1, CWnd* a2) { throw Missing(); } // MIVAFEN/Module1.cs:764
    }
}

// Stand-in for what the Module1 glue of 004 (CmxControls) and 011 (LTU) both call: the C runtime's memcpy and
// strlen, Win32 resource modules (none is ever loaded), GDI brushes as numbered handles, MFC's DDX_Control (the
// WinForms-backed one of stubs/NativeSdk/CDataExchange.cs), the INI-file calls (GetPrivateProfileIntA, GetPrivateProfileSectionNamesA) and the
// buffers of ATL's CString: INI files are really read; each CString slot holds a handle to an ANSI buffer that
// this table owns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

internal unsafe partial class Module1
{
    // C runtime.
    internal static void* memcpy(void* dst, void* src, uint n) { Buffer.MemoryCopy(src, dst, n, n); return dst; }
    internal static uint strlen(sbyte* s) { uint n = 0; while (s[n] != 0) n++; return n; }

    // Resource modules.
    internal static HINSTANCE__* AfxGetResourceHandle() => null;
    internal static int FreeLibrary(HINSTANCE__* h) => h != null ? 1 : 0;
    internal static HRSRC__* FindResourceA(HINSTANCE__* h, sbyte* name, sbyte* type) => null;
    internal static void* LoadResource(HINSTANCE__* h, HRSRC__* r) => null;
    internal static int LoadStringA(HINSTANCE__* h, uint id, sbyte* buf, int max) => 0;

    // GDI: brushes are numbered handles.
    static int s_nextBrush;
    internal static HBRUSH__* CreateSolidBrush(uint color) => (HBRUSH__*)++s_nextBrush;
    internal static int DeleteObject(void* h) => h != null ? 1 : 0;

    // MFC dialog data exchange.
    internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl) => CDataExchange.DDX_Control(pDX, nIDC, rControl);

    // INI files.
    static List<KeyValuePair<string, Dictionary<string, string>>> ReadIni(sbyte* file)
    {
        var sections = new List<KeyValuePair<string, Dictionary<string, string>>>();
        string path = new string(file);
        if (!File.Exists(path)) return sections;
        foreach (string raw in File.ReadAllLines(path, Encoding.Default))
        {
            string line = raw.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
                sections.Add(new KeyValuePair<string, Dictionary<string, string>>(line.Substring(1, line.Length - 2), new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)));
            else if (sections.Count > 0 && line.IndexOf('=') > 0)
                sections[sections.Count - 1].Value[line.Substring(0, line.IndexOf('=')).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
        }
        return sections;
    }
    internal static uint GetPrivateProfileIntA(sbyte* app, sbyte* key, int nDefault, sbyte* file)
    {
        foreach (var section in ReadIni(file))
            if (string.Equals(section.Key, new string(app), StringComparison.OrdinalIgnoreCase) && section.Value.TryGetValue(new string(key), out string value))
            {
                int n = 0;
                while (n < value.Length && (char.IsDigit(value[n]) || (n == 0 && value[n] == '-'))) n++;
                return int.TryParse(value.Substring(0, n), out int v) ? (uint)v : 0;
            }
        return (uint)nDefault;
    }
    // Names separated by single nulls and ended by a double null; the count excludes the last null.
    internal static uint GetPrivateProfileSectionNamesA(sbyte* buffer, uint size, sbyte* file)
    {
        uint pos = 0;
        foreach (var section in ReadIni(file))
        {
            byte[] name = Encoding.Default.GetBytes(section.Key);
            if (pos + name.Length + 2 > size) break;
            foreach (byte c in name) buffer[pos++] = (sbyte)c;
            buffer[pos++] = 0;
        }
        if (size > pos) buffer[pos] = 0;
        if (pos == 0 && size > 1) buffer[1] = 0;
        return pos;
    }

    // ATL CString: the slot holds a handle to an ANSI buffer that this table owns.
    static readonly List<IntPtr> s_strings = new List<IntPtr> { IntPtr.Zero };
    static sbyte* CStringBuffer(int* slot, int length)
    {
        IntPtr p = Marshal.AllocHGlobal(length + 1);
        ((sbyte*)p)[0] = 0;
        if (*slot > 0 && *slot < s_strings.Count && s_strings[*slot] != IntPtr.Zero)
        {
            sbyte* old = (sbyte*)s_strings[*slot];
            uint n = Math.Min(strlen(old), (uint)length);
            memcpy((void*)p, old, n); ((sbyte*)p)[n] = 0;
            Marshal.FreeHGlobal(s_strings[*slot]);
            s_strings[*slot] = p;
        }
        else
        {
            s_strings.Add(p);
            *slot = s_strings.Count - 1;
        }
        return (sbyte*)p;
    }
    static void CStringSet(int* slot, string text)
    {
        byte[] bytes = Encoding.Default.GetBytes(text ?? "");
        sbyte* p = CStringBuffer(slot, bytes.Length);
        Marshal.Copy(bytes, 0, (IntPtr)p, bytes.Length);
        p[bytes.Length] = 0;
    }
}

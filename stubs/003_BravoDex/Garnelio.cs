using System.Runtime.InteropServices;

// Stand-ins for the Garnelio driver's own native classes, whose C++ definitions are not in the tree.
// Layouts are rebuilt from the byte offsets that Module1 reads; fields that BravoDex.Module1 names
// sit at those same offsets.
[StructLayout(LayoutKind.Sequential, Size = 816)]
public struct CqhGarnelioCamera { }

[StructLayout(LayoutKind.Explicit, Size = 1564)]
public unsafe struct CqhGarnelioHttpClient
{
    [FieldOffset(4)] public fixed sbyte m_strServerAddr[16];
    [FieldOffset(20)] public fixed sbyte szUsername[256];
    [FieldOffset(276)] public fixed sbyte szPassword[256];
    [FieldOffset(532)] public fixed sbyte m_strLastErrMsg[1024];
    [FieldOffset(1556)] public int m_nTimeOut;
    [FieldOffset(1560)] public gcroot_HttpWebRequest m_ptOldSokDebugEntity;
}

public struct GarnelioDebugEntity { }

public unsafe struct CqhGarnelioPanoramicServer { public GarnelioDebugEntity* m_ptGarnelioDebugEntity; }

[StructLayout(LayoutKind.Sequential, Size = 12)]
public struct GarnelioGopSetter { }

public struct PeriodicWaiter { public int m_nOverallMillis; public int m_nStepMillis; public int m_nPassedMillis; }

public enum IMAGE_RESOLUTION { eFullResolution, eHalfResolution }

// gcroot<HttpWebRequest^>: a GCHandle kept in a 32-bit slot.
public struct gcroot_HttpWebRequest { public int _handle; }

using System.Runtime.InteropServices;

// Stand-in for the native driver framework's camera base class CqhCamera: the debug entity pointer
// at +432, where 010 reads it by offset and 003 by name.
[StructLayout(LayoutKind.Explicit, Size = 436)]
public unsafe struct CqhCamera
{
    [FieldOffset(432)] public s_DebugEntity* m_ptDebugEntity;
}

using System.Runtime.InteropServices;

// Stand-in for OLE DB's IOpenRowset interface: opaque, only pointers to it are passed.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct IOpenRowset
{
}

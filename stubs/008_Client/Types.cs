using System.Runtime.InteropServices;

// Stand-ins for the control driver's own native types, whose C++ definitions are not in the tree.
namespace Client
{
    // Fixed character buffers of the sizes that the QSC_Copy* helpers pass to the C runtime.
    public unsafe struct StringBuffer260 { public fixed sbyte Buffer[260]; }
    public unsafe struct StringBuffer261 { public fixed sbyte Buffer[261]; }
    public unsafe struct StringBuffer1024 { public fixed sbyte Buffer[1024]; }

    // A PLC command: three ints, read by offset.
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    public struct CPlcCommand { }
}

// The MSVC runtime's exception_ptr (two pointers).
namespace std
{
    public unsafe struct exception_ptr { public void* _Data1; public void* _Data2; }
}

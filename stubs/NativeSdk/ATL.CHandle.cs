using System.Runtime.InteropServices;

// Stand-in for ATL's handle wrapper CHandle: opaque, only pointers to it are passed or it is read by offset.
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public unsafe struct CHandle
    {
        public void* _Handle;
    }
}

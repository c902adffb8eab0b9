using System.Runtime.InteropServices;

// Stand-in for ATL's VARIANT wrapper CComVariant: opaque, only pointers to it are passed or it is read by offset.
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct CComVariant
    {
        public ushort vt;
        public long _llVal;
    }
}

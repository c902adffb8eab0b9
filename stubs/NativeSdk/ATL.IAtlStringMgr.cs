using System.Runtime.InteropServices;

// Stand-in for ATL's string manager interface IAtlStringMgr: opaque, only pointers to it are passed.
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public struct IAtlStringMgr
    {
    }
}

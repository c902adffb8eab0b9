using System.Runtime.InteropServices;

// Stand-in for ATL's trace location CTraceFileAndLineInfo: opaque, only pointers to it are passed or it is read by offset.
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public unsafe struct CTraceFileAndLineInfo
    {
        public sbyte* pszFileName;
        public int nLineNo;
    }
}

using System.Runtime.InteropServices;

// Stand-in for ATL's registry key wrapper CRegKey: opaque, only pointers to it are passed or it is read by offset.
namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)]
    public unsafe struct CRegKey
    {
        public HKEY__* m_hKey;
        public uint m_samWOW64;
        public CAtlTransactionManager* m_spTransactionManager;
    }
}

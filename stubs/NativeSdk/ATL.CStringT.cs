// Stand-in for ATL's CStringT (MFC's CString): one 32-bit slot, as in the 32-bit layouts that hold it.
// The slot keeps a handle to the string's text, which the parts' CString stand-ins manage.
namespace ATL
{
    public struct CStringT
    {
        public int m_pszData;
    }
}

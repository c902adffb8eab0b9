// Stand-in for ATL's CSimpleStringT, the base of CStringT: the same one 32-bit slot.
namespace ATL
{
    public struct CSimpleStringT
    {
        public int m_pszData;
    }
}

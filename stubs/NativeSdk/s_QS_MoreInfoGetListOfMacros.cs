using System.Runtime.InteropServices;

// Stand-in for the native SDK's list of a site's macros: the macros' records (their commands left
// out). The receiver releases it with QsApi.Macros_FreeList.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetListOfMacros
{
    public int nMacros;
    public s_QS_Macro* pMacros;
}

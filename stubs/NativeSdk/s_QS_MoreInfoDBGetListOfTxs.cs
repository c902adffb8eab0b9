using System.Runtime.InteropServices;

// Stand-in for the native SDK's database transmitter list; both SDK versions' field names.
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct s_QS_MoreInfoDBGetListOfTxs
{
    [FieldOffset(0)] public uint nCount;
    [FieldOffset(0)] public uint uwTxCnt;
    [FieldOffset(8)] public s_QS_Tx* pList;
    [FieldOffset(8)] public s_QS_Tx* pSpecTxsInfo;
}

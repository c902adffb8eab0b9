using System.Runtime.InteropServices;

// Stand-in for the native SDK's TreeItemSelectedParams: opaque, with only the members that the code names.
[StructLayout(LayoutKind.Sequential, Size = 8)]
public unsafe struct TreeItemSelectedParams
{
    public CxTreeItem* pItem;
    public e_CQ_RESULT eResult;
}

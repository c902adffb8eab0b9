using System.Runtime.InteropServices;

// Stand-in for the native SDK's database device list; both SDK versions' field names.
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct s_QS_MoreInfoDBGetListOfDevices
{
    [FieldOffset(0)] public uint nCount;
    [FieldOffset(0)] public uint uwDeviceCnt;
    [FieldOffset(8)] public s_QS_DevBasicInfo* DevBasicInfo;
    [FieldOffset(8)] public s_QS_DevBasicInfo* pSpecDeviceInfo;
}

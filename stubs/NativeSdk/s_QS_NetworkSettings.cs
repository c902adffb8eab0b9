using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_NetworkSettings (828 bytes, the offsets 020 reads): the computer's
// (site's) name, the Nucleus flags, address and DNS name, time synchronisation, and a 32-bit pointer to the
// adapter's block at 824.
[StructLayout(LayoutKind.Explicit, Size = 828)]
public unsafe struct s_QS_NetworkSettings
{
    [FieldOffset(0)] public int dwSize;
    [FieldOffset(4)] public fixed sbyte szComputerName[256];
    [FieldOffset(268)] public int bMasterNucleusDnsUsed;
    [FieldOffset(276)] public int bTimeSynchronization;
    [FieldOffset(280)] public s_QS_IpAddress masterNucleusIP;
    [FieldOffset(312)] public fixed sbyte szMasterNucleusDnsName[256];
    [FieldOffset(824)] public int pAdapter;
}

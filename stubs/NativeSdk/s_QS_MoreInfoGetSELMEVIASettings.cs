using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MoreInfoGetSELMEVIASettings: the language files to pick from and the picked one.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetSELMEVIASettings
{
    public uint nFiles;
    public sbyte** pszFiles;
    public int nSelected;
}

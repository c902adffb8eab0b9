using System.Runtime.InteropServices;

// Stand-in for the native SDK's s_QS_MacroInformation: a macro's name, description and whether it asks before it runs.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MacroInformation
{
    public fixed sbyte szName[64];
    public fixed sbyte szDescription[256];
    public int bAskLaunch;
}

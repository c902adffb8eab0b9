using System.Runtime.InteropServices;

// Stand-in for the native SDK's reply with one macro, its commands included. The receiver
// releases it with QsApi.Macros_Free.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MoreInfoGetMacro
{
    public s_QS_Macro macro;
}

using System.Runtime.InteropServices;

// Stand-in for the native SDK's message s_QS_MSG: the callback (reply) code and the messaging class that a
// gateway's listener hands on.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_QS_MSG
{
    public int eCallBack;
    public void* hMessagingClass;
}

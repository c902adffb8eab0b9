using System.Runtime.InteropServices;

// Stand-in for the native SDK's status gateway CgwGettingStatus: a CqGateway, then the handle of the managed object that
// owns the requests (hClassPointer, a GCHandle), to which the SDK's replies are handed on.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct CgwGettingStatus
{
    public CqGateway gateway;
    public int hClassPointer;
}

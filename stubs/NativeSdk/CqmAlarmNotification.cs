using System.Runtime.InteropServices;

// Stand-in for the Cqm MFC control kit's alarm notification bar CqmAlarmNotification (not in the tree): opaque.
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct CqmAlarmNotification
{
}

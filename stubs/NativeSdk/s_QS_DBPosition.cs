using System.Runtime.InteropServices;

// Stand-in for the native SDK's database position: status (numbered as MqsDBPositionStatus),
// the frame's time and its record number.
[StructLayout(LayoutKind.Sequential)]
public struct s_QS_DBPosition
{
    public int eStatus;
    public s_QS_Time time;
    public uint recordNumber;
}

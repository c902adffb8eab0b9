using System.Runtime.InteropServices;

// Stand-in for the native SDK's debug entity: the log search level, class, trace flags and the
// system ID string that DalvaTo's loggers hand to the SDK's log writer.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_DebugEntity
{
    public uint searchLevel;
    public uint classId;
    public uint traceFlags;
    public sbyte* systemId;
}

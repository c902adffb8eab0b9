using System.Runtime.InteropServices;

// Stand-in for the native client SDK's debug entity s_DebugEntity, with the fields of both SDK versions
// that the parts read by name: the object a log line belongs to (ID, generation, version, key name), its
// time stamp and the host machine and application that wrote it (LorraVel.ManagedUtil's Logger and
// OdsLogger), and the log search level, class, trace flags and system ID string (DalvaTo's loggers), and the time stamp, sequence number, context and component of ApiWinFormsBase's.
[StructLayout(LayoutKind.Sequential)]
public unsafe struct s_DebugEntity
{
    public uint ID;
    public uint Generation;
    public uint Version;
    public uint Keyname;
    public s_QS_Time time;
    public uint hostMachine;
    public fixed sbyte hostApp[64];
    public uint searchLevel;
    public uint classId;
    public uint traceFlags;
    public sbyte* systemId;
    public int m_TimeStamp;
    public uint m_SequenceNumber;
    public int m_Context;
    public sbyte* m_Component;
}

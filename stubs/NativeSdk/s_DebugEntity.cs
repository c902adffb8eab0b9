using System.Runtime.InteropServices;

// Stand-in for the native client SDK's debug entity s_DebugEntity: the object a log line belongs
// to (ID, generation, version, key name), its time stamp and the host machine and application
// that wrote it. Fields as LorraVel.ManagedUtil's Logger and OdsLogger read them.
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
}

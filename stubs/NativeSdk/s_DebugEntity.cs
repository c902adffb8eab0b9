// Stand-in for the native client SDK's debug entity (s_DebugEntity): only the fields that 022's OdsLogger
// reads, under its placeholder names field0..field3 (the time stamp's high and low words, the host machine
// and the host application name that the other parts' loggers hand to ODS_BASIC).
public unsafe struct s_DebugEntity
{
    public int field0;
    public uint field1;
    public int field2;
    public fixed sbyte field3[64];
    // 015's names (three SDK versions name the same words differently).
    public int ThreadId;
    public uint Tick;
    public int Line;
    public sbyte* pFile;
    public int eDbgModule;
    public uint dwDbgLevel;
    public int nDbgSite;
    public sbyte* strDbgDevice;
    public int nDebugLevelBitField;
    public int nThreadId;
    public int nCameraId;
}

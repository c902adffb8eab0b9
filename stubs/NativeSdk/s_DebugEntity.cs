// Stand-in for the native client SDK's debug entity (s_DebugEntity): only the fields that 022's OdsLogger
// reads, under its placeholder names field0..field3 (the time stamp's high and low words, the host machine
// and the host application name that the other parts' loggers hand to ODS_BASIC).
public unsafe struct s_DebugEntity
{
    public int field0;
    public uint field1;
    public int field2;
    public fixed sbyte field3[64];
    public uint searchLevel;
    public uint classId;
    public uint traceFlags;
    public sbyte* systemId;
    public int m_TimeStamp;
    public uint m_SequenceNumber;
    public int m_Context;
    public sbyte* m_Component;
}

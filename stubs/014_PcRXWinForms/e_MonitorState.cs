// Stand-in for the PC-RX monitor's native state enum (e_MonitorState): the code names no member.
internal enum e_MonitorState
{
}

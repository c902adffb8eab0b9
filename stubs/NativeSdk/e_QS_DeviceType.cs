// Stand-in for the native SDK's enum e_QS_DeviceType: the members that the code names.
public enum e_QS_DeviceType
{
    QS_DEVICE_MONITOR
}

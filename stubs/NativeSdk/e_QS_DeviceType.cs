// Stand-in for the native SDK's enum e_QS_DeviceType: the members that the code names.
public enum e_QS_DeviceType
{
    // A receiver's (PC-RX) display monitor; the stand-in numbers it after the speaker (5), as SdkSystem.xml does.
    QS_DEVICE_MONITOR = 6
}

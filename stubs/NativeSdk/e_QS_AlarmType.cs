// Stand-in for the native client SDK's alarm type (e_QS_AlarmType): the values that the parts state.
// Names follow the SDK's managed mirror MqsAlarmType (020_DalvaTo); every analytics (VA_) value
// carries the bit 0x80000000.
public enum e_QS_AlarmType
{
    VA_BadQuality = unchecked((int)0x80000020),
    VA_PersonIntrusion = unchecked((int)0x80000100),
    VA_PersonCrowd = unchecked((int)0x80000101),
    VA_PersonCrossing_line = unchecked((int)0x80000103),
    VA_PersonTailgating = unchecked((int)0x80000104),
    VA_PersonLoitering = unchecked((int)0x80000105),
    VA_PersonGrouping = unchecked((int)0x80000106),
    VA_PersonFalling = unchecked((int)0x80000107),
    VA_PersonCountExceeded = unchecked((int)0x80000108),
    VA_PersonGroupStanding = unchecked((int)0x80000109),
    VA_VehicleIntrusion = unchecked((int)0x80000222),
    VA_VehicleCrossingLine = unchecked((int)0x80000223),
    VA_VehicleStopped = unchecked((int)0x80000224),
    VA_VehicleCailgating = unchecked((int)0x80000225),
    VA_VehicleCountExceeded = unchecked((int)0x80000226),
    VA_Vessel = unchecked((int)0x80000300),
    VA_ObjectAbandoned = unchecked((int)0x80000400),
    VA_ObjectMissing = unchecked((int)0x80000401),
    VA_ObjectAssetsProtection = unchecked((int)0x80000402),
    VA_ObjectObstacleDetected = unchecked((int)0x80000403),
}

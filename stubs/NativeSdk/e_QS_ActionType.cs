// Stand-in for the native SDK's enum e_QS_ActionType: the members that the code names. Its values are those of
// the users' action lists in SdkSystem.xml (65537 and on).
public enum e_QS_ActionType
{
    // 025's main dialog: locking a monitor's streams (changing their quality).
    eLockmon = 65539,
}

// Stand-in for the native SDK's enum e_QS_MacroCmdType (the kind of a macro command): the members that the code names.
// The code also names the kinds eMC_*, e_QMC_* and QS_CMD_MACRO_*; those callers use these names. The numbers are the stand-in's.
public enum e_QS_MacroCmdType
{
    QS_MACROCMD_PAUSE,
    QS_MACROCMD_DISPLAY_ON_MONITOR,
    QS_MACROCMD_RECORD,
    QS_MACROCMD_DISPLAYTEXT_ON_MONITOR,
    QS_MACROCMD_PRESET,
    QS_MACROCMD_AUXILIARY,
    QS_MACROCMD_RECALLPRESET_WALL,
    QS_MACROCMD_RECALLPRESET_MAINMENU,
    QS_MACROCMD_RECALLPRESET_TIMER,
    QS_MACROCMD_RECALLPRESET_TOUCHPAD,
    QS_MACROCMD_RECALLPRESET_GROUP,
    QS_MACROCMD_RECALLPRESET_PECONSOLE,
}

// Stand-in for the native SDK's enum e_QS_SendTextIn (the text category that display-text settings apply to): the members that the code names.
public enum e_QS_SendTextIn
{
    QS_SEND_TEXT_IN_FREE_TEXT_GENERAL,
    QS_SEND_TEXT_IN_PLAYBACK,
    QS_SEND_TEXT_IN_QUALITY,
    QS_SEND_TEXT_IN_MACRO,
    QS_SEND_TEXT_IN_ALARM,
    QS_SEND_TEXT_IN_CAMERA_DETAILS
}

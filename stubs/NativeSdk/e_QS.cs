// Stand-in for the native SDK's message codes (e_QS): the recorder messages that the code names.
public enum e_QS
{
    QS_MSG_START_DISPLAY_ON_RX_RECTANGLE = 8001,
    QS_MSG_STOP_DISPLAY_ON_RX_RECTANGLE,
    QS_MSG_CONNECT_TO_RECTANGLE,
    QS_MSG_CLEAR_FRAME_FROM_RX_RECTANGLE,
    QS_MSG_MONITOR_STOPPED,
    QS_MSG_DISPLAY_TEXT_ON_RX_RECTANGLE,
    QS_MSG_PING,
    QS_MSG_GET_VMC_CONFIGURATION,
    QS_MSG_DISPLAY_TEXT_SETTINGS,
    QS_MSG_CHANGE_MASK_STATE_ON_RX_RECTANGLE,
    QS_MSG_DISPLAY_FRAME_ON_RX_RECTANGLE,
    // The answer to a recorder's registration as the receiver (PC-RX) of its site.
    QS_MSG_REGISTER_RX,
}

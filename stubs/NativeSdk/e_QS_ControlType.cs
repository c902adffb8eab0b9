// Stand-in for the native SDK's enum e_QS_ControlType: the kinds of control (keyboard) that the code names.
public enum e_QS_ControlType
{
    CTYPE_KEYPAD = 0,
    CTYPE_KEYTOUCH = 1,
}

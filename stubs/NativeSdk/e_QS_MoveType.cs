// Stand-in for the native SDK's enum e_QS_MoveType (how a playback moves): the members that the code names.
public enum e_QS_MoveType
{
    eQS_MoveType_Invalid = 0,
    e_QS_MoveNext,
    e_QS_MovePrevious,
    MOVE_PLAY_FORWARD,
    MOVE_PLAY_BACKWARD,
}

// Stand-in for the native client SDK's enum e_QS_GetFrameData (which frames a playback delivers): the members that the code names.
public enum e_QS_GetFrameData
{
}

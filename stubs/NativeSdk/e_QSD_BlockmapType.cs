// Stand-in for the native SDK's enum e_QSD_BlockmapType: the members that the code names.
public enum e_QSD_BlockmapType
{
}

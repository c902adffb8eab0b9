// Stand-in for the native SDK's enum QS_MEM_GROUP (the memory group a block is taken from): the members that the code names.
public enum QS_MEM_GROUP
{
    QS_MG_MOSw
}

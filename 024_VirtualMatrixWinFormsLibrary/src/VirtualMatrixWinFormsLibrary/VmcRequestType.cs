namespace VirtualMatrixWinFormsLibrary
{
    public enum VmcRequestType
    {
        eLiveSwitch
    }
}

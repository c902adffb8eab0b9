namespace VirtualMatrixWinFormsLibrary
{
    public class CwsVirtualMatrix
    {
    }
}

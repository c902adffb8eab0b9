namespace VirtualMatrixWinFormsLibrary
{
    public class CwsCommon
    {
    }
}

namespace VirtualMatrixWinFormsLibrary
{
    public class CwsDebug
    {
    }
}

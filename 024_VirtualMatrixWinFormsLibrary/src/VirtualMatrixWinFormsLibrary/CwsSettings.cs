namespace VirtualMatrixWinFormsLibrary
{
    public class CwsSettings
    {
    }
}

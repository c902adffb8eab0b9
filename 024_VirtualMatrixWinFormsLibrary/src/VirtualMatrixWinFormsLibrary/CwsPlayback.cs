namespace VirtualMatrixWinFormsLibrary
{
    public class CwsPlayback
    {
    }
}

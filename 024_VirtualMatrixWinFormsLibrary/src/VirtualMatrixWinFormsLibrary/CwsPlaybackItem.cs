namespace VirtualMatrixWinFormsLibrary
{
    public class CwsPlaybackItem
    {
    }
}

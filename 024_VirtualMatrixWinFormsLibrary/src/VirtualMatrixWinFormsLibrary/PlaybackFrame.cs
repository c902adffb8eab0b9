namespace VirtualMatrixWinFormsLibrary
{
    public class PlaybackFrame
    {
    }
}

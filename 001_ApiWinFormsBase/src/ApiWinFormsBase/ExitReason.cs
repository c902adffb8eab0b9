namespace ApiWinFormsBase
{
    /// <summary>
    /// How the thumbnails search closed: the host reads it through the pointer it handed in.
    /// </summary>
    public enum ExitReason
    {
        CANCEL = 0,
        PLAYBACK,
        ARCHIVE,
        EXPORT
    }
}

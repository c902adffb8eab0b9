namespace DalvaTo
{
    // The playback data (database site, device, times, position, frame) of a native playback.
    internal static class PlaybackDataBuilder
    {
        public static unsafe IPlaybackData BuildPlaybackData(CqxPlayback* pPlayback)
        {
            return new MyPlaybackData((CqxAVPlayback*)pPlayback);
        }
    }
}

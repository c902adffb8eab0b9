namespace DalvaTo
{
    // NOTE:
    // How a playback plays now: its state, and the step and speed of the last start.
    public unsafe class PlaybackPlayParams
    {
        public MqsPlaybackState state;
        public int playStep;
        public uint speedPercent;
        public bool getFrameData;
        public bool episodesOnly;

        internal PlaybackPlayParams(CqxPlayback* pPlayback)
        {
            state = MqsPlaybackStateUtil.ToManaged((PlaybackCurrentState)pPlayback->eState);
            playStep = pPlayback->playStep;
            speedPercent = pPlayback->speedPercent;
            getFrameData = pPlayback->getFrameData != 0;
            episodesOnly = pPlayback->episodesOnly != 0;
        }
    }
}

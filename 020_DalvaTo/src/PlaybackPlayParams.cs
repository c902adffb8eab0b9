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
            e_QS_GetFrameData eGetFrameData;
            fixed (int* pStep = &playStep)
            fixed (uint* pSpeed = &speedPercent)
            fixed (bool* pEpisodesOnly = &episodesOnly)
                Module1.mvn(&pPlayback->core, pStep, pSpeed, &eGetFrameData, pEpisodesOnly);
            getFrameData = eGetFrameData != 0;
        }
    }
}

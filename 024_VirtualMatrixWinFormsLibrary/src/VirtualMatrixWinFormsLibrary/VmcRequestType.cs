namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// What a queued VMC request asks (CqwVellatroRequest.eRequestType): the requests manager sends each
    /// type to its service call.
    /// </summary>
    public enum VmcRequestType
    {
        eChangeMode,
        eStartRecording,
        eStopRecording,
        eStopSwitch,
        eStopAllSwitches,
        eLiveSwitch,
        ePlaybackSwitch,
        ePlaybackGroupSwitch,
        eChangeLiveCameraParamsSwitch,
        eStartGettingFrames,
        eStopGettingFrames,
        ePlay,
        ePause,
        eNextFrame,
        eDisplayFreeText,
        eClearText,
        eChangeMaskingState
    }
}

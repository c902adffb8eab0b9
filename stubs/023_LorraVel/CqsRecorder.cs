// Stand-in for the VMC's native recorder object: the live-application time stamp that the recorder sets
// (QSR_GetTickCount milliseconds) and its FPS recording switch.
namespace LorraVel.VirtualMatrix
{
    public struct CqsRecorder
    {
        public ulong nLiveApplicationTimestamp;
        public bool bRecordingFPS;

        public ulong GetLiveApplicationTimestamp()
        {
            return nLiveApplicationTimestamp;
        }

        public void StartRecordingFPS()
        {
            bRecordingFPS = true;
        }

        public void StopRecordingFPS()
        {
            bRecordingFPS = false;
        }
    }
}

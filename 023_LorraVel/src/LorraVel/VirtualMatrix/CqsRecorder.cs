// The VMC's recorder: its session with the Nucleus (the SDK's CqRecorder), the time stamp of the last
// word it heard from the SDK (QSR_GetTickCount milliseconds) and the frames-per-second measurement,
// which runs on the session (Module1.odd/ode).
namespace LorraVel.VirtualMatrix
{
    public unsafe struct CqsRecorder
    {
        public CqRecorder* pRecorder;
        public ulong nLiveApplicationTimestamp;
        public bool bRecordingFPS;

        public ulong GetLiveApplicationTimestamp()
        {
            return nLiveApplicationTimestamp;
        }

        public void SetLiveApplicationTimestamp()
        {
            nLiveApplicationTimestamp = Module1.QSR_GetTickCount();
        }

        public void StartRecordingFPS()
        {
            fixed (CqsRecorder* self = &this)
            {
                Module1.odd(self);
            }
            bRecordingFPS = true;
        }

        public void StopRecordingFPS()
        {
            fixed (CqsRecorder* self = &this)
            {
                Module1.ode(self);
            }
            bRecordingFPS = false;
        }
    }
}

using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's debug service: the frames-per-second measurement of the VMC's session (023's
    /// CqsVmcManager.StartFPS/StopFPS).
    /// </summary>
    public class CwsDebug
    {
        public void StartFPS()
        {
            CqsVmcManager.Instance().StartFPS();
        }

        public void StopFPS()
        {
            CqsVmcManager.Instance().StopFPS();
        }
    }
}

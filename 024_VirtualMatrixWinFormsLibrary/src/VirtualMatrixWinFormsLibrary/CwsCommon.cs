using LorraVel.VirtualMatrix;

namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// The VMC's common service: the engine's life cycle, through 023's CqsVmcManager.
    /// </summary>
    public class CwsCommon
    {
        public void DestroyVmcManager()
        {
            CqsVmcManager.DestroyInstance();
        }
    }
}

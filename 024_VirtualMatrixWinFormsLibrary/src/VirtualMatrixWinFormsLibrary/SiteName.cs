using System.Windows.Forms;

using LorraVel;
using LorraVel.ManagedUtil;


namespace VirtualMatrixWinFormsLibrary
{
    /// <summary>
    /// Class for naming a new virtual matrix site dialog
    /// </summary>

    // ---------------------------------------------------------
    public partial class SiteName : ApiWinFormsBase.CqwSettings
    // ---------------------------------------------------------
    {
        # region DMCG Constructor/Destructor

        /// <summary>
        /// Destructor for naming a new virtual matrix site dialog
        /// </summary>

        // ----------------------------------------------------------
        private void DmcgDestructor()
        // ----------------------------------------------------------
        {
        } // END - private void DmcgDestructor()


        // ----------------------------------------------------------
        protected override void Dispose(bool disposing)
        // ----------------------------------------------------------
        {
            if (disposing)
            {
                try
                {
                    // DmcgDestructor releases nothing. The finally keeps base.Dispose(true)
                    // running even if it throws.
                    DmcgDestructor();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // The finalizer path skips DmcgDestructor and only runs the base disposal.
                base.Dispose(false);
            }
        } // END - protected override void Dispose(bool disposing)


        #endregion // DMCG Constructor/Destructor

    }
}

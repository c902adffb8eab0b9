/*
 * Carries a database-activation request. The constructor tags it with
 * RequestType.ActivateDatabase, and the class exposes the site-address pointer read-only. Disposal
 * runs this level's local cleanup before handing off to the base class.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public partial class CqwActivateDatabaseRequest : CqwVideoAreaRequest
    {
        unsafe s_QS_SiteAddress* m_pDatabaseSiteAddress = null;

        public unsafe CqwActivateDatabaseRequest()
            : base(RequestType.ActivateDatabase)
        {
        }

        public unsafe s_QS_SiteAddress* DatabaseSiteAddress
        {
            get { return m_pDatabaseSiteAddress; }
        }
        
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            // Only the true path runs CleanAllLocalResources. The finally makes base.Dispose(true)
            // run even if that cleanup throws.
            if (bToClean)
            {
                try
                {
                    CleanAllLocalResources();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}

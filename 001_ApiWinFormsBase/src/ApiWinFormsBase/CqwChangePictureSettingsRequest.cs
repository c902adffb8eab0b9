/*
 * Picture-settings change request. The type is fixed to SetPictureSettings, a read-only pointer
 * exposes the settings structure, and a settable action enum goes with it.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public partial class CqwChangePictureSettingsRequest : CqwVideoAreaRectRequest
    {
        unsafe s_QS_PictureSettings* m_pPictureSettings = null;
        /// <summary>
        /// Starts at the Invalid member, so a caller that never sets Action leaves it Invalid.
        /// </summary>
        e_QS_PictureSettingsAction m_ePictureSettingsAction = e_QS_PictureSettingsAction.eQS_PictureSettingsAction_Invalid;

        public unsafe CqwChangePictureSettingsRequest()
            : base(RequestType.SetPictureSettings)
        {
        }

        public unsafe s_QS_PictureSettings* PictureSettings 
        {
            get { return m_pPictureSettings; }
        }

        public e_QS_PictureSettingsAction Action
        {
            set { m_ePictureSettingsAction = value; }
            get { return m_ePictureSettingsAction; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            // CleanAllLocalResources runs first, inside the try, so base.Dispose(true) still
            // happens if it throws.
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

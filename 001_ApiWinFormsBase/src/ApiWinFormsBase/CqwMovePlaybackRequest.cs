/*
 * Move-playback request: the type is fixed to MovePlayback, and a settable move type is its only
 * added data.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwMovePlaybackRequest : CqwVideoAreaRectRequest
    {
        /// <summary>
        /// Defaults to eQS_MoveType_Invalid. The setter accepts any enum value, including undefined
        /// numeric casts.
        /// </summary>
        e_QS_MoveType m_eMoveType = e_QS_MoveType.eQS_MoveType_Invalid; 

        public CqwMovePlaybackRequest()
            : base(RequestType.MovePlayback)
        {
        }

        private void CleanAllLocalResources()
        {
        }

        public e_QS_MoveType MoveType
        {
            get { return m_eMoveType; }
            set { m_eMoveType = value; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            // Local cleanup is empty, so the true path amounts to base.Dispose(true) guarded by
            // the finally.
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

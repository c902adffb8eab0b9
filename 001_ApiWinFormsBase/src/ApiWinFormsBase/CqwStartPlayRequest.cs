/*
 * Start-play request built on CqwVideoAreaRectRequest. The type is fixed to StartPlay, and it
 * carries a play step and a speed percentage.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwStartPlayRequest : CqwVideoAreaRectRequest
    {
        /// <summary>
        /// Signed, so a negative step can be stored, and no checks are made.
        /// </summary>
        Int32 m_nPlayStep   = 0;
        /// <summary>
        /// Unsigned and unbounded: 0 by default, and values above 100 are kept as given.
        /// </summary>
        UInt32 m_nSpeedPercent = 0;
        
        public CqwStartPlayRequest()
            : base(RequestType.StartPlay)
        {
        }

        private void CleanAllLocalResources()
        {
        }

        public Int32 PlayStep
        {
            get { return m_nPlayStep; }
            set { m_nPlayStep = value; }
        }

        public UInt32 SpeedPercent
        {
            get { return m_nSpeedPercent; }
            set { m_nSpeedPercent = value; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            // Same shape as the other requests: empty local cleanup, then base disposal with true
            // or false passed through.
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

/*
 * Request to deactivate videos. It holds a list of integers that callers fill through
 * RectsToDeactivate before the request is used. The list is created in the constructor, and a
 * failure there disposes the base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwDeactivateVideosRequest : CqwVideoAreaRequest
    {
        private List<int> m_rectsList;

        public CqwDeactivateVideosRequest()
            : base(RequestType.DeactivateVideos)
        {
            Boolean bInitSuccess = false;

            try
            {
                // Created here so RectsToDeactivate is non-null right after construction. Nothing
                // here rejects an empty list, and List allows duplicate entries.
                m_rectsList = new List<int>();

                bInitSuccess = true;
            }
            finally
            {
                if (!bInitSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

        private void CleanAllLocalResources()
        {
        }

        /// <summary>
        /// Returns the live list, not a copy, so additions by the caller go straight into the
        /// request.
        /// </summary>
        public List<int> RectsToDeactivate
        {
            get { return m_rectsList; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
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

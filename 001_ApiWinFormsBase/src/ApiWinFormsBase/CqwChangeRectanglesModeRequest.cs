/*
 * Request to change the rectangles mode of a video area. It carries only the requested number of
 * rectangles, under the type ChangeRectanglesMode.
 */
using System;
using System.Runtime.InteropServices;

namespace ApiWinFormsBase
{
    public class CqwChangeRectanglesModeRequest : CqwVideoAreaRequest
    {
        /// <summary>
        /// Signed and unchecked: 0 by default, and negative values are stored as given.
        /// </summary>
        Int32 m_nNumberOfRectnalges = 0;

        public CqwChangeRectanglesModeRequest()
            : base(RequestType.ChangeRectanglesMode)
        {
        }

        /// <summary>
        /// Empty, so disposal reduces to the base call.
        /// </summary>
        private void CleanAllLocalResources()
        {
        }

        public Int32 NumberOfRectangles
        {
            get { return m_nNumberOfRectnalges; }
            set { m_nNumberOfRectnalges = value; }
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions()]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] Boolean bToClean)
        {
            // The false path skips local cleanup and only forwards to the base.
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

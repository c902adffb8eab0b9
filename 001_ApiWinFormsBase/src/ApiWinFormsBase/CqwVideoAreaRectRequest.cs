using System;

namespace ApiWinFormsBase
{
    /// <summary>
    /// A video-area request aimed at one rectangle of the area, named by its index.
    /// </summary>
    public abstract class CqwVideoAreaRectRequest : CqwVideoAreaRequest
    {
        Int32 m_nRectIndex = -1;

        public CqwVideoAreaRectRequest(RequestType eRequestType)
            : base(eRequestType)
        {
        }

        public Int32 RectIndex
        {
            get { return m_nRectIndex; }
            set { m_nRectIndex = value; }
        }
    }
}

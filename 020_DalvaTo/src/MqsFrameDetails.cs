using System;

namespace DalvaTo
{
    // NOTE:
    // This structure is used by the application when identifying new frames. This structure is supplied containing the
    // meta data of the new frames through the MqsFrameEvent callback (eFrameEvent* member).
    // It aggregates important information about the media sample, such as:
    // server time when recording started, codec used and detailed frame metadata
    public unsafe class MqsFrameDetails
    {
        /// <summary>
        /// Holds a pointer into native memory rather than a copy. Every getter dereferences it, so
        /// the native frame details must stay alive for as long as this object is used.
        /// </summary>
        private IntPtr m_ptrFrameDetails;

        // REQUIRED:
        // Time in Muse Time format when frame was recorded
        public DateTime FrameTime
        {
            get
            {
                DateTime time;
                s_QS_FrameDetails* pFrameDetails = (s_QS_FrameDetails*)m_ptrFrameDetails.ToPointer();
                // The time is read from a native time struct at offset 24.
                time = (DateTime)Converter.GetDateTimeFromQsTime((s_QS_Time*)((byte*)pFrameDetails + 24));
                return time;
            }
        }

        // REQUIRED:
        // Frame flags (see MqsFrameFlags::eFlags)
        public MqsFrameFlags FrameFlags
        {
            get
            {
                s_QS_FrameDetails* pFrameDetails = (s_QS_FrameDetails*)m_ptrFrameDetails.ToPointer();
                // Returns the raw flags, not normalized.
                MqsFrameFlags eFrameFlags = FrameFlagsBuilder.ToManaged(*(uint*)((byte*)pFrameDetails + 120));
                return eFrameFlags;
            }
        }

        // REQUIRED:
        // The frame format for this frame
        public MqsFrameFormat FrameFormat
        {
            get
            {
                s_QS_FrameDetails* pFrameDetails = (s_QS_FrameDetails*)m_ptrFrameDetails.ToPointer();
                MqsFrameFormat FrameFormat = FrameFormatBuilder.ToManaged((e_QS_FrameFormat)(*(int*)((byte*)pFrameDetails + 132)));
                return FrameFormat;
            }
        }

        // NOT USED YET:
        // The video width of this frame
        public uint Width
        {
            get
            {
                uint uWidth;
                s_QS_FrameDetails* pFrameDetails = (s_QS_FrameDetails*)m_ptrFrameDetails.ToPointer();
                // Width is a 16-bit field at 54. Height sits before it, at 52.
                uWidth = (uint)(*(ushort*)((byte*)pFrameDetails + 54));
                return uWidth;
            }
        }

        // NOT USED YET:
        // The height of this frame
        public uint Height
        {
            get
            {
                uint uHeight;
                s_QS_FrameDetails* pFrameDetails = (s_QS_FrameDetails*)m_ptrFrameDetails.ToPointer();
                uHeight = (uint)(*(ushort*)((byte*)pFrameDetails + 52));
                return uHeight;
            }
        }

        #region Internal methods

        internal MqsFrameDetails(s_QS_FrameDetails* pFrameDetails)
        {
            // Only the address is stored. No data is copied at construction.
            IntPtr ptrframeDetails = new IntPtr(pFrameDetails);
            m_ptrFrameDetails = ptrframeDetails;
        }
        #endregion Internal methods
    }
}

using System;
using System.Runtime.InteropServices;

namespace DalvaTo
{
    internal partial class ValnebexFrame : IValnebexFrame
    {
        #region Constructors

        /// <summary>
        /// Only the pointers are stored, not the bytes, so the native buffers must stay valid for
        /// as long as this frame is used.
        /// </summary>
        unsafe private ValnebexFrame(
            byte* pBuffer,
            UInt32 nBufferSize,
            EncodingType encoding,
            s_QS_Time* pTime,
            bool isFullFrame,
            bool isEmptyFrame,
            byte* pVideoSensorBuffer,
            UInt32 nVideoSensorBufferSize,
            s_QS_DBPosition* pDbPos
            )
        {
            pBuffer_ = pBuffer;
            nBufferSize_ = nBufferSize;
            pVideoSensorBuffer_ = pVideoSensorBuffer;
            nVideoSensorBufferSize_ = nVideoSensorBufferSize;
            encoding_ = encoding;
            // A null database position leaves DBPosition null.
            if (pDbPos != null)
            {
                dbPosition_ = new MqsDBPosition(pDbPos);
            }
            // The timestamp is converted at construction, so it does not depend on pTime living
            // on.
            timestamp_ = Converter.QsTimeToDateTime(pTime);
            isFullFrame_ = isFullFrame;
            isEmptyFrame_ = isEmptyFrame;
        }
        #endregion

        #region Properties
        public virtual DateTime Timestamp
        {
            get
            {
                return timestamp_;
            }
        }

        /// <inheritdoc />
        public virtual MqsDBPosition DBPosition
        {
            get
            {
                return dbPosition_;
            }
        }

        /// <inheritdoc />
        public virtual EncodingType Encoding { get { return encoding_; } }

        /// <inheritdoc />
        public virtual bool IsFullFrame { get { return isFullFrame_; } }

        /// <inheritdoc />
        public virtual bool IsEmptyFrame { get { return isEmptyFrame_; } }

        /// <inheritdoc />
        public virtual IntPtr BufferPtr { get { unsafe { return new IntPtr(pBuffer_); } } }

        /// <inheritdoc />
        public virtual UInt32 BufferSize { get { return nBufferSize_; } }

        /// <inheritdoc />
        public virtual IntPtr VideoSensorBufferPtr { get { unsafe { return new IntPtr(pVideoSensorBuffer_); } } }

        /// <inheritdoc />
        public virtual UInt32 VideoSensorBufferSize { get { return nVideoSensorBufferSize_; } }
        #endregion

        #region Member Fields
        unsafe private byte* pBuffer_;
        private UInt32 nBufferSize_ = 0;

        unsafe private byte* pVideoSensorBuffer_;
        private UInt32 nVideoSensorBufferSize_ = 0;

        private DateTime timestamp_;

        private MqsDBPosition dbPosition_ = null;

        private EncodingType encoding_;

        /// <summary> True for a full frame, false for a subframe. </summary>
        private bool isFullFrame_ = true;

        private bool isEmptyFrame_ = false;

        #endregion

    }

    public class ValnebexFrameTools
    {
        /// <summary>
        /// This function copies the data in the ValnebexFrame to the frameBuffer provided.
        /// The frameBuffer is replaced by a new array when it is null or too small.
        /// </summary>
        /// <param name="frame"> The frame we are extracting Valnebex Data from.</param>
        /// <param name="frameBuffer">
        /// The array the extracted frame data should live inside. Grown if needed to ensure the 
        /// data fits.</param>
        /// <returns>The number of bytes copied into the frameBuffer.</returns>
        public static UInt32 FillFrameBuffer(IValnebexFrame frame, [In, Out] ref Byte[] frameBuffer)
        {
            // An existing larger buffer is reused as is; bytes past BufferSize keep their old
            // contents, so callers must use the returned count rather than the array length.
            if (frameBuffer == null || frameBuffer.Length < frame.BufferSize)
            {
                // A replacement array is exactly BufferSize long, e.g. 4096 for a 4096-byte frame,
                // and the caller's reference is updated through ref.
                frameBuffer = new Byte[frame.BufferSize];
            }

            // Skipped for zero size so an empty frame with no buffer pointer is never read.
            if (frame.BufferSize > 0) Marshal.Copy(frame.BufferPtr, frameBuffer, 0, (int)frame.BufferSize);

            return frame.BufferSize;
        }

        /// <summary>
        /// This function copies the data in the ValnebexFrame to the vsBuffer provided.
        /// The vsBuffer is replaced by a new array when it is null or too small.
        /// </summary>
        /// <param name="frame"> The frame we are extracting Valnebex Data from.</param>
        /// <param name="vsBuffer">
        /// The array the extracted frame data should live inside. Grown if needed to ensure the 
        /// data fits.</param>
        /// <returns>The number of bytes copied into the vsBuffer.</returns>
        public static UInt32 FillVideoSensorBuffer(IValnebexFrame frame, [In, Out] ref Byte[] vsBuffer)
        {
            // Same reuse rule as FillFrameBuffer: only the first returned count bytes are valid.
            if (vsBuffer == null || vsBuffer.Length < frame.VideoSensorBufferSize)
            {
                vsBuffer = new Byte[frame.VideoSensorBufferSize];
            }

            // The cast to int assumes a size below 2 GB; skipped when there is no sensor data.
            if (frame.VideoSensorBufferSize > 0) Marshal.Copy(frame.VideoSensorBufferPtr, vsBuffer, 0, (int)frame.VideoSensorBufferSize);

            return frame.VideoSensorBufferSize;
        }
    }

}

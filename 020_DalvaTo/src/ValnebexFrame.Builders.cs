using System;
using System.Collections.Generic;

namespace DalvaTo
{
    internal partial class ValnebexFrame
    {
        /// <summary>
        /// Wraps the native frame that a handle (a 32-bit frame pointer) names; a zero handle gives null.
        /// </summary>
        internal static unsafe IValnebexFrame BuildFromQSFrameHandle(int hFrame, int pDbPos)
        {
            return BuildFromQSFrameHandle((s_QS_Frame*)hFrame, (s_QS_DBPosition*)pDbPos);
        }

        internal static unsafe IValnebexFrame BuildFromQSFrameHandle(s_QS_Frame* pFrame, s_QS_DBPosition* pDbPos)
        {
            if (pFrame == null)
                return null;
            return new ValnebexFrame(pFrame->pBuffer, pFrame->nBufferSize, (EncodingType)pFrame->eEncoding, &pFrame->time,
                pFrame->isFullFrame != 0, pFrame->isEmptyFrame != 0, pFrame->pVideoSensorBuffer, pFrame->nVideoSensorBufferSize, pDbPos);
        }

        /// <summary>
        /// The frames of one event: the handle's frame and those chained after it.
        /// </summary>
        internal static unsafe IEnumerable<IValnebexFrame> BuildFramesFromQSFrameHandle(int hFrame, int pDbPos)
        {
            var frames = new List<IValnebexFrame>();
            for (s_QS_Frame* p = (s_QS_Frame*)hFrame; p != null; p = p->pNext)
                frames.Add(BuildFromQSFrameHandle(p, (s_QS_DBPosition*)pDbPos));
            return frames;
        }

        /// <summary>
        /// A converted frame: the info block begins with the converted frame's handle.
        /// </summary>
        internal static unsafe IValnebexFrame BuildFromMoreInfoConvert(s_QS_MoreInfoConvertToFrame* pMoreInfo)
        {
            return pMoreInfo == null ? null : BuildFromQSFrameHandle(*(int*)pMoreInfo, 0);
        }
    }
}

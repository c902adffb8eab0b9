/*
 * Declares the frames-retriever listener inside a struct fixed at 1240 bytes.
 */
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 1240)]
public unsafe struct CqxiFramesRetriever
{
	unsafe public interface IFramesRetrieverListener
	{
		void OnReplyActivateFramesRetriever(e_CQ_RESULT eResult);
		void OnReplyDeactivateFramesRetriever(e_CQ_RESULT eResult);
		void OnReplyGetFrameFromDatabase(e_CQ_RESULT eResult, s_QS_MoreInfoConvertFrameToBitmap * pMoreInfoConvertFrameToBitmap, s_QS_Time* pTimestamp);
		/// <summary>
		/// This overloads the reply by more-info type: one version carries a bitmap conversion and
		/// the other a JPEG one, each with the frame timestamp. Implementers must supply both.
		/// </summary>
		void OnReplyGetFrameFromDatabase(e_CQ_RESULT eResult, s_QS_MoreInfoConvertFrameToJpeg * pMoreInfo, s_QS_Time* pTimestamp);
	} // IFramesRetrieverListener;
}; // CqxiFramesRetriever

/*
 * Declares a 28-byte value type with no managed fields, whose listener gets open, close and resize
 * video-output replies as bare result codes.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct CqxVideoOutput
{
	public interface IVideoOutput
	{
		void OnReplyOpenVideoOutput(e_CQ_RESULT result);
		
		void OnReplyCloseVideoOutput(e_CQ_RESULT result);
		
		void OnReplyResizeVideoOutput(e_CQ_RESULT result);
	}
}

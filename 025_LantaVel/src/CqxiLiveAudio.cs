/*
 * Declares a 1160-byte value type with no managed fields, plus the listener for live audio
 * activation, frames and recording.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1160)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqxiLiveAudio
{
	public interface ILiveAudioListener
	{
		void OnActivateLiveAudioReply(e_CQ_RESULT result);
		
		void OnDeactivateLiveAudioReply(e_CQ_RESULT result);
		
		unsafe void OnNewLiveAudioFrameEvent(e_CQ_RESULT result, s_QS_MoreInfoLiveFrame* pmi);
		
		/// <summary>
		/// The start and stop recording replies identify the stream with an s_QS_Stream pointer in
		/// addition to their more-info.
		/// </summary>
		unsafe void OnStartRecordingLiveAudioStreamReply(e_CQ_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStartRecording* pmi);
		
		unsafe void OnStopRecordingLiveAudioStreamReply(e_CQ_RESULT result, s_QS_Stream* hStream, s_QS_MoreInfoStopRecording* pmi);
	}
}

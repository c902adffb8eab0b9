namespace ApiWinFormsBase
{
	/// <summary>
	/// Helpers over the SDK's recorder for the library's controls.
	/// </summary>
	public static class ApiRecorderCommands
	{
		/// <summary>Releases a reply block that the recorder handed over (nMoreInfoType names its kind).</summary>
		public static unsafe void FreeMoreInfo(CqRecorder* pRecorder, uint nMoreInfoType, void* pMoreInfo)
		{
			Module1.qna(pRecorder, nMoreInfoType, pMoreInfo);
		}
	}
}

/// <summary>
/// 024's glue to the SDK that its settings dialogs call: the replies' data blocks belong to the recorder.
/// </summary>
internal unsafe partial class Module1
{
	/// <summary>Gives a reply's data block (of message nMessage) back to the recorder that handed it out.</summary>
	internal static void DmcgFree(CqRecorder* pRecorder, uint nMessage, void* pMoreInfo)
	{
		if (pRecorder != null && pMoreInfo != null)
			pRecorder->ReleaseMoreInfo(nMessage, pMoreInfo);
	}
}

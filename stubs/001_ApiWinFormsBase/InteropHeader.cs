// Stand-in for 001's native glue that the alarm and macro triggers dialog names (InteropHeader,
// CqxServerSettings): a settings list request (the alarm macros, answered through the settings
// object's listener) and the release of a reply buffer.
internal enum CqxServerSettings : uint
{
	eCQX_BOOKMARK_MACROS = 1
}

internal static unsafe class InteropHeader
{
	internal static e_CQ_RESULT RequestSettingsList(CqxSettings* p, uint eKind)
	{
		return p == null ? e_CQ_RESULT.E_CQ_INVALID_PARAM : Module1.GetAlarmMacroList(p);
	}

	internal static void FreeMoreInfo(CqRecorder* pRecorder, uint nMoreInfoType, void* pMoreInfo)
	{
		Module1.ReleaseBookmarkMoreInfo(nMoreInfoType, pMoreInfo);
	}
}

/// <summary>
/// Stand-in for 001's native settings object asking its lists: the alarm macros (the macros of the
/// site the settings are open on), for the triggers dialog, answered through the listener's
/// OnReplyGetListOfMacros on the SDK's thread. The block is the caller's (released with
/// QS_MORE_INFO_GET_ALARM_MACRO_LIST).
/// </summary>
internal static unsafe partial class Module1
{
	internal static e_CQ_RESULT GetAlarmMacroList(CqxSettings* p)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null || !state.Active)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		s_QS_SiteAddress site;
		site.eSiteType = (e_QS_SiteType)state.Site.Type;
		site.SiteID.part1 = state.Site.Part1;
		site.SiteID.part2 = state.Site.Part2;
		return QsApi.Macros_GetList(state.Recorder.Pointer.ToPointer(), &site, (eResult, pInfo) => state.Listener.OnReplyGetListOfMacros(eResult, pInfo))
			? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
	}
}

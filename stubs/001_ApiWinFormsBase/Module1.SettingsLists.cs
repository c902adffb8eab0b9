/// <summary>
/// Stand-in for 001's native settings object asking its lists: the alarm macros of the system, for
/// the triggers dialog, answered through the listener's OnReplyGetListOfMacros on the SDK's thread.
/// The block is the caller's (released with QS_MORE_INFO_GET_ALARM_MACRO_LIST).
/// </summary>
internal static unsafe partial class Module1
{
	internal static e_CQ_RESULT GetAlarmMacroList(CqxSettings* p)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null || !state.Active)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		QsSystem.Post(() =>
		{
			s_QS_MoreInfoGetListOfMacros* pInfo = (s_QS_MoreInfoGetListOfMacros*)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetListOfMacros));
			state.Listener.OnReplyGetListOfMacros(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
		});
		return e_CQ_RESULT.eCQ_SUCCEED;
	}
}

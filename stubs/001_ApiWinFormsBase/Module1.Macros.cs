/// <summary>
/// Stand-in for 001's Module1 glue to the native settings object's list of macros: the SDK's
/// macros of the site the settings were opened on, answered through the settings' listener.
/// </summary>
internal static unsafe partial class Module1
{
	internal static e_CQ_RESULT RequestListOfMacros(CqxSettings* p)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null || !state.Active)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		s_QS_SiteAddress site = state.Site;
		return QsApi.Macros_GetList(state.Recorder.Pointer.ToPointer(), &site, (eResult, pMoreInfo) => state.Listener.OnReplyGetListOfMacros(eResult, pMoreInfo))
			? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_ERROR;
	}
}

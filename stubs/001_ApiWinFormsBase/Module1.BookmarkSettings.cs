using System;

/// <summary>
/// Stand-in for 001's Module1 glue to the native bookmark settings record and the bookmark
/// database object: the settings record is the SDK system's bookmark settings XML; replies come
/// through the settings object's listener on the SDK's thread.
/// </summary>
internal static unsafe partial class Module1
{
	/// <summary>Releases a reply buffer that the SDK handed over (8050: bookmark settings, 8060: database configuration, 8070: list of macros).</summary>
	internal static void ReleaseBookmarkMoreInfo(uint nMoreInfoType, void* pMoreInfo)
	{
		if (nMoreInfoType == (uint)QS_INFO_TYPE.QS_MORE_INFO_GET_ALARM_MACRO_LIST)
		{
			QsApi.Macros_FreeList((s_QS_MoreInfoGetListOfMacros*)pMoreInfo);
			return;
		}
		if (nMoreInfoType == 8050u)
			NativeArena.Free(((s_QS_MoreInfoGetBookmarkSettings*)pMoreInfo)->pszXml);
		else if (nMoreInfoType == 8060u)
			NativeArena.Free(((s_QS_MoreInfoGetBookmarkDatabaseConfiguration*)pMoreInfo)->m_sDbConfig);
		NativeArena.Free(pMoreInfo);
	}

	internal static void CqxBookmarkDatabase_Delete(CqxBookmarkDatabase* p)
	{
		NativeObject.Delete(p);
	}

	/// <summary>Asks for the bookmark settings record: OnReplyGetBookmarkSettings with the settings XML.</summary>
	internal static e_CQ_RESULT GetBookmarkSettingsRecord(CqxSettings* p, bool bReadOnly)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null || !state.Active)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		QsSystem.Post(() =>
		{
			s_QS_MoreInfoGetBookmarkSettings* pInfo = (s_QS_MoreInfoGetBookmarkSettings*)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetBookmarkSettings));
			pInfo->pszXml = NativeArena.NewString(QsSystem.BookmarkSettingsXml ?? "");
			state.Listener.OnReplyGetBookmarkSettings(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
		});
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	/// <summary>Writes the bookmark settings record (it must be well-formed XML, else eCQ_PARAMERROR): OnReplySetBookmarkSettings.</summary>
	internal static e_CQ_RESULT SetBookmarkSettingsRecord(CqxSettings* p, sbyte* pXml, e_QS_SetRequest eSetRequest)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null || !state.Active)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		string sXml = new string(pXml);
		QsSystem.Post(() =>
		{
			e_CQ_RESULT eResult = e_CQ_RESULT.eCQ_SUCCEED;
			try { new System.Xml.XmlDocument().LoadXml(sXml); QsSystem.BookmarkSettingsXml = sXml; }
			catch (System.Xml.XmlException) { eResult = e_CQ_RESULT.eCQ_PARAMERROR; }
			state.Listener.OnReplySetBookmarkSettings(eResult);
		});
		return e_CQ_RESULT.eCQ_SUCCEED;
	}
}

internal static unsafe partial class Module1
{
	/// <summary>Asks for the alarm distribution settings (the mail server): OnReplyGetAlarmDistribution; the reply is the caller's (released with qna 5910).</summary>
	internal static e_CQ_RESULT nnh(CqxSettings* p, bool bReadOnly)
	{
		SettingsState state = NativeObject.State<SettingsState>(p);
		if (state == null || !state.Active)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		QsSystem.Post(() =>
		{
			s_QS_MoreInfoGetAlarmDistribution* pInfo = (s_QS_MoreInfoGetAlarmDistribution*)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetAlarmDistribution));
			pInfo->pszSmtpServer = NativeArena.NewString(QsAlarmDistribution.SmtpServer);
			pInfo->nSmtpPort = QsAlarmDistribution.SmtpPort;
			pInfo->pszSender = NativeArena.NewString(QsAlarmDistribution.Sender);
			state.Listener.OnReplyGetAlarmDistribution(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
		});
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	/// <summary>Releases a reply that the SDK handed over (5910: alarm distribution; the bookmark replies otherwise).</summary>
	internal static void qna(CqRecorder* pRecorder, uint nMoreInfoType, void* pMoreInfo)
	{
		if (nMoreInfoType == 5910u)
		{
			NativeArena.Free(((s_QS_MoreInfoGetAlarmDistribution*)pMoreInfo)->pszSmtpServer);
			NativeArena.Free(((s_QS_MoreInfoGetAlarmDistribution*)pMoreInfo)->pszSender);
			NativeArena.Free(pMoreInfo);
			return;
		}
		ReleaseBookmarkMoreInfo(nMoreInfoType, pMoreInfo);
	}
}

internal static unsafe partial class Module1
{
	/// <summary>Deletes a settings object that the search control created.</summary>
	internal static void lqk(CqxSettings* p)
	{
		DeleteSettings(p);
	}
}

internal static unsafe partial class Module1
{
	/// <summary>Closes the settings of a dialog; false when they were not open.</summary>
	internal static bool CloseSettings(CqxSettings* p)
	{
		return DeactivateSettings(p);
	}
}

// The bookmark settings record under the names the bookmark settings hub and the database
// configuration dialog call it (they name 001's Module1, the others ManagedUtil's).
internal static unsafe partial class Module1
{
	internal static e_CQ_RESULT nnp(CqxSettings* p, bool bReadOnly)
	{
		return GetBookmarkSettingsRecord(p, bReadOnly);
	}

	internal static e_CQ_RESULT nnq(CqxSettings* p, sbyte* pXml, e_QS_SetRequest eSetRequest)
	{
		return SetBookmarkSettingsRecord(p, pXml, eSetRequest);
	}
}

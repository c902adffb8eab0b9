using System;

/// <summary>
/// Stand-in for 001's Module1 glue to the native bookmark database object (CqxBookmarkDatabase):
/// it opens the bookmark database of a site (QsBookmarkDatabase in the SDK stand-in) and answers
/// each request through the IBookmarkDatabase listener on the SDK's thread. A session without a
/// logged-in user is refused with eCQ_NOTAUTHORIZED, an unknown site with eCQ_NOT_FOUND, and a
/// request on a database that is not open with eCQ_NOT_VALID.
/// </summary>
internal static unsafe partial class Module1
{
	private sealed class BookmarkDbState
	{
		public CqxBookmarkDatabase.IBookmarkDatabase Listener;
		public QsApi.RecorderCheck Recorder;
		public QsBookmarkDatabase Db;
	}

	internal static CqxBookmarkDatabase* CqxBookmarkDatabase_Create(CqRecorder* pRecorder, CqxBookmarkDatabase.IBookmarkDatabase listener)
	{
		return (CqxBookmarkDatabase*)NativeObject.New(sizeof(CqxBookmarkDatabase), new BookmarkDbState { Listener = listener, Recorder = new QsApi.RecorderCheck(pRecorder) });
	}

	internal static e_CQ_RESULT CqxBookmarkDatabase_Activate(CqxBookmarkDatabase* p, e_QS_SiteType eSiteType, int nPart1, int nPart2)
	{
		BookmarkDbState state = NativeObject.State<BookmarkDbState>(p);
		if (state == null)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		QsSystem.Post(() =>
		{
			QsSystem.QsSite site = QsSystem.FindSite((int)eSiteType, nPart1, nPart2);
			e_CQ_RESULT eResult = !state.Recorder.LoggedIn ? e_CQ_RESULT.eCQ_NOTAUTHORIZED : site == null ? e_CQ_RESULT.eCQ_NOT_FOUND : e_CQ_RESULT.eCQ_SUCCEED;
			state.Db = eResult == e_CQ_RESULT.eCQ_SUCCEED ? QsBookmarkDatabase.Of(site) : null;
			state.Listener.OnReplyActivateBookmarkDatabase(eResult);
		});
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	/// <summary>Runs a request on the open database on the SDK's thread; eCQ_NOT_VALID when it is not open.</summary>
	private static e_CQ_RESULT OnOpenDb(CqxBookmarkDatabase* p, Action<BookmarkDbState> work)
	{
		BookmarkDbState state = NativeObject.State<BookmarkDbState>(p);
		if (state == null || state.Db == null)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		QsSystem.Post(() => work(state));
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	/// <summary>Closes the database: 0 when the close has started (OnReplyDeactivateBookmarkDatabase follows).</summary>
	internal static int nug(CqxBookmarkDatabase* p)
	{
		return (int)OnOpenDb(p, s => { s.Db = null; s.Listener.OnReplyDeactivateBookmarkDatabase(e_CQ_RESULT.eCQ_SUCCEED); });
	}

	internal static int CqxBookmarkDatabase_Deactivate(CqxBookmarkDatabase* p)
	{
		return nug(p);
	}

	internal static void lrl(CqxBookmarkDatabase* p)
	{
		CqxBookmarkDatabase_Delete(p);
	}

	/// <summary>Asks whether the database is accessible: OnReplyIsBookmarkDbAccessible with 1 or 0 in its first int.</summary>
	internal static e_CQ_RESULT nut(CqxBookmarkDatabase* p)
	{
		return OnOpenDb(p, s =>
		{
			int* pInfo = (int*)NativeArena.Alloc(sizeof(s_QS_MoreInfoIsBookmarkDBAccessible));
			*pInfo = s.Db.Accessible ? 1 : 0;
			s.Listener.OnReplyIsBookmarkDbAccessible(e_CQ_RESULT.eCQ_SUCCEED, (s_QS_MoreInfoIsBookmarkDBAccessible*)pInfo);
			NativeArena.Free(pInfo);
		});
	}

	/// <summary>The database configuration: OnReplyGetBookmarkDatabaseConfiguration; the reply buffer is the caller's (released with qna 8060).</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_GetConfiguration(CqxBookmarkDatabase* p)
	{
		return OnOpenDb(p, s =>
		{
			s_QS_MoreInfoGetBookmarkDatabaseConfiguration* pInfo = (s_QS_MoreInfoGetBookmarkDatabaseConfiguration*)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetBookmarkDatabaseConfiguration));
			pInfo->m_sDbConfig = NativeArena.NewString(s.Db.ConfigurationXml);
			s.Listener.OnReplyGetBookmarkDatabaseConfiguration(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
		});
	}

	/// <summary>Writes the configuration when its searchable fields changed (the records are indexed again): answered at once.</summary>
	internal static e_CQ_RESULT num(CqxBookmarkDatabase* p, e_QS_SetRequest eSetRequest, sbyte* pConfigXml)
	{
		BookmarkDbState state = NativeObject.State<BookmarkDbState>(p);
		if (state == null || state.Db == null)
			return e_CQ_RESULT.eCQ_NOT_VALID;
		return SetConfiguration(state, new string(pConfigXml));
	}

	/// <summary>Writes the configuration: OnReplySetBookmarkDatabaseConfiguration.</summary>
	internal static e_CQ_RESULT nul(CqxBookmarkDatabase* p, e_QS_SetRequest eSetRequest, sbyte* pConfigXml)
	{
		string sXml = new string(pConfigXml);
		return OnOpenDb(p, s => s.Listener.OnReplySetBookmarkDatabaseConfiguration(SetConfiguration(s, sXml)));
	}

	private static e_CQ_RESULT SetConfiguration(BookmarkDbState s, string sXml)
	{
		try
		{
			System.Xml.XmlDocument x = new System.Xml.XmlDocument();
			x.LoadXml(sXml);
			foreach (System.Xml.XmlNode f in x.DocumentElement.SelectNodes("BookmarksDatabaseField"))
				if (string.IsNullOrEmpty(BookmarkDbField.Text(f, "FieldName", "")))
					return e_CQ_RESULT.eCQ_PARAMERROR;
		}
		catch (System.Xml.XmlException)
		{
			return e_CQ_RESULT.eCQ_PARAMERROR;
		}
		s.Db.ConfigurationXml = sXml;
		return e_CQ_RESULT.eCQ_SUCCEED;
	}

	/// <summary>The bookmarks that the XPath query selects: OnReplyGetBookmarkList (eCQ_PARAMERROR for a query that is not XPath).</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_GetBookmarks(CqxBookmarkDatabase* p, string sXPathQuery)
	{
		return OnOpenDb(p, s =>
		{
			int nCount;
			string sXml = s.Db.Query(sXPathQuery, out nCount);
			if (sXml == null)
			{
				s.Listener.OnReplyGetBookmarkList(e_CQ_RESULT.eCQ_PARAMERROR, null);
				return;
			}
			s_QS_MoreInfoGetListOfBookmarks info;
			info.numBookmarks = (uint)nCount;
			info.isEof = 1;
			info.pszXml = NativeArena.NewString(sXml);
			s.Listener.OnReplyGetBookmarkList(e_CQ_RESULT.eCQ_SUCCEED, &info);
			NativeArena.Free(info.pszXml);
		});
	}

	/// <summary>Deletes every bookmark: OnReplyDeleteBookmarks.</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_Clear(CqxBookmarkDatabase* p)
	{
		return OnOpenDb(p, s => { s.Db.Clear(); s.Listener.OnReplyDeleteBookmarks(e_CQ_RESULT.eCQ_SUCCEED); });
	}

	/// <summary>Backs the bookmarks up into a folder: OnReplyBackupBookmarksDB (eCQ_NOT_FOUND for a folder that does not exist).</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_Backup(CqxBookmarkDatabase* p, string sFolder)
	{
		return OnOpenDb(p, s => s.Listener.OnReplyBackupBookmarksDB(s.Db.Backup(sFolder) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_FOUND));
	}

	/// <summary>Restores the bookmarks from a folder's backup: OnReplyRestoreBookmarksDB (eCQ_NOT_FOUND when it holds none).</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_Restore(CqxBookmarkDatabase* p, string sFolder)
	{
		return OnOpenDb(p, s => s.Listener.OnReplyRestoreBookmarksDB(s.Db.Restore(sFolder) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_FOUND));
	}
}

/// <summary>The native bookmark database object's own members that the dialogs call on it.</summary>
internal static unsafe class CqxBookmarkDatabaseMembers
{
	/// <summary>Asks whether the database is accessible; 0 when the request has started.</summary>
	internal static int isDbAccessible(this ref CqxBookmarkDatabase db)
	{
		fixed (CqxBookmarkDatabase* p = &db)
			return (int)Module1.nut(p);
	}
}

internal static unsafe partial class Module1
{
	/// <summary>The names of the fields that the database's bookmarks carry: OnReplyGetBookmarkCurrentFields with a BookmarkCurrentFields document (its text pointer first).</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_GetCurrentFields(CqxBookmarkDatabase* p)
	{
		return OnOpenDb(p, s =>
		{
			System.Collections.Generic.SortedSet<string> names = new System.Collections.Generic.SortedSet<string>();
			foreach (System.Xml.XmlNode b in s.Db.Records.DocumentElement.ChildNodes)
				foreach (System.Xml.XmlNode f in b.ChildNodes)
					if (f.Name != "id") // the stand-in's own record key, no bookmark field
						names.Add(f.Name);
			System.Xml.XmlDocument x = new System.Xml.XmlDocument();
			x.LoadXml("<BookmarkCurrentFields/>");
			foreach (string n in names)
			{
				System.Xml.XmlElement e = x.CreateElement("Field");
				e.InnerText = n;
				x.DocumentElement.AppendChild(e);
			}
			sbyte** pInfo = (sbyte**)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetBookmarkCurrentFields) < 8 ? 8 : sizeof(s_QS_MoreInfoGetBookmarkCurrentFields));
			*pInfo = NativeArena.NewString(x.OuterXml);
			s.Listener.OnReplyGetBookmarkCurrentFields(e_CQ_RESULT.eCQ_SUCCEED, (s_QS_MoreInfoGetBookmarkCurrentFields*)pInfo);
			NativeArena.Free(*pInfo);
			NativeArena.Free(pInfo);
		});
	}
}

internal static unsafe partial class Module1
{
	/// <summary>Replaces the fields of the bookmark with the id by those of the bookmark XML: OnReplyModifyBookmarks (eCQ_NOT_FOUND for an unknown id).</summary>
	internal static e_CQ_RESULT CqxBookmarkDatabase_ModifyBookmark(CqxBookmarkDatabase* p, string sId, string sBookmarkXml)
	{
		return OnOpenDb(p, s => s.Listener.OnReplyModifyBookmarks(s.Db.Modify(sId, sBookmarkXml) ? e_CQ_RESULT.eCQ_SUCCEED : e_CQ_RESULT.eCQ_NOT_FOUND));
	}
}

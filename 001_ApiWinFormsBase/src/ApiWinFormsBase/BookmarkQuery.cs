/*
 * Plain holder of bookmark search settings: time range, free text, string queries, result cap,
 * ordering and name.
 */
using System;

namespace ApiWinFormsBase
{
	public class BookmarkQuery
	{
		public BookmarkQuery()
		{
		}

		public ValueType pStartTime;

		public ValueType pEndTime;

		public string sFreeTextPhrase;

		public string[] aStringQueries;

		public uint nMaxNumberOfBookmarks;

		public string sOrderByField;

		public string sQueryName;
	}
}

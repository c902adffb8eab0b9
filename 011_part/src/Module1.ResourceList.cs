using System;

internal partial class Module1
{
	/// <summary>
	/// CResourceList::SortColumn, which the column click and the two sort commands call: the items of the list
	/// ordered by the text of that column, ascending, or descending when that column was last sorted
	/// ascending. The column last sorted is kept at +360 and its direction at +368 (1 ascending, 2 descending,
	/// 0 before the first sort).
	/// </summary>
	internal static unsafe void fna(CResourceList* b, int column)
	{
		int* sortedColumn = (int*)((byte*)b + 360), order = (int*)((byte*)b + 368);
		*order = column == *sortedColumn && *order == 1 ? 2 : 1;
		*sortedColumn = column;
		bool ascending = *order == 1;
		// A list view's window is its list control.
		CListCtrl* list = (CListCtrl*)b;
		int count = CListCtrl.GetItemCount(list);
		IntPtr texts = (IntPtr)NativeArena.Alloc(Math.Max(count, 1) * sizeof(ATL.fi));
		sbyte* buffer = stackalloc sbyte[1024];
		for (int i = 0; i < count; i++)
		{
			CListCtrl.GetItemText(list, i, column, buffer, 1024);
			gcj((ATL.fi*)texts + i, buffer);
		}
		CListCtrl.SortItemsEx(list, (item1, item2) =>
		{
			ATL.fi* text1 = (ATL.fi*)texts + item1, text2 = (ATL.fi*)texts + item2;
			if (ascending) return String_Less(text1, text2) ? -1 : String_Less(text2, text1) ? 1 : 0;
			return String_Greater(text1, text2) ? -1 : String_Greater(text2, text1) ? 1 : 0;
		});
		for (int i = 0; i < count; i++)
			gck((ATL.fi*)texts + i);
		NativeArena.Free((void*)texts);
	}
}

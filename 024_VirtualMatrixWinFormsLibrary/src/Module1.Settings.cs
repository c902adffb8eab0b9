using System;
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

	/// <summary>The same as DmcgFree, under the name the control settings dialog uses.</summary>
	internal static void gze(CqRecorder* pRecorder, uint nMessage, void* pMoreInfo)
	{
		DmcgFree(pRecorder, nMessage, pMoreInfo);
	}

	/// <summary>The same as DmcgFree, under the name the authorization and cluster dialogs use.</summary>
	internal static void nij(CqRecorder* pRecorder, uint nMessage, void* pMoreInfo)
	{
		DmcgFree(pRecorder, nMessage, pMoreInfo);
	}

	/// <summary>The SDK's debug output (OdsLogger writes through it).</summary>
	internal static void ODS_BASIC(uint nLevel, string sMessage, int nTimeStamp, uint nSequence, int nContext, sbyte* pszComponent)
	{
		QsLog.Write(nLevel, sMessage, nSequence, (uint)nContext, nTimeStamp, pszComponent == null ? null : new string(pszComponent));
	}

	/// <summary>C's strcmp over two zero-ended byte strings.</summary>
	internal static int strcmp(void* pA, void* pB)
	{
		byte* a = (byte*)pA, b = (byte*)pB;
		while (*a != 0 && *a == *b)
		{
			a++;
			b++;
		}
		return *a - *b;
	}

	/// <summary>Non-zero when the two site IDs are the same.</summary>
	internal static int QSR_IsSiteIDEqual(s_QS_SiteID* pA, s_QS_SiteID* pB)
	{
		return pA->part1 == pB->part1 && pA->part2 == pB->part2 ? 1 : 0;
	}

	/// <summary>The SDK's list walk: the first node, the next one, a node's item, and the end (past the last node).</summary>
	internal static s_QS_ListNode* QSR_ListBegin(s_QS_List* pList)
	{
		return QsList.Begin(pList);
	}

	internal static s_QS_ListNode* QSR_ListNext(s_QS_List* pList, s_QS_ListNode* pNode)
	{
		return QsList.Next(pList, pNode);
	}

	internal static void* QSR_ListGetItem(s_QS_ListNode* pNode)
	{
		return QsList.GetItem(pNode);
	}

	internal static s_QS_ListNode* QSR_ListEnd(s_QS_List* pList)
	{
		return QsList.End(pList);
	}

	/// <summary>A zeroed block of the SDK's basic allocator.</summary>
	internal static void* QSSYS_AllocBasic(uint nSize)
	{
		return NativeArena.Alloc((int)nSize);
	}

	/// <summary>Frees a block of the SDK's basic allocator (the layout dialog's last text address).</summary>
	internal static void QSSYS_FreeBasic(void* p)
	{
		NativeArena.Free(p);
	}

	/// <summary>C's memset, memcpy, memcmp and strncpy, for the cluster sets dialog's update block.</summary>
	internal static void memset(void* p, int nValue, uint nCount)
	{
		for (uint i = 0; i < nCount; i++)
			((byte*)p)[i] = (byte)nValue;
	}

	internal static void memcpy(void* pTarget, void* pSource, uint nCount)
	{
		Buffer.MemoryCopy(pSource, pTarget, nCount, nCount);
	}

	internal static int memcmp(void* pA, void* pB, uint nCount)
	{
		for (uint i = 0; i < nCount; i++)
		{
			int nDiff = ((byte*)pA)[i] - ((byte*)pB)[i];
			if (nDiff != 0)
				return nDiff;
		}
		return 0;
	}

	internal static sbyte* strncpy(sbyte* pTarget, sbyte* pSource, uint nCount)
	{
		uint i = 0;
		for (; i < nCount && pSource[i] != 0; i++)
			pTarget[i] = pSource[i];
		for (; i < nCount; i++)
			pTarget[i] = 0;
		return pTarget;
	}
}

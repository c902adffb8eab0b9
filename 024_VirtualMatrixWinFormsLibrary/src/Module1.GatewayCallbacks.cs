/*
 * Routes native gateway, site, nucleus and video-output callbacks to handler routines, and
 * supplies raw-pointer helpers for a site, a recorder, a lock and two growable vectors of
 * fixed-size boxes. Each Cgw On callback reads the 32-bit key at byte offset 20 of its callback
 * object and passes it on with the result and any more-info pointer, so that field is what ties a
 * native object to its handler. The Cgw connect methods pick between two connect paths depending
 * on whether a usable user ID was passed. The Db and Drive vector helpers share one layout, with
 * begin, end and capacity-end pointers at offsets 4, 8 and 12 after a container base. Size,
 * capacity and growth are all computed from byte distances between those pointers, divided by 88
 * for Db boxes and 104 for Drive boxes.
 */
using System.Runtime.InteropServices;


internal partial class Module1
{
	internal static unsafe void CqRecorder_OnAlarm (CqRecorder* recorder, e_QS_RESULT Result, s_QS_MoreInfoAlarm* pMoreInfo)
	{
	}
	internal static unsafe void CqRecorder_OnFirstResult (CqRecorder* recorder, e_QS_RESULT Result)
	{
	}
	internal static unsafe void CqRecorder_OnSecondResult (CqRecorder* recorder, e_QS_RESULT Result)
	{
	}
	/// <summary>
	/// Returns the address 51604 bytes into the recorder when the byte at offset 51274 is nonzero,
	/// and null when it is zero, so callers must test for null before using the entity.
	/// </summary>
	internal static unsafe s_DebugEntity* CqRecorder_GetDebugEntity (CqRecorder* recorder)
	{
		byte* entityAddress;
		if (*((byte*)recorder + 51274) != 0)
		{
			entityAddress = (byte*)recorder + 51604;
		}
		else
		{
			entityAddress = null;
		}
		s_DebugEntity* debugEntity;
		debugEntity = (s_DebugEntity*)entityAddress;
		return debugEntity;
	}
	/// <summary>
	/// Returns 0 on a match and 1 otherwise. The first 32-bit value of the item is widened to a
	/// pointer and compared with the key address itself, not with anything stored at that address.
	/// </summary>
	internal static unsafe int CompareItemKey (void* pItem, void* pKey)
	{
		int result;
		if ((void*)(uint)(*((int*)pItem)) != pKey)
		{
			result = 1;
		}
		else
		{
			result = 0;
		}
		return result;
	}
	/// <summary>
	/// Treats each entry as an unordered pair of 32-bit values at offsets 0 and 4. It returns 0
	/// when the pairs match in either order and 1 otherwise. For example, an item (5, 9) matches a
	/// key of (5, 9) or (9, 5), but not (5, 5).
	/// </summary>
	internal static unsafe int CompareLockThisDependant (void* pItem, void* pKey)
	{
		s_LockThisDependant* item;
		s_LockThisDependant* key;
		item = (s_LockThisDependant*)pItem;
		key = (s_LockThisDependant*)pKey;
		int result;
		if ((*(int*)((byte*)item + 4) == *(int*)((byte*)key + 4) && *(int*)item == *(int*)key)
			|| (*(int*)((byte*)item + 4) == *(int*)key && *(int*)item == *(int*)((byte*)key + 4)))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result;
	}
	/// <summary>
	/// Reports set when the 32-bit value at offset 4 is nonzero. The U1 marshaling returns the bool
	/// to native callers as one byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CqLockThis_IsSet (CqLockThis* lockThis)
	{
		bool isSet;
		if (*(int*)((byte*)lockThis + 4) != 0)
		{
			isSet = true;
		}
		else
		{
			isSet = false;
		}
		return isSet;
	}
	internal static unsafe void CqLockThis_OnInformation (CqLockThis* lockThis, s_LockThisInformation* pInformation, uint ThreadId)
	{
	}
	internal static unsafe void CqVideoOutput_OnResultA (CqVideoOutput* videoOutput, e_CQ_RESULT result)
	{
	}
	internal static unsafe void CqVideoOutput_OnResultB (CqVideoOutput* videoOutput, e_CQ_RESULT result)
	{
	}
	internal static unsafe void CqVideoOutput_OnResultC (CqVideoOutput* videoOutput, e_CQ_RESULT result)
	{
	}
	internal static unsafe void CqVideoOutput_OnResultD (CqVideoOutput* videoOutput, e_CQ_RESULT result)
	{
	}
	/// <summary>
	/// Reinterprets the video output as a CqGateway and passes the window handle and target
	/// rectangle to pbw, returning its result unchanged.
	/// </summary>
	internal static unsafe s_QS_VideoOutput* CgwVideoOutput_CreateVideoOutput (CgwVideoOutput* videoOutput, void* hWnd, s_QS_WinRect* pTargetRect)
	{
		s_QS_VideoOutput* output;
		output = pbw ((CqGateway*)videoOutput, hWnd, pTargetRect);
		return output;
	}
	/// <summary>
	/// Each lettered OnResult forwards the key at offset 20 and the result to its own routine. A
	/// goes to nnf, B through G go to nng through nnl, and H goes to nnp, so the mapping follows
	/// the letter, not the order of the target names.
	/// </summary>
	internal static unsafe void CgwVideoOutput_OnResultA (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nnf (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultB (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nng (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultC (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nnh (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultD (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nni (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultE (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nnj (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultF (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nnk (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultG (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nnl (*(int*)((byte*)videoOutput + 20), result);
	}
	internal static unsafe void CgwVideoOutput_OnResultH (CgwVideoOutput* videoOutput, e_QS_RESULT result)
	{
		nnp (*(int*)((byte*)videoOutput + 20), result);
	}
	/// <summary>
	/// Each nucleus callback passes the key at offset 20, the result and the more-info pointer,
	/// unchanged, to its own routine, oak through oas in the order below.
	/// </summary>
	internal static unsafe void CgwNucleus_OnGetListOfSites (CgwNucleus* nucleus, e_QS_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo)
	{
		oak (*(int*)((byte*)nucleus + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwNucleus_OnGetListOfConductors (CgwNucleus* nucleus, e_QS_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo)
	{
		oal (*(int*)((byte*)nucleus + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwNucleus_OnGetListOfAssistants (CgwNucleus* nucleus, e_QS_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo)
	{
		oam (*(int*)((byte*)nucleus + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwNucleus_OnGetListOfWorkstations (CgwNucleus* nucleus, e_QS_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo)
	{
		oan (*(int*)((byte*)nucleus + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwNucleus_OnGetListOfTxs (CgwNucleus* nucleus, e_QS_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo)
	{
		oao (*(int*)((byte*)nucleus + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwNucleus_OnGetConductorPortsForTx (CgwNucleus* nucleus, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
	{
		oap (*(int*)((byte*)nucleus + 20), result, pMoreInfo);
	}
	/// <summary>
	/// Builds the result from the 32-bit field at offset 4 of the message and passes the field at
	/// offset 60 as the third argument, so the message layout must keep both fields at those
	/// offsets.
	/// </summary>
	internal static unsafe void CgwNucleus_OnMessage (CgwNucleus* nucleus, s_QS_MSG* pMsg)
	{
		oaq (*(int*)((byte*)nucleus + 20), (e_QS_RESULT)(*(int*)((byte*)pMsg + 4)), *(int*)((byte*)pMsg + 60));
	}
	internal static unsafe void CgwNucleus_OnGetRecordingSite (CgwNucleus* nucleus, e_QS_RESULT eResult, s_QS_MoreInfoGetRecordingSite* pMoreInfo)
	{
		oar (*(int*)((byte*)nucleus + 20), eResult, pMoreInfo);
	}
	internal static unsafe void CgwNucleus_OnGetDeviceAdditionalData (CgwNucleus* nucleus, e_QS_RESULT eResult, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo)
	{
		oas (*(int*)((byte*)nucleus + 20), eResult, pMoreInfo);
	}
	/// <summary>
	/// Has no flag test, unlike the recorder version. It returns the 32-bit address stored at
	/// offset 20, so the result is null only when that stored value is zero.
	/// </summary>
	internal static unsafe s_DebugEntity* CqSite_GetDebugEntity (CqSite* site)
	{
		s_DebugEntity* debugEntity;
		debugEntity = (s_DebugEntity*)(*(int*)((byte*)site + 20));
		return debugEntity;
	}
	internal static unsafe void CqSite_OnGetTxDeviceMap (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfoDeviceMap)
	{
	}
	internal static unsafe void CqSite_OnGetSiteDeviceMap (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfoDeviceMap)
	{
	}
	internal static unsafe void CqSite_OnGetListOfControls (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnGetListOfDBs (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnGetDriveInformation (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId)
	{
	}
	internal static unsafe void CqSite_OnGetListOfMacros (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnGetTxInputSettings (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGetTxInputSettings* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnUserChanged (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnGroupChanged (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnActionListChanged (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnGroupActionsChanged (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnTxDeviceMapChanged (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress)
	{
	}
	internal static unsafe void CqSite_OnNotify (CqSite* site)
	{
	}
	internal static unsafe void CqSite_OnMonitorStopped (CqSite* site, s_QS_MoreInfoMonitorStopped* pMoreInfo)
	{
	}
	internal static unsafe void CqSite_OnDBStatusChanged (CqSite* site, e_CQ_RESULT result, s_QS_MoreInfoDBStatusChanged* pMoreInfo)
	{
	}
	/// <summary>
	/// Uses the user-aware path pfd only when pUserID is non-null and its 32-bit field at offset 8
	/// is nonzero. A null pointer or a zero field falls back to ous, which takes szCaller instead
	/// of the user; for example, a user ID whose offset-8 field is 0 goes to ous.
	/// </summary>
	internal static unsafe s_QS_LinkToTx* CgwSite_ConnectToTx (CgwSite* site, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteID, s_QS_ConductorPort* pConductorPort, s_QS_UserID* pUserID, uint nMacroContextID, sbyte* szCaller)
	{
		s_QS_LinkToTx* link;
		if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0 && *(int*)((byte*)pUserID + 8) != 0)
		{
			link = pfd ((CqGateway*)site, eSiteType, pSiteID, pConductorPort, pUserID, nMacroContextID);
		}
		else
		{
			link = ous ((CqGateway*)site, eSiteType, pSiteID, pConductorPort, nMacroContextID, szCaller);
		}
		return link;
	}
	/// <summary>
	/// Applies the same user test as the Tx connect: pff receives the user when the field at offset
	/// 8 is set, and otherwise owb is called without it.
	/// </summary>
	internal static unsafe s_QS_LinkToAssistant* CgwSite_ConnectToAssistant (CgwSite* site, byte* ipSite, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteId, s_QS_UserID* pUserID, uint nMacroContextID)
	{
		s_QS_LinkToAssistant* link;
		if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0 && *(int*)((byte*)pUserID + 8) != 0)
		{
			link = pff ((CqGateway*)site, ipSite, eSiteType, pSiteId, pUserID, nMacroContextID);
		}
		else
		{
			link = owb ((CqGateway*)site, ipSite, eSiteType, pSiteId, nMacroContextID);
		}
		return link;
	}
	/// <summary>
	/// Applies the same user test: pfe when the user field is set, otherwise oyj without the user.
	/// </summary>
	internal static unsafe s_QS_LinkToConductor* CgwSite_ConnectToConductor (CgwSite* site, byte* ipSite, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteId, s_QS_UserID* pUserID, uint nMacroContextID)
	{
		s_QS_LinkToConductor* link;
		if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0 && *(int*)((byte*)pUserID + 8) != 0)
		{
			link = pfe ((CqGateway*)site, ipSite, eSiteType, pSiteId, pUserID, nMacroContextID);
		}
		else
		{
			link = oyj ((CqGateway*)site, ipSite, eSiteType, pSiteId, nMacroContextID);
		}
		return link;
	}
	/// <summary>
	/// Applies the same user test: pfg with the user, otherwise ouv without it.
	/// </summary>
	internal static unsafe s_QS_LinkToSite* CgwSite_ConnectToSite (CgwSite* site, e_QS_SiteType eSiteType, s_QS_SiteID* pSiteID, s_QS_UserID* pUserID, uint nMacroContextID)
	{
		s_QS_LinkToSite* link;
		if (pUserID != null && *(int*)((byte*)pUserID + 8) != 0 && *(int*)((byte*)pUserID + 8) != 0)
		{
			link = pfg ((CqGateway*)site, eSiteType, pSiteID, pUserID, nMacroContextID);
		}
		else
		{
			link = ouv ((CqGateway*)site, eSiteType, pSiteID, nMacroContextID);
		}
		return link;
	}
	/// <summary>
	/// Site callbacks follow the nucleus pattern, forwarding the key at offset 20 with the result
	/// and any extra pointers. B, C and D go to oep, oeo and oen in that order, so the targets do
	/// not run alphabetically with the letters.
	/// </summary>
	internal static unsafe void CgwSite_OnResultA (CgwSite* site, e_QS_RESULT result)
	{
		oei (*(int*)((byte*)site + 20), result);
	}
	internal static unsafe void CgwSite_OnConnectToTx (CgwSite* site, e_QS_RESULT result, s_QS_LinkToTx* hTxConnection)
	{
		oel (*(int*)((byte*)site + 20), result, hTxConnection);
	}
	/// <summary>
	/// Reads the result from offset 4 and the extra value from offset 60 of the message, just as
	/// the nucleus message callback does.
	/// </summary>
	internal static unsafe void CgwSite_OnMessage (CgwSite* site, s_QS_MSG* pMsg)
	{
		oem (*(int*)((byte*)site + 20), (e_QS_RESULT)(*(int*)((byte*)pMsg + 4)), *(int*)((byte*)pMsg + 60));
	}
	internal static unsafe void CgwSite_OnResultB (CgwSite* site, e_QS_RESULT result)
	{
		oep (*(int*)((byte*)site + 20), result);
	}
	internal static unsafe void CgwSite_OnResultC (CgwSite* site, e_QS_RESULT result)
	{
		oeo (*(int*)((byte*)site + 20), result);
	}
	internal static unsafe void CgwSite_OnResultD (CgwSite* site, e_QS_RESULT result)
	{
		oen (*(int*)((byte*)site + 20), result);
	}
	internal static unsafe void CgwSite_OnResultE (CgwSite* site, e_QS_RESULT result)
	{
		oeq (*(int*)((byte*)site + 20), result);
	}
	internal static unsafe void CgwSite_OnGetTxDeviceMap (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo)
	{
		oew (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGetSiteDeviceMap (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfo)
	{
		oex (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGetListOfControls (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo)
	{
		oey (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGetListOfDBs (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo)
	{
		oez (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	/// <summary>
	/// Passes requestContextId through after the more-info pointer, so the handler receives the
	/// context of the request that produced this answer.
	/// </summary>
	internal static unsafe void CgwSite_OnGetDriveInformation (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId)
	{
		ofa (*(int*)((byte*)site + 20), result, pMoreInfo, requestContextId);
	}
	internal static unsafe void CgwSite_OnGetListOfMacros (CgwSite* site, e_QS_RESULT Result, s_QS_MoreInfoGetListOfMacros* pMoreInfo)
	{
		ofb (*(int*)((byte*)site + 20), Result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnUserChanged (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoUserChanged* pMoreInfo)
	{
		ofc (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGroupChanged (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGroupChanged* pMoreInfo)
	{
		ofd (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnActionListChanged (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoActionListChanged* pMoreInfo)
	{
		ofe (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGroupActionsChanged (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGroupActionsChanged* pMoreInfo)
	{
		ofg (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	/// <summary>
	/// Forwards both the change details and the device address, in that order, after the key and
	/// result.
	/// </summary>
	internal static unsafe void CgwSite_OnTxDeviceMapChanged (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoTxDeviceMapChanged* pMoreInfo, s_QS_DeviceAddress* pDeviceAddress)
	{
		off (*(int*)((byte*)site + 20), result, pMoreInfo, pDeviceAddress);
	}
	/// <summary>
	/// The three notify callbacks take a result but pass only the key at offset 20; the Result
	/// argument is not handed on.
	/// </summary>
	internal static unsafe void CgwSite_OnNotifyA (CgwSite* site, e_QS_RESULT Result)
	{
		oer (*(int*)((byte*)site + 20));
	}
	internal static unsafe void CgwSite_OnNotifyB (CgwSite* site, e_QS_RESULT Result)
	{
		oes (*(int*)((byte*)site + 20));
	}
	internal static unsafe void CgwSite_OnNotifyC (CgwSite* site, e_QS_RESULT Result)
	{
		oet (*(int*)((byte*)site + 20));
	}
	internal static unsafe void CgwSite_OnDBStatusChanged (CgwSite* site, e_QS_RESULT eResult, s_QS_MoreInfoDBStatusChanged* pMoreInfo)
	{
		ofo (*(int*)((byte*)site + 20), eResult, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGetTxInputSettings (CgwSite* site, e_QS_RESULT eResult, s_QS_MoreInfoGetTxInputSettings* pMoreInfoGetTxInputSettings)
	{
		oeu (*(int*)((byte*)site + 20), eResult, pMoreInfoGetTxInputSettings);
	}
	/// <summary>
	/// Unlike OnMessage, passes only the field at offset 60 of the message, without the result from
	/// offset 4.
	/// </summary>
	internal static unsafe void CgwSite_OnContextMessage (CgwSite* site, s_QS_MSG* pMsg)
	{
		ofp (*(int*)((byte*)site + 20), *(int*)((byte*)pMsg + 60));
	}
	internal static unsafe void CgwSite_OnConnectToConductor (CgwSite* site, e_QS_RESULT result, s_QS_LinkToConductor* hConductorConnection, s_QS_MoreInfoConnectToConductor* pMoreInfo)
	{
		oej (*(int*)((byte*)site + 20), result, hConductorConnection, pMoreInfo);
	}
	internal static unsafe void CgwSite_OnGetConductorPortsForTx (CgwSite* site, e_QS_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo)
	{
		oek (*(int*)((byte*)site + 20), result, pMoreInfo);
	}
	/// <summary>
	/// Checks the index against the count at offset 32, then adds 28 bytes per action to the base
	/// address read from offset 28. For example, index 2 with base 0x1000 yields 0x1038. A negative
	/// index, or one equal to or past the count, returns null.
	/// </summary>
	internal static unsafe s_QS_Action* CqSite_GetAction (CqSite* site, int nIndex)
	{
		s_QS_Action* action;
		if ((0 <= nIndex) && (nIndex < *(int*)((byte*)site + 32)))
		{
			action = (s_QS_Action*)(*(int*)((byte*)site + 28) + nIndex * 28);
		}
		else
		{
			action = null;
		}
		return action;
	}
	/// <summary>
	/// Does nothing when pSiteInfo is null; otherwise it fills the caller's block from fields of
	/// the site.
	/// </summary>
	internal static unsafe void CqSite_GetSiteInfo (CqSite* site, s_QS_SiteInfo* pSiteInfo)
	{
		if (pSiteInfo != null)
		{
			// Zeroing all 292 bytes first means any part of the block not copied below reads as
			// zero, including the bytes after the string terminator.
			memset ((void*)pSiteInfo, 0, 292u);
			*((int*)pSiteInfo) = *(int*)((byte*)site + 456);
			// The site ID goes through QSR_CopySiteID rather than a raw copy, into the 8 bytes
			// between offset 4 and the 16-byte raw copy at offset 12.
			QSR_CopySiteID ((s_QS_SiteID*)((byte*)pSiteInfo + 4), (s_QS_SiteID*)((byte*)site + 460));
			memcpy ((void*)((byte*)pSiteInfo + 12), (void*)((byte*)site + 468), 16u);
			// strcpy copies up to and including the terminator, so the string at offset 484 of the
			// site must fit in the 264 bytes from offset 28 to the end of the block.
			strcpy ((sbyte*)((byte*)pSiteInfo + 28), (sbyte*)((byte*)site + 484));
		}
	}
	/// <summary>
	/// The result is stored at offset 16 before pfw is called on the syncer embedded at offset 8,
	/// so it is already in place when pfw runs. The first callback passes 1 and the second passes
	/// 2.
	/// </summary>
	internal static unsafe void CqSyncSite_OnFirstResult (CqSyncSite* syncSite, CqaSite* sender, e_CQ_RESULT result)
	{
		*(int*)((byte*)syncSite + 16) = (int)result;
		pfw ((RequestSyncer*)((byte*)syncSite + 8), 1u);
	}
	internal static unsafe void CqSyncSite_OnSecondResult (CqSyncSite* syncSite, CqaSite* sender, e_CQ_RESULT result)
	{
		*(int*)((byte*)syncSite + 16) = (int)result;
		pfw ((RequestSyncer*)((byte*)syncSite + 8), 2u);
	}
	/// <summary>
	/// The Db iterator destructors form a chain: iterator, then const iterator, then base, then
	/// state, ending in lxd. Each step only casts the pointer, so every level works on one address.
	/// </summary>
	internal static unsafe void DbInfoBoxIteratorBase_Destroy (std.ru* iterator)
	{
		DbInfoBoxIteratorState_Destroy ((std.sa*)iterator);
	}
	internal static unsafe void DbInfoBoxConstIterator_Destroy (std.rv* iterator)
	{
		DbInfoBoxIteratorBase_Destroy ((std.ru*)iterator);
	}
	internal static unsafe void DbInfoBoxIterator_Destroy (std.rw* iterator)
	{
		DbInfoBoxConstIterator_Destroy ((std.rv*)iterator);
	}
	/// <summary>
	/// Drive iterators use the same destructor chain and also end in lxd.
	/// </summary>
	internal static unsafe void DriveInfoBoxIteratorBase_Destroy (std.rx* iterator)
	{
		DriveInfoBoxIteratorState_Destroy ((std.sb*)iterator);
	}
	internal static unsafe void DriveInfoBoxConstIterator_Destroy (std.ry* iterator)
	{
		DriveInfoBoxIteratorBase_Destroy ((std.rx*)iterator);
	}
	internal static unsafe void DriveInfoBoxIterator_Destroy (std.rz* iterator)
	{
		DriveInfoBoxConstIterator_Destroy ((std.ry*)iterator);
	}
	internal static unsafe void DbInfoBoxIteratorState_Destroy (std.sa* iterator)
	{
		lxd ((std._Iterator_base12*)iterator);
	}
	/// <summary>
	/// Copies through ogw and returns the target so calls can be chained. The non-const copy below
	/// only casts and delegates here.
	/// </summary>
	internal static unsafe std.rv* DbInfoBoxConstIterator_Copy (std.rv* iterator, std.rv* source)
	{
		ogw ((std.ru*)iterator, (std.ru*)source);
		return iterator;
	}
	internal static unsafe std.rw* DbInfoBoxIterator_Copy (std.rw* iterator, std.rw* source)
	{
		DbInfoBoxConstIterator_Copy ((std.rv*)iterator, (std.rv*)source);
		return iterator;
	}
	internal static unsafe void DriveInfoBoxIteratorState_Destroy (std.sb* iterator)
	{
		lxd ((std._Iterator_base12*)iterator);
	}
	internal static unsafe std.ry* DriveInfoBoxConstIterator_Copy (std.ry* iterator, std.ry* source)
	{
		oha ((std.rx*)iterator, (std.rx*)source);
		return iterator;
	}
	internal static unsafe std.rz* DriveInfoBoxIterator_Copy (std.rz* iterator, std.rz* source)
	{
		DriveInfoBoxConstIterator_Copy ((std.ry*)iterator, (std.ry*)source);
		return iterator;
	}
	/// <summary>
	/// Both state copies pass target and source to lxb. The one-argument lxb call in the state init
	/// methods further down is a different entry point.
	/// </summary>
	internal static unsafe std.sa* DbInfoBoxIteratorState_Copy (std.sa* iterator, std.sa* source)
	{
		lxb ((std._Iterator_base12*)iterator, (std._Iterator_base12*)source);
		return iterator;
	}
	internal static unsafe std.sb* DriveInfoBoxIteratorState_Copy (std.sb* iterator, std.sb* source)
	{
		lxb ((std._Iterator_base12*)iterator, (std._Iterator_base12*)source);
		return iterator;
	}
	/// <summary>
	/// Lets sjg handle the container base first, then takes the begin, end and capacity-end
	/// pointers from _Right. Zeroing those three in _Right afterwards leaves it reading as empty,
	/// so only the target refers to the storage.
	/// </summary>
	internal static unsafe void DbInfoBoxVector_MoveFrom (std.rs* vector, std.rs* _Right)
	{
		sjg ((std._Container_base12*)vector, (std._Container_base12*)_Right);
		*(int*)((byte*)vector + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)_Right + 8);
		*(int*)((byte*)vector + 12) = *(int*)((byte*)_Right + 12);
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		*(int*)((byte*)_Right + 12) = 0;
	}
	/// <summary>
	/// Each DbInfoBox occupies 88 bytes, so capacity is the span from begin to capacity-end divided
	/// by 88; a span of 880 bytes gives 10.
	/// </summary>
	internal static unsafe uint DbInfoBoxVector_Capacity (std.rs* vector)
	{
		uint capacity;
		capacity = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 4)) / 88);
		return capacity;
	}
	/// <summary>
	/// Size is the span from begin to end divided by 88; for example, 264 bytes gives 3.
	/// </summary>
	internal static unsafe uint DbInfoBoxVector_Size (std.rs* vector)
	{
		uint size;
		size = (uint)((*(int*)((byte*)vector + 8) - *(int*)((byte*)vector + 4)) / 88);
		return size;
	}
	/// <summary>
	/// Compares begin and end directly, so no division is needed and a vector with no storage (both
	/// pointers zero) also counts as empty.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DbInfoBoxVector_IsEmpty (std.rs* vector)
	{
		bool isEmpty;
		if (*(int*)((byte*)vector + 4) == *(int*)((byte*)vector + 8))
		{
			isEmpty = true;
		}
		else
		{
			isEmpty = false;
		}
		return isEmpty;
	}
	/// <summary>
	/// Calls siq on the container base, then passes the old begin and end to ohn before moving end
	/// back to begin. Capacity-end is left unchanged, so the storage stays allocated.
	/// </summary>
	internal static unsafe void DbInfoBoxVector_Clear (std.rs* vector)
	{
		siq ((std._Container_base12*)vector);
		ohn (vector, *(int*)((byte*)vector + 4), *(int*)((byte*)vector + 8));
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 4);
	}
	/// <summary>
	/// Returns true only for pointers in the range from begin up to, but not including, end. The
	/// end address and the unused tail up to capacity-end count as outside. The stored 32-bit
	/// pointers are widened before comparison.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DbInfoBoxVector_Inside (std.rs* vector, DbInfoBox* _Ptr)
	{
		bool isInside;
		if ((ulong)_Ptr < (uint)(*(int*)((byte*)vector + 8)) && (uint)(*(int*)((byte*)vector + 4)) <= (ulong)_Ptr)
		{
			isInside = true;
		}
		else
		{
			isInside = false;
		}
		return isInside;
	}
	/// <summary>
	/// Acts only when the unused capacity is below _Count. If oix minus the size is also below
	/// _Count, oja is called first. Then oiz receives the capacity chosen by GrowTo for size plus
	/// _Count. Example: size 4, capacity 6 and _Count 5 leave 2 unused, so GrowTo(9) is asked and
	/// returns 9.
	/// </summary>
	internal static unsafe void DbInfoBoxVector_Reserve (std.rs* vector, uint _Count)
	{
		if (DbInfoBoxVector_UnusedCapacity (vector) < _Count)
		{
			if ((oix (vector) - DbInfoBoxVector_Size (vector)) < _Count)
			{
				oja (vector);
			}
			oiz (vector, DbInfoBoxVector_GrowTo (vector, DbInfoBoxVector_Size (vector) + _Count));
		}
	}
	internal static unsafe std.sc* DbInfoBoxAllocator_Init (std.sc* allocator)
	{
		return allocator;
	}
	internal static unsafe void DbInfoBoxAllocatorHolder_Init (std.se* holder, std.sf* allocator)
	{
	}
	/// <summary>
	/// Initializes the wrapper in place and returns the same allocator pointer it was given; the
	/// holder argument is not read.
	/// </summary>
	internal static unsafe std.sf* DbInfoBoxAllocator_Select (std.se* holder, std.sf* allocator)
	{
		DbInfoBoxWrapAlloc_Init (allocator);
		std.sf* selected;
		selected = allocator;
		return selected;
	}
	/// <summary>
	/// The count is passed through, but the allocator below frees the pointer with delete without
	/// using the count.
	/// </summary>
	internal static unsafe void DbInfoBoxWrapAlloc_Deallocate (std.sf* allocator, DbInfoBox* _Ptr, uint _Count)
	{
		DbInfoBoxAllocator_Deallocate ((std.sc*)allocator, _Ptr, _Count);
	}
	/// <summary>
	/// Same move as the Db vector: sjg handles the base, then the three pointers are taken over and
	/// cleared in _Right.
	/// </summary>
	internal static unsafe void DriveInfoBoxVector_MoveFrom (std.rt* vector, std.rt* _Right)
	{
		sjg ((std._Container_base12*)vector, (std._Container_base12*)_Right);
		*(int*)((byte*)vector + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)vector + 8) = *(int*)((byte*)_Right + 8);
		*(int*)((byte*)vector + 12) = *(int*)((byte*)_Right + 12);
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
		*(int*)((byte*)_Right + 12) = 0;
	}
	/// <summary>
	/// Each DriveInfoBox occupies 104 bytes, so a span of 1040 bytes from begin to capacity-end
	/// gives a capacity of 10.
	/// </summary>
	internal static unsafe uint DriveInfoBoxVector_Capacity (std.rt* vector)
	{
		uint capacity;
		capacity = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 4)) / 104);
		return capacity;
	}
	/// <summary>
	/// Size is the span from begin to end divided by 104; for example, 312 bytes gives 3.
	/// </summary>
	internal static unsafe uint DriveInfoBoxVector_Size (std.rt* vector)
	{
		uint size;
		size = (uint)((*(int*)((byte*)vector + 8) - *(int*)((byte*)vector + 4)) / 104);
		return size;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DriveInfoBoxVector_IsEmpty (std.rt* vector)
	{
		bool isEmpty;
		if (*(int*)((byte*)vector + 4) == *(int*)((byte*)vector + 8))
		{
			isEmpty = true;
		}
		else
		{
			isEmpty = false;
		}
		return isEmpty;
	}
	/// <summary>
	/// Same clearing order as the Db vector, with oih in place of ohn; capacity is kept.
	/// </summary>
	internal static unsafe void DriveInfoBoxVector_Clear (std.rt* vector)
	{
		siq ((std._Container_base12*)vector);
		oih (vector, *(int*)((byte*)vector + 4), *(int*)((byte*)vector + 8));
		*(int*)((byte*)vector + 8) = *(int*)((byte*)vector + 4);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DriveInfoBoxVector_Inside (std.rt* vector, DriveInfoBox* _Ptr)
	{
		bool isInside;
		if ((ulong)_Ptr < (uint)(*(int*)((byte*)vector + 8)) && (uint)(*(int*)((byte*)vector + 4)) <= (ulong)_Ptr)
		{
			isInside = true;
		}
		else
		{
			isInside = false;
		}
		return isInside;
	}
	/// <summary>
	/// Same reserve logic as the Db vector, with ojj as the limit, ojm called when the limit is too
	/// small, and ojl receiving the new capacity.
	/// </summary>
	internal static unsafe void DriveInfoBoxVector_Reserve (std.rt* vector, uint _Count)
	{
		if (DriveInfoBoxVector_UnusedCapacity (vector) < _Count)
		{
			if ((ojj (vector) - DriveInfoBoxVector_Size (vector)) < _Count)
			{
				ojm (vector);
			}
			ojl (vector, DriveInfoBoxVector_GrowTo (vector, DriveInfoBoxVector_Size (vector) + _Count));
		}
	}
	internal static unsafe std.si* DriveInfoBoxAllocator_Init (std.si* allocator)
	{
		return allocator;
	}
	internal static unsafe void DriveInfoBoxAllocatorHolder_Init (std.sk* holder, std.sl* allocator)
	{
	}
	internal static unsafe std.sl* DriveInfoBoxAllocator_Select (std.sk* holder, std.sl* allocator)
	{
		DriveInfoBoxWrapAlloc_Init (allocator);
		std.sl* selected;
		selected = allocator;
		return selected;
	}
	internal static unsafe void DriveInfoBoxWrapAlloc_Deallocate (std.sl* allocator, DriveInfoBox* _Ptr, uint _Count)
	{
		DriveInfoBoxAllocator_Deallocate ((std.si*)allocator, _Ptr, _Count);
	}
	/// <summary>
	/// Both vector-base destructors pass only the container base to sip.
	/// </summary>
	internal static unsafe void DbInfoBoxVectorBase_Destroy (std.so* container)
	{
		sip ((std._Container_base12*)container);
	}
	internal static unsafe void DriveInfoBoxVectorBase_Destroy (std.sp* container)
	{
		sip ((std._Container_base12*)container);
	}
	/// <summary>
	/// Unused capacity is the span from end to capacity-end divided by 88; 176 spare bytes give 2.
	/// </summary>
	internal static unsafe uint DbInfoBoxVector_UnusedCapacity (std.rs* vector)
	{
		uint unused;
		unused = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 8)) / 88);
		return unused;
	}
	/// <summary>
	/// Proposes capacity plus half of it, using integer halving: 6 becomes 9 and 7 becomes 10. If
	/// oix minus half the capacity is below the capacity, adding that half would pass oix, so the
	/// proposal drops to 0. Either way, a proposal below _Count is raised to _Count, so the result
	/// is never below the requested count.
	/// </summary>
	internal static unsafe uint DbInfoBoxVector_GrowTo (std.rs* vector, uint _Count)
	{
		uint capacity;
		capacity = DbInfoBoxVector_Capacity (vector);
		int grownCapacity;
		if (oix (vector) - capacity / 2u < capacity)
		{
			grownCapacity = 0;
		}
		else
		{
			grownCapacity = (int)(capacity + capacity / 2u);
		}
		capacity = (uint)grownCapacity;
		if (capacity < _Count)
		{
			capacity = _Count;
		}
		return capacity;
	}
	/// <summary>
	/// The count is ignored and the block is released with delete on the pointer alone.
	/// </summary>
	internal static unsafe void DbInfoBoxAllocator_Deallocate (std.sc* allocator, DbInfoBox* _Ptr, uint count)
	{
		delete ((void*)_Ptr);
	}
	internal static unsafe std.sf* DbInfoBoxWrapAlloc_Init (std.sf* allocator)
	{
		DbInfoBoxAllocator_Init ((std.sc*)allocator);
		return allocator;
	}
	internal static unsafe std.sf* DbInfoBoxWrapAlloc_InitFrom (std.sf* allocator, std.sc* _Right)
	{
		DbInfoBoxAllocator_Copy ((std.sc*)allocator, _Right);
		return allocator;
	}
	/// <summary>
	/// Allocates through DbInfoBoxAllocator_Allocate, which calls oll with the count and 0.
	/// </summary>
	internal static unsafe DbInfoBox* DbInfoBoxWrapAlloc_Allocate (std.sf* allocator, uint _Count)
	{
		DbInfoBox* items;
		items = DbInfoBoxAllocator_Allocate ((std.sc*)allocator, _Count);
		return items;
	}
	/// <summary>
	/// Despite the parameter names, copies from _Al into allocator, because CopyInto takes its
	/// source first and swaps the arguments back when calling Copy.
	/// </summary>
	internal static unsafe std.sc* DbInfoBoxAllocator_Construct (std.sc* allocator, std.sc* _Al)
	{
		DbInfoBoxAllocator_CopyInto (_Al, allocator);
		std.sc* constructed;
		constructed = allocator;
		return constructed;
	}
	internal static unsafe uint DriveInfoBoxVector_UnusedCapacity (std.rt* vector)
	{
		uint unused;
		unused = (uint)((*(int*)((byte*)vector + 12) - *(int*)((byte*)vector + 8)) / 104);
		return unused;
	}
	/// <summary>
	/// Same 1.5x growth and clamping as the Db version, with ojj as the limit.
	/// </summary>
	internal static unsafe uint DriveInfoBoxVector_GrowTo (std.rt* vector, uint _Count)
	{
		uint capacity;
		capacity = DriveInfoBoxVector_Capacity (vector);
		int grownCapacity;
		if (ojj (vector) - capacity / 2u < capacity)
		{
			grownCapacity = 0;
		}
		else
		{
			grownCapacity = (int)(capacity + capacity / 2u);
		}
		capacity = (uint)grownCapacity;
		if (capacity < _Count)
		{
			capacity = _Count;
		}
		return capacity;
	}
	internal static unsafe void DriveInfoBoxAllocator_Deallocate (std.si* allocator, DriveInfoBox* _Ptr, uint count)
	{
		delete ((void*)_Ptr);
	}
	internal static unsafe std.sl* DriveInfoBoxWrapAlloc_Init (std.sl* allocator)
	{
		DriveInfoBoxAllocator_Init ((std.si*)allocator);
		return allocator;
	}
	internal static unsafe std.sl* DriveInfoBoxWrapAlloc_InitFrom (std.sl* allocator, std.si* _Right)
	{
		DriveInfoBoxAllocator_Copy ((std.si*)allocator, _Right);
		return allocator;
	}
	internal static unsafe DriveInfoBox* DriveInfoBoxWrapAlloc_Allocate (std.sl* allocator, uint _Count)
	{
		DriveInfoBox* items;
		items = DriveInfoBoxAllocator_Allocate ((std.si*)allocator, _Count);
		return items;
	}
	internal static unsafe std.si* DriveInfoBoxAllocator_Construct (std.si* allocator, std.si* _Al)
	{
		DriveInfoBoxAllocator_CopyInto (_Al, allocator);
		std.si* constructed;
		constructed = allocator;
		return constructed;
	}
	/// <summary>
	/// Builds the iterator through ogw from an element pointer and the owning container base, and
	/// returns the iterator.
	/// </summary>
	internal static unsafe std.rv* DbInfoBoxConstIterator_Init (std.rv* iterator, DbInfoBox* _Parg, std._Container_base12* _Pvector)
	{
		ogw ((std.ru*)iterator, _Parg, _Pvector);
		return iterator;
	}
	internal static unsafe std.ry* DriveInfoBoxConstIterator_Init (std.ry* iterator, DriveInfoBox* _Parg, std._Container_base12* _Pvector)
	{
		oha ((std.rx*)iterator, _Parg, _Pvector);
		return iterator;
	}
	/// <summary>
	/// Calls the one-argument lxb on the iterator base and returns the iterator for chaining.
	/// </summary>
	internal static unsafe std.sa* DbInfoBoxIteratorState_Init (std.sa* iterator)
	{
		lxb ((std._Iterator_base12*)iterator);
		return iterator;
	}
	internal static unsafe std.sb* DriveInfoBoxIteratorState_Init (std.sb* iterator)
	{
		lxb ((std._Iterator_base12*)iterator);
		return iterator;
	}
	/// <summary>
	/// Copies through lyy, passing 0u and bbe as extra arguments, and returns whatever lyy returns.
	/// </summary>
	internal static unsafe std.ct* StdCt_Copy (std.ct* target, std.ct* _Right)
	{
		std.ct* copy;
		copy = lyy (target, _Right, 0u, bbe);
		return copy;
	}
	internal static unsafe void StdEn_Init (std.en* target, std.eo* source)
	{
	}
	/// <summary>
	/// Takes source first and target second, the reverse of Copy, and returns the target.
	/// </summary>
	internal static unsafe std.sc* DbInfoBoxAllocator_CopyInto (std.sc* source, std.sc* target)
	{
		DbInfoBoxAllocator_Copy (target, source);
		std.sc* copy;
		copy = target;
		return copy;
	}
	/// <summary>
	/// Returns the target unchanged without reading source.
	/// </summary>
	internal static unsafe std.sc* DbInfoBoxAllocator_Copy (std.sc* allocator, std.sc* source)
	{
		return allocator;
	}
	internal static unsafe DbInfoBox* DbInfoBoxAllocator_Allocate (std.sc* allocator, uint _Count)
	{
		DbInfoBox* items;
		items = oll (_Count, 0);
		return items;
	}
	/// <summary>
	/// The max-size chain runs from wrapper to traits to allocator. The allocator returns a fixed
	/// constant that does not depend on its argument.
	/// </summary>
	internal static unsafe uint DbInfoBoxWrapAlloc_MaxSize (std.sf* allocator)
	{
		uint maxSize;
		maxSize = DbInfoBoxAllocatorTraits_MaxSize ((std.sc*)allocator);
		return maxSize;
	}
	internal static unsafe std.si* DriveInfoBoxAllocator_CopyInto (std.si* source, std.si* target)
	{
		DriveInfoBoxAllocator_Copy (target, source);
		std.si* copy;
		copy = target;
		return copy;
	}
	internal static unsafe std.si* DriveInfoBoxAllocator_Copy (std.si* allocator, std.si* source)
	{
		return allocator;
	}
	internal static unsafe DriveInfoBox* DriveInfoBoxAllocator_Allocate (std.si* allocator, uint _Count)
	{
		DriveInfoBox* items;
		items = olm (_Count, 0);
		return items;
	}
	internal static unsafe uint DriveInfoBoxWrapAlloc_MaxSize (std.sl* allocator)
	{
		uint maxSize;
		maxSize = DriveInfoBoxAllocatorTraits_MaxSize ((std.si*)allocator);
		return maxSize;
	}
	internal static unsafe uint DbInfoBoxAllocatorTraits_MaxSize (std.sc* _Al)
	{
		uint maxSize;
		maxSize = DbInfoBoxAllocator_MaxSize (_Al);
		return maxSize;
	}
	internal static unsafe uint DriveInfoBoxAllocatorTraits_MaxSize (std.si* _Al)
	{
		uint maxSize;
		maxSize = DriveInfoBoxAllocator_MaxSize (_Al);
		return maxSize;
	}
	internal static unsafe uint DbInfoBoxAllocator_MaxSize (std.sc* allocator)
	{
		uint maxSize;
		maxSize = 48806446u;
		return maxSize;
	}
	internal static unsafe uint DriveInfoBoxAllocator_MaxSize (std.si* allocator)
	{
		uint maxSize;
		maxSize = 41297762u;
		return maxSize;
	}
	/// <summary>
	/// Allocates one block that holds a 4-byte count followed by Count entries of 28 bytes. For
	/// example, Count 3 asks QSSYS_RawAllocBasic for 4 + 84 = 88 bytes. The caller gets the address
	/// just past the count, so the count sits 4 bytes before the returned pointer.
	/// </summary>
	internal static unsafe s_QS_Action* AllocateActionArray (uint Count, sbyte* Desc)
	{
		uint headerSize = 4u;
		uint totalSize;
		totalSize = headerSize + Count * 28u;
		sbyte* block;
		block = (sbyte*)QSSYS_RawAllocBasic (totalSize, Desc);
		sbyte* items;
		items = block + 4;
		// The loop indexes from items, not block, so @new gets each 28-byte entry slot and never
		// the count header; when Count is 0 no entry is initialized.
		for (uint index = 0u; index < Count; index++)
		{
			@new (28u, (void*)(items + (int)(index * 28u)));
		}
		*((int*)block) = (int)Count;
		s_QS_Action* actions;
		actions = (s_QS_Action*)items;
		return actions;
	}
	/// <summary>
	/// Returns the negation of omf on the two wrapped allocators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DbInfoBoxWrapAlloc_NotEqual (std.sf* _Left, std.sf* _Right)
	{
		bool notEqual;
		if (omf (_Left, _Right))
		{
			notEqual = false;
		}
		else
		{
			notEqual = true;
		}
		return notEqual;
	}
	/// <summary>
	/// Returns its argument unchanged, as does DbInfoBox_Forward below.
	/// </summary>
	internal static unsafe std.rs* DbInfoBoxVector_Forward (std.rs* _Arg)
	{
		std.rs* forwarded;
		forwarded = _Arg;
		return forwarded;
	}
	internal static unsafe DbInfoBox* DbInfoBox_Forward (DbInfoBox* _Val)
	{
		DbInfoBox* forwarded;
		forwarded = _Val;
		return forwarded;
	}
}

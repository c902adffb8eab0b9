/*
 * Declares a 1064-byte value type with no managed fields, and a listener for site connect and
 * disconnect replies plus map, database and drive queries.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 1064)]
[System.Runtime.CompilerServices.UnsafeValueType]
public struct CqiSite
{
	public interface ISiteListener
	{
		void OnConnectToSiteReply(e_CQ_RESULT result);
		
		void OnDisconnectFromSiteReply(e_CQ_RESULT result);
		
		unsafe void OnGetTxDeviceMapReply(e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo);
		
		unsafe void OnGetSiteDeviceMapReply(e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfoDeviceMap);
		
		unsafe void OnGetListOfDbsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo);
		
		/// <summary>
		/// Alone among these callbacks, it also passes a requestContextId alongside the drive
		/// information.
		/// </summary>
		unsafe void OnGetListOfDrivesReply(e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pmi, uint requestContextId);
	}
}

/*
 * Declares a 20-byte value type with no managed fields, holding the listener through which list
 * queries (sites, conductors, assistants, workstations, Txs, connections) and single lookups
 * report back. Every callback pairs an e_CQ_RESULT with a pointer to its own more-info structure,
 * so an implementer reads each reply's payload through that pointer in unsafe code.
 */
using System.Runtime.InteropServices;

using VirtualMatrixWinFormsLibrary;

[StructLayout(LayoutKind.Sequential, Size = 20)]
public struct CqiNucleus
{
	public interface INucleusListener
	{
		unsafe void OnGetListOfSitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo);
		
		unsafe void OnGetListOfConductorsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConductors* pMoreInfo);
		
		unsafe void OnGetListOfAssistantsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfAssistants* pMoreInfo);
		
		unsafe void OnGetListOfWorkstationsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfWorkstations* pMoreInfo);
		
		unsafe void OnGetListOfTxsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfTxs* pMoreInfo);
		
		unsafe void OnGetConductorPortsForTxReply(e_CQ_RESULT result, s_QS_MoreInfoGetConductorPortsForTx* pMoreInfo);
		
		unsafe void OnGetListOfConnectionsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConnections* pMoreInfo);
		
		unsafe void OnGetRecordingSiteReply(e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo);
		
		unsafe void OnGetDeviceAdditionalDataReply(e_CQ_RESULT result, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo);
	}
}

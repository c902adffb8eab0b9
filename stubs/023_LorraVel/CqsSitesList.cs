// Stand-in for the VMC's native list of sites: the SDK list of connections that the recorder's
// GetListOfConnections reply fills.
namespace LorraVel.VirtualMatrix
{
    public unsafe struct CqsSitesList
    {
        public s_QS_List* pListOfSites;

        public s_QS_List* GetListOfSites()
        {
            return pListOfSites;
        }
    }
}

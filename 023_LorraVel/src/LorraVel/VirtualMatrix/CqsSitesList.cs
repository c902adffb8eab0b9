// The VMC's list of sites: what the receivers' monitors show, as the recorder's GetListOfConnections
// reply gave it (a copy that the list owns; Set replaces it).
namespace LorraVel.VirtualMatrix
{
    public unsafe struct CqsSitesList
    {
        public s_QS_MoreInfoGetListOfConnections* pListOfSites;

        public s_QS_MoreInfoGetListOfConnections* GetListOfSites()
        {
            return pListOfSites;
        }

        public void Set(s_QS_MoreInfoGetListOfConnections* pConnections)
        {
            Free();
            if (pConnections == null)
            {
                return;
            }
            int nSize = sizeof(s_QS_DisplayOnMonitor) * (int)pConnections->nConnections;
            pListOfSites = (s_QS_MoreInfoGetListOfConnections*)Module1.@new((uint)sizeof(s_QS_MoreInfoGetListOfConnections));
            pListOfSites->nConnections = pConnections->nConnections;
            pListOfSites->pConnections = (s_QS_DisplayOnMonitor*)Module1.@new((uint)System.Math.Max(nSize, 1));
            System.Buffer.MemoryCopy(pConnections->pConnections, pListOfSites->pConnections, nSize, nSize);
        }

        public void Free()
        {
            if (pListOfSites != null)
            {
                Module1.delete(pListOfSites->pConnections);
                Module1.delete(pListOfSites);
                pListOfSites = null;
            }
        }
    }
}

/*
 * Pairs a request id with an unmanaged point-map query pointer, stored as given; only the id is
 * readable, and only code within this assembly can construct one.
 */
using System.Linq.Expressions;

namespace DalvaTo
{
    public partial class PointMapQuery
    {
        private uint requestId_;
        private unsafe s_QS_DBPointMapQuery* hPointMapQuery_;

        // accessor methods
        public uint GetRequestId() { return requestId_; }

        // construction
        internal unsafe PointMapQuery(uint requestId, 
                                      s_QS_DBPointMapQuery* hPointMapQuery)
        {
            requestId_         = requestId;
            hPointMapQuery_    = hPointMapQuery;
        }
    }
}

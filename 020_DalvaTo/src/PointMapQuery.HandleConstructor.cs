/*
 * Builds a PointMapQuery from an IntPtr that points at its native query.
 */
using System;

namespace DalvaTo
{
    public partial class PointMapQuery
    {
        internal unsafe PointMapQuery(uint requestId, IntPtr hPointMapQuery)
            : this(requestId, (s_QS_DBPointMapQuery*)hPointMapQuery.ToPointer())
        {
        }
    }
}

/*
 * Carries the result of a playback-tree site request: the collection of TxSites and the database
 * ID they belong to. Both are set only through the constructors.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;
namespace Valnebex.Web.Silverlight.Core.Services.PlaybackTree
{
    public class RequestPlaybackTreeTxSitesAsyncEventArgs : EventArgs
    {
        /// <summary>
        /// Starts with an empty collection rather than null.
        /// </summary>
        public RequestPlaybackTreeTxSitesAsyncEventArgs() : this(new TxSiteCollection())
        {
        }
        public RequestPlaybackTreeTxSitesAsyncEventArgs(TxSiteCollection txSites)
        {
            TxSites = txSites;
            // Without an explicit database ID, the value is 0.
            DatabaseID = 0;
        }

        public RequestPlaybackTreeTxSitesAsyncEventArgs(TxSiteCollection txSites, ulong databaseId)
        {
            TxSites = txSites;
            DatabaseID = databaseId;
        }

        public TxSiteCollection TxSites { get; private set; }
        public ulong DatabaseID { get; private set; }
    }
}

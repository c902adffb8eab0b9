/*
 * Carries the databases returned for a playback site together with that site's ID. The
 * constructors without an ID set SiteID to 0, and the parameterless one also supplies an empty
 * collection.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.Playback;

namespace Valnebex.Web.Silverlight.Core.Services.PlaybackTree
{
    public class RequestPlaybackSiteDatabasesAsyncEventArgs : EventArgs
    {
        public RequestPlaybackSiteDatabasesAsyncEventArgs()
            :this(new DatabaseCollection())
        {

        }

        public RequestPlaybackSiteDatabasesAsyncEventArgs(DatabaseCollection databases)
        {
            Databases = databases;
            SiteID = 0;
        }

        public RequestPlaybackSiteDatabasesAsyncEventArgs(DatabaseCollection databases, ulong siteId)
        {
            Databases = databases;
            SiteID = siteId;
        }

        public DatabaseCollection Databases { get; private set; }

        public ulong SiteID { get; private set; }
    }
}

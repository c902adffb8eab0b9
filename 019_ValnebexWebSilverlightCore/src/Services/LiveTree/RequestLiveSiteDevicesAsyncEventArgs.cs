/*
 * Event data that carries a live device collection together with the id of the site it belongs to;
 * both are set only through the constructors.
 */
using System;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;

namespace Valnebex.Web.Silverlight.Core.Services.LiveTree
{
    #region RequestLiveSiteDevicesAsyncEventArgs (1) 

    public class RequestLiveSiteDevicesAsyncEventArgs : EventArgs
    {
        #region Constructors (3) 

        /// <summary>
        /// With no arguments, the event carries an empty collection rather than null, with site 0.
        /// </summary>
        public RequestLiveSiteDevicesAsyncEventArgs()
            : this(new LiveDeviceCollection())
        {
        }

        public RequestLiveSiteDevicesAsyncEventArgs(LiveDeviceCollection devices)
        {
            Devices = devices;
            SiteId = 0;
        }

        /// <summary>
        /// Stores the given collection reference as is, so a null devices argument leaves Devices
        /// null.
        /// </summary>
        public RequestLiveSiteDevicesAsyncEventArgs(LiveDeviceCollection devices, ulong siteId)
        {
            Devices = devices;
            SiteId = siteId;
        }

        #endregion Constructors 

        #region Properties (2) 

        /// <summary>
        /// Gets a collection of devices.
        /// </summary>
        public LiveDeviceCollection Devices
        {
            get;
            private set;
        }

        public ulong SiteId
        {
            get; 
            private set;
        }
        #endregion Properties 
    }
    #endregion RequestLiveSiteDevicesAsyncEventArgs 
}

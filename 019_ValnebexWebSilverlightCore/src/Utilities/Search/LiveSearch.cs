/*
 * Resolves a site name or URI plus a device name or URI to a LiveDevice and reports it through a
 * callback. It first looks in its own LiveRoot cache. On a miss it asks LiveTreeService for the
 * site list, then for that site's devices, subscribing to the service events before each request
 * and removing them when the reply or failure arrives. The callback receives the device, or null
 * when a request fails or nothing matches.
 */
using Valnebex.Web.Silverlight.Core.DomainModel;
using Valnebex.Web.Silverlight.Core.DomainModel.LiveTree;
using Valnebex.Web.Silverlight.Core.Services;
using Valnebex.Web.Silverlight.Core.Services.LiveTree;

namespace Valnebex.Web.Silverlight.Core.Utilities.Search
{
    public class LiveSearch
    {
        /// <summary>
        /// Cache of sites and their devices from earlier searches; it starts empty, so the first
        /// search on an instance always fetches the site list.
        /// </summary>
        private LiveRoot _liveRoot;

        public LiveSearch()
        {            
            _liveRoot = new LiveRoot();
        }

        public delegate void LiveSearchCompletedEventHandler(LiveDevice liveDevice);
        /// <summary>
        /// Callback of the current search; each RequestFindLiveDevice call overwrites it.
        /// </summary>
        private LiveSearchCompletedEventHandler _handler;

        public string Site { get; set; }
        public string Device { get; set; }
        
        public void RequestFindLiveDevice(LiveSearchCompletedEventHandler replyHandler)
        {            
            _handler = replyHandler;

            var liveSite = FindLiveSite();
            // Site not cached: fetch the list, and HandleGetListOfSites continues the search when
            // it arrives.
            if (liveSite == null)
            {
                GetListOfSites();
                return; 
            }

            var liveDevice = FindDevice(liveSite);
            // A cached site without the device triggers a device fetch; a cached device is
            // reported synchronously, before this method returns.
            if (liveDevice == null)
                GetSiteDevices(liveSite);
            else if (_handler != null)
                _handler(liveDevice);
        }

        private LiveSite FindLiveSite()
        {
            foreach (var site in _liveRoot.LiveTreeSites)
            {
                // A site matches when either its Name or its Uri equals Site exactly.
                if (site.Name.Equals(Site) || site.Uri.Equals(Site))
                    return site;
            }
            return null;
        }

        /// <summary>
        /// Finds a site by the local Id that the device reply echoes back.
        /// </summary>
        private LiveSite FindLiveSite(ulong nSiteId)
        {
            foreach (var site in _liveRoot.LiveTreeSites)
            {
                if (site.Id == nSiteId)
                    return site;
            }
            return null;
        }

        private LiveDevice FindDevice(LiveSite liveSite)
        {
            foreach(var device in liveSite.Devices)
            {
                if (device.Name.Equals(Device) || device.Uri.Equals(Device))
                    return device;
            }

            return null;
        }

        private void GetListOfSites()
        {
            // RequestFailed is shared with the device request, so HandleGetListOfSites removes
            // both handlers whichever event fires.
            LiveTreeService.RequestSitesCompleted += LiveTreeService_RequestSitesCompleted;
            LiveTreeService.RequestFailed += LiveTreeService_RequestSitesFailed;
            LiveTreeService.RequestSitesAsynchronous();
        }

        private void LiveTreeService_RequestSitesFailed(object sender, RequestFailedEventArgs e)
        {
            HandleGetListOfSites(false, null);
        }

        private void LiveTreeService_RequestSitesCompleted(object sender, RequestLiveSitesAsyncEventArgs e)
        {
            HandleGetListOfSites(true, e.Sites);
        }     

        private void HandleGetListOfSites(bool bSuccess, LiveSiteCollection sites)
        {
            // Unsubscribing first keeps later service events from re-entering this finished step.
            LiveTreeService.RequestFailed -= LiveTreeService_RequestSitesFailed;
            LiveTreeService.RequestSitesCompleted -= LiveTreeService_RequestSitesCompleted;

            if(!bSuccess)
            {
                _handler(null);
                return;
            }

            // The cache is rebuilt from the reply rather than merged.
            _liveRoot.LiveTreeSites.Clear();
            foreach (var s in sites)
            {
                // Ids are renumbered from 1 in reply order: the third site gets 3 because two are
                // already in the collection.
                s.Id = (ulong)_liveRoot.LiveTreeSites.Count + 1;
                _liveRoot.LiveTreeSites.Add(s);
            }            
            
            var liveSite = FindLiveSite();
            if(liveSite == null)
            {
                _handler(null);
                return;
            }          
            GetSiteDevices(liveSite);
        }        

        private void GetSiteDevices(LiveSite liveSite)
        {
            LiveTreeService.RequestDevicesCompleted += LiveTreeService_RequestDevicesCompleted;
            LiveTreeService.RequestFailed += LiveTreeService_RequestDevicesFailed;
            // The site's local Id goes with the request and comes back as SiteId, which
            // HandleOpenedSite uses to find the site.
            LiveTreeService.RequestSiteDevicesAsynchronous(liveSite.Name, liveSite.Id);
        }

        private void LiveTreeService_RequestDevicesFailed(object sender, RequestFailedEventArgs e)
        {
            HandleOpenedSite(false, 0, null);
        }

        private void LiveTreeService_RequestDevicesCompleted(object sender, RequestLiveSiteDevicesAsyncEventArgs e)
        {
            HandleOpenedSite(true, e.SiteId, e.Devices);
        }

        private void HandleOpenedSite(bool bSuccess, ulong nSiteId, LiveDeviceCollection devices)
        {
            LiveTreeService.RequestDevicesCompleted -= LiveTreeService_RequestDevicesCompleted;
            LiveTreeService.RequestFailed -= LiveTreeService_RequestDevicesFailed;

            // Ids start at 1, so the 0 passed on failure matches no site.
            var liveSite = FindLiveSite(nSiteId);
            if(bSuccess)
            {
                if (liveSite != null)
                {
                    // The site's device list is replaced by the reply, and each device is given
                    // the site's name.
                    liveSite.Devices.Clear();
                    for (var i = 0; i < devices.Count; ++i)
                    {
                        var device = devices[i];
                        device.SiteName = liveSite.Name;
                        liveSite.Devices.Add(device);
                    }
                }
            }
            else
            {
                _handler(null);
                return;
            }

            // If the reply's SiteId matched no cached site, the device search is skipped and the
            // callback gets null.
            var liveDevice = liveSite != null ? FindDevice(liveSite) : null;
            if (liveDevice == null)
            {
                _handler(null);
                return;
            }

            _handler(liveDevice);
        }
    }
}

// Stand-in for the half of Onvif.SiteConfigAsyncUpdater that is not in this tree: the preparation of a run,
// its three task continuations and its completion, which fill the native OnvifSiteConfig and tell the
// native IRunListener. Each throws NotSupportedException.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using OnvifWcfLib;

namespace Onvif
{
    unsafe partial class SiteConfigAsyncUpdater
    {
        static Exception Missing() { return new NotSupportedException("015: this half of SiteConfigAsyncUpdater is not in this tree"); }

        private void PrepareRunning(UserCredentials* userCredentials, e_TransportProtocol tp, e_StreamType st, s_DebugEntity* pDbg) { throw Missing(); }

        private void CompleteRunning(e_QSR_RESULT result) { throw Missing(); }

        private void OnGetDeviceInfoTaskCompleted(Task<OnvifWcfLib.DeviceMgmt.GetDeviceInformationResponse> task) { throw Missing(); }

        private void OnGetAllPtzSpacesTaskCompleted(Task<PtzSpaceConfiguration> task) { throw Missing(); }

        private void OnGetAllProfilesTaskCompleted(Task<List<MediaProfileInfo>> task) { throw Missing(); }
    }
}

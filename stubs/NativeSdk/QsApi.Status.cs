/*
 * Returns false only for an unknown device; otherwise it replies later through QsSystem.Post, and
 * each site record is freed as soon as its event returns.
 */
using System;

// Stand-in for the native SDK's getting-status requests (see QsApi.cs): asking for site status
// events answers, then reports every site as online through the site status event.
public static unsafe partial class QsApi
{
    public delegate void GettingStatusReply(e_CQ_RESULT result, s_QS_MoreInfoGettingStatus* pMoreInfo);
    public delegate void SiteStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSiteStatus* pMoreInfo);

    public const uint StatusFlagSite = 0x10;
    private const int WhatHappenedOnline = 1;

    public static bool GettingStatus_Set(void* p, uint eventFlags, GettingStatusReply reply, SiteStatusEvent siteEvent)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            s_QS_MoreInfoGettingStatus current;
            current.currentStatus = eventFlags;
            reply(e_CQ_RESULT.isS_OK, &current);
            if ((eventFlags & StatusFlagSite) == 0) return;
            foreach (QsSystem.QsSite site in QsSystem.Sites)
            {
                s_QS_MoreInfoSiteStatus info;
                info.SiteID = (s_QS_Site*)NativeArena.Alloc(sizeof(s_QS_Site));
                info.eWhatHappened = WhatHappenedOnline;
                PutSiteRecord(info.SiteID, site);
                siteEvent(e_CQ_RESULT.isS_OK, &info);
                NativeArena.Free(info.SiteID);
            }
        });
        return true;
    }
}

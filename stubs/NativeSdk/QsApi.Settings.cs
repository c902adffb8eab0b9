using System;
using System.Xml.Linq;

// Stand-in for the native SDK's settings requests (see QsApi.cs): activation on a site, the
// bookmark settings of the system (get and set, kept in memory) and the masking of a camera, as
// XML text.
public static unsafe partial class QsApi
{
    public delegate void BookmarkSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetBookmarkSettings* pMoreInfo);
    public delegate void CameraMaskingReply(e_CQ_RESULT result, s_QS_MoreInfoGetCameraMaskingSettings* pMoreInfo);

    /// <summary>
    /// The settings object of the recorder's session, which keeps its state at the given offset;
    /// it is told which status events its owner wants (numbered as MqsStatusEventFlags; the
    /// settings' listener has no status events, so the stand-in sends none).
    /// </summary>
    public static void* Settings_Create(void* pRecorder, int size, int stateOffset, uint statusEventFlags)
    {
        void* p = Device_Create(pRecorder, size, stateOffset);
        Device_GetState(p).StatusEventFlags = statusEventFlags;
        return p;
    }

    /// <summary>
    /// Activates the settings on a site (none: the system's settings); an unknown site, or an IP
    /// that is not the site's, answers eCQ_NOT_FOUND.
    /// </summary>
    public static bool Settings_Activate(void* p, s_QS_SiteAddress* pSite, string ip, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        bool bHasSite = pSite != null;
        s_QS_SiteAddress site = bHasSite ? *pSite : default(s_QS_SiteAddress);
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.QsSite s = bHasSite ? QsSystem.FindSite((int)site.eSiteType, site.SiteID.part1, site.SiteID.part2) : null;
            if (bHasSite && (s == null || (!string.IsNullOrEmpty(ip) && ip != s.Ip))) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            state.Site = s;
            *Device_Status(p, state) = StatusOn;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool Settings_GetBookmarkSettings(void* p, BookmarkSettingsReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            s_QS_MoreInfoGetBookmarkSettings info;
            info.pszXml = NativeArena.NewString(QsSystem.BookmarkSettingsXml);
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pszXml);
        });
        return true;
    }

    /// <summary>Text that is not XML answers eCQ_PARAMERROR.</summary>
    public static bool Settings_SetBookmarkSettings(void* p, string xml, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            try { XElement.Parse(xml); }
            catch (Exception) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            QsSystem.BookmarkSettingsXml = xml;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool Settings_GetCameraMasking(void* p, s_QS_DeviceAddress* pDev, CameraMaskingReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            QsSystem.Device d = FindDevice(dev);
            if (d == null || d.Type != 1) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null); return; }
            s_QS_MoreInfoGetCameraMaskingSettings info;
            info.devAddr = dev;
            info.pszXml = NativeArena.NewString(d.MaskingXml);
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pszXml);
        });
        return true;
    }
}

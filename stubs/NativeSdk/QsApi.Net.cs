/*
 * Simulates the recorder, login and Nucleus requests against the in-process model in QsSystem.
 * Each request looks up the RecorderState tied to the recorder pointer and returns false at once
 * if there is none. Otherwise it posts its work through QsSystem.Post, returns true, and answers
 * later through the reply delegate. A login is refused with eCQ_NOT_READY until Initialize has
 * succeeded. The user-details, site-list and recording-site requests answer eCQ_NOTAUTHORIZED
 * until a user has logged in. Reply data sits in stack locals or in NativeArena blocks that are
 * freed right after the delegate returns, so a reply must copy anything it keeps.
 */
using System;
using System.Linq;

// Stand-in for the native SDK's recorder, login and Nucleus requests (see QsApi.cs).
public static unsafe partial class QsApi
{
    public delegate void LoginReply(e_CQ_RESULT result, s_QS_MoreInfoLogin* pMoreInfo);
    public delegate void CurrentUserDetailsReply(e_CQ_RESULT result, s_QS_MoreInfoGetCurrentUserDetails* pMoreInfo);
    public delegate void ListOfSitesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSites* pMoreInfo);
    public delegate void RecordingSiteReply(e_CQ_RESULT result, s_QS_MoreInfoGetRecordingSite* pMoreInfo);
    public delegate void DeviceAdditionalDataReply(e_CQ_RESULT result, s_QSI_MoreInfoGetDeviceAdditionalData* pMoreInfo);

    public static CqRecorder* CqRecorder_Create()
    {
        return (CqRecorder*)NativeObject.New(sizeof(CqRecorder), new RecorderState());
    }

    public static RecorderState CqRecorder_GetState(void* pRecorder)
    {
        return NativeObject.State<RecorderState>(pRecorder);
    }

    /// <summary>
    /// Connects to the Nucleus: ipNucleus, when given, must be the Nucleus's address.
    /// </summary>
    public static bool CqRecorder_Initialize(CqRecorder* p, string appName, string ipMe, string ipNucleus, QsResultReply reply)
    {
        RecorderState state = CqRecorder_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            bool ok = !state.Initialized && (string.IsNullOrEmpty(ipNucleus) || ipNucleus == QsSystem.Nucleus.Ip);
            if (ok)
            {
                state.Initialized = true;
                state.AppName = appName;
                state.MyIP = string.IsNullOrEmpty(ipMe) ? "127.0.0.1" : ipMe;
                if (p->hSn_mDelegate == null)
                    p->hSn_mDelegate = (s_QS_Session*)NativeObject.New(sizeof(s_QS_Session), state);
            }
            reply(ok ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE);
        });
        return true;
    }

    public static bool CqRecorder_Terminate(CqRecorder* p, QsResultReply reply)
    {
        RecorderState state = CqRecorder_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            bool ok = state.Initialized;
            state.Initialized = false;
            state.User = null;
            UnregisterRx(state);
            reply(ok ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE);
        });
        return true;
    }

    /// <summary>
    /// An unknown user is refused with eCQ_INVALID_USER, a wrong password with eCQ_INVALID_PASSWORD;
    /// a recorder that is not initialized answers eCQ_NOT_READY.
    /// </summary>
    public static bool CqLogin_Login(void* pRecorder, string user, string password, LoginReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            QsSystem.User u = QsSystem.Users.FirstOrDefault(x => x.Name == user);
            if (!state.Initialized) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            if (u == null || u.Password != (password ?? ""))
            {
                QsSystem.Audit("Login", "Login refused for user " + user);
                reply(u == null ? e_CQ_RESULT.eCQ_INVALID_USER : e_CQ_RESULT.eCQ_INVALID_PASSWORD, null);
                return;
            }
            state.User = u;
            QsSystem.Audit("Login", "User " + u.Name + " logged in from " + state.AppName);
            s_QS_MoreInfoLogin info;
            info.userPermissions = (s_QS_Action*)NativeArena.Alloc(28 * Math.Max(1, u.Actions.Length));
            for (int i = 0; i < u.Actions.Length; i++)
            {
                byte* a = (byte*)info.userPermissions + 28 * i;
                *(int*)a = 28;
                *(int*)(a + 4) = u.Actions[i];
                PutSite((s_QS_SiteAddress*)(a + 8), QsSystem.Nucleus);
            }
            info.userID = (uint)u.Actions.Length;
            info.userCategory = u.Priority;
            info.userPermissionMode = 0;
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.userPermissions);
        });
        return true;
    }

    public static bool CqLogin_Logout(void* pRecorder, ResultReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            e_CQ_RESULT r = state.User == null ? e_CQ_RESULT.eCQ_NOT_VALID : e_CQ_RESULT.isS_OK;
            if (state.User != null)
                QsSystem.Audit("Logout", "User " + state.User.Name + " logged out");
            state.User = null;
            reply(r);
        });
        return true;
    }

    public static bool CqLogin_GetCurrentUserDetails(void* pRecorder, CurrentUserDetailsReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            QsSystem.User u = state.User;
            if (u == null) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            s_QS_MoreInfoGetCurrentUserDetails info;
            NativeArena.PutString(info.userName, u.Name, 32);
            info.userPermissions = u.Priority;
            reply(e_CQ_RESULT.isS_OK, &info);
        });
        return true;
    }

    /// <summary>
    /// The sites that have a device of one of the types in the flags (bit n-1 for device type n).
    /// </summary>
    public static bool CqNucleus_GetListOfSites(void* pRecorder, uint deviceTypeFlags, ListOfSitesReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (state.User == null) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            var sites = QsSystem.Sites.Where(s => s.Devices.Any(d => (deviceTypeFlags & (1u << (d.Type - 1))) != 0)).ToList();
            s_QS_MoreInfoGetListOfSites info;
            info.numSites = (uint)sites.Count;
            info.pSites = (s_QS_Site*)NativeArena.Alloc(sizeof(s_QS_Site) * Math.Max(1, sites.Count));
            for (int i = 0; i < sites.Count; i++)
                PutSiteRecord(info.pSites + i, sites[i]);
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pSites);
        });
        return true;
    }

    internal static void PutSiteRecord(s_QS_Site* rec, QsSystem.QsSite site)
    {
        byte* p = (byte*)rec;
        s_QS_SiteInfo* info = (s_QS_SiteInfo*)(p + 4);
        info->eType = (e_QS_SiteType)site.Type;
        info->istaTxID.part1 = site.Part1;
        info->istaTxID.part2 = site.Part2;
        NativeArena.PutString((byte*)info + 12, site.Name, 256);
        *(int*)(p + 304) = site.SubType;
        uint flags = 0;
        foreach (QsSystem.Device d in site.Devices) flags |= 1u << (d.Type - 1);
        *(uint*)(p + 308) = flags;
        *(uint*)(p + 312) = 0;
        *(uint*)(p + 316) = site.AccessPort;
        *(p + 320) = 0;
        *(uint*)(p + 324) = 0;
        NativeArena.PutString(p + 328, site.AccessUser, 32);
        PutSite((s_QS_SiteAddress*)(p + 360), site);
        NativeArena.PutString(p + 584, "", 256);
    }

    /// <summary>The site whose database holds the device's recording at the given time.</summary>
    public static bool CqNucleus_GetRecordingSite(void* pRecorder, s_QS_DeviceAddress* pDev, DateTime time, uint durationSeconds, RecordingSiteReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Post(() =>
        {
            if (state.User == null) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            QsSystem.Device d = QsSystem.FindDevice((int)dev.site.eSiteType, dev.site.SiteID.part1, dev.site.SiteID.part2, dev.eDeviceType, dev.nDeviceID);
            if (d == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null); return; }
            QsSystem.Database db = d.Site.Databases.FirstOrDefault(x => x.Recordings.Any(r => r.Device == d && r.Start <= time && time < r.End));
            if (db == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null); return; }
            s_QS_MoreInfoGetRecordingSite info;
            PutSite(&info.site, db.Site);
            reply(e_CQ_RESULT.isS_OK, &info);
        });
        return true;
    }

    public static bool CqNucleus_GetDeviceAdditionalData(void* pRecorder, s_QS_DeviceAddress* pDev, DeviceAdditionalDataReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        s_QS_DeviceAddress dev = *pDev;
        QsSystem.Post(() =>
        {
            QsSystem.Device d = QsSystem.FindDevice((int)dev.site.eSiteType, dev.site.SiteID.part1, dev.site.SiteID.part2, dev.eDeviceType, dev.nDeviceID);
            if (d == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null); return; }
            byte* info = (byte*)NativeArena.Alloc(28);
            *(s_QS_DeviceAddress*)info = dev;
            sbyte* text = NativeArena.NewString(d.AdditionalData);
            *(int*)(info + 24) = (int)text;
            reply(e_CQ_RESULT.isS_OK, (s_QSI_MoreInfoGetDeviceAdditionalData*)info);
            NativeArena.Free(text);
            NativeArena.Free(info);
        });
        return true;
    }
}

public static unsafe partial class QsApi
{
    /// <summary>This workstation's site as the recorder knows it: name, IP and site address.</summary>
    public static void CqRecorder_GetMySite(CqRecorder* p, out string name, out string ip, s_QS_SiteAddress* pSite)
    {
        RecorderState state = CqRecorder_GetState(p);
        name = state.AppName ?? "";
        ip = state.MyIP ?? "127.0.0.1";
        pSite->eSiteType = 0;
        pSite->SiteID.part1 = 0;
        pSite->SiteID.part2 = 0;
        if (state.RxSite != null)
            PutSite(pSite, state.RxSite);
    }

    public static void CqRecorder_GetNucleus(CqRecorder* p, out string name, out string ip, out bool up)
    {
        RecorderState state = CqRecorder_GetState(p);
        name = QsSystem.Nucleus.Name;
        ip = QsSystem.Nucleus.Ip;
        up = state.Initialized;
    }
}

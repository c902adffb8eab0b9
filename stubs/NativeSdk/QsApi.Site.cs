/*
 * Imitates the SDK's site requests. Site_Connect copies the site address into the CqSite, then on
 * the QsSystem.Post worker checks the login, looks up the site (and its IP when one is given),
 * stores it in the object's DeviceState and sets eStatus On. The device map, database and drive
 * requests answer eCQ_NOT_READY until that status is On. Their replies carry structures built in
 * NativeArena memory, freed as soon as the reply delegate returns, so a handler must copy what it
 * keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

// Stand-in for the native SDK's site requests (see QsApi.cs): connect to a site, then read its
// device map, its databases and its drives.
public static unsafe partial class QsApi
{
    public delegate void DeviceMapReply(e_CQ_RESULT result, s_QS_MoreInfoGetSiteDeviceMap* pMoreInfo);
    public delegate void TxDeviceMapReply(e_CQ_RESULT result, s_QS_MoreInfoGetTxDeviceMap* pMoreInfo);
    public delegate void ListOfDbsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfDBs* pMoreInfo);
    public delegate void DrivesReply(e_CQ_RESULT result, s_QS_MoreInfoGetDriveInformation* pMoreInfo, uint requestContextId);

    public static CqSite* Site_Create(void* pRecorder)
    {
        return (CqSite*)Device_Create(pRecorder, sizeof(CqSite), (int)Marshal.OffsetOf<CqSite>("eStatus"));
    }

    /// <summary>
    /// An unknown site, or an IP that is not the site's, answers eCQ_NOT_FOUND.
    /// </summary>
    public static bool Site_Connect(CqSite* p, s_QS_SiteAddress* pSite, string ip, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        p->site = *pSite;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.QsSite site = QsSystem.FindSite((int)p->site.eSiteType, p->site.SiteID.part1, p->site.SiteID.part2);
            if (site == null || (!string.IsNullOrEmpty(ip) && ip != site.Ip)) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            state.Site = site;
            p->eStatus = CqSite.Status.On;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool Site_GetDeviceMap(CqSite* p, DeviceMapReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            s_QS_MoreInfoGetSiteDeviceMap info;
            byte* records = PutDeviceMap(&info.deviceMap, state.Site);
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(records);
        });
        return true;
    }

    public static bool Site_GetTxDeviceMap(CqSite* p, TxDeviceMapReply reply)
    {
        return Site_GetDeviceMap(p, (r, pmi) => reply(r, (s_QS_MoreInfoGetTxDeviceMap*)pmi));
    }

    private static byte* PutDeviceMap(s_QS_DeviceMap* map, QsSystem.QsSite site)
    {
        byte* m = (byte*)map;
        for (int i = 0; i < sizeof(s_QS_DeviceMap); i++) m[i] = 0;
        byte* records = (byte*)NativeArena.Alloc(472 * Math.Max(1, site.Devices.Count));
        *(int*)(m + 4) = site.Devices.Count;
        *(int*)(m + 8) = (int)records;
        *(s_QS_SiteID*)(m + 12) = new s_QS_SiteID { part1 = site.Part1, part2 = site.Part2 };
        *(int*)(m + 20) = site.Type;
        uint bits = 0;
        for (int i = 0; i < site.Devices.Count; i++)
        {
            QsSystem.Device dev = site.Devices[i];
            byte* rec = records + 472 * i;
            *(int*)rec = 472;
            PutDevice((s_QS_DeviceAddress*)(rec + 4), dev);
            NativeArena.PutString(rec + 24, dev.Name, 256);
            *(int*)(rec + 288) = 1;
            *(int*)(rec + 324) = dev.Ptz ? 1 : 0;
            bits |= 1u << (dev.Type - 1);
        }
        *(uint*)(m + 32) = bits;
        *(uint*)(m + 36) = bits;
        *(uint*)(m + 40) = bits;
        return records;
    }

    public static bool Site_GetListOfDbs(CqSite* p, ListOfDbsReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            List<QsSystem.Database> dbs = state.Site.Databases;
            s_QS_MoreInfoGetListOfDBs info;
            info.numDbs = (uint)dbs.Count;
            info.pDbs = (s_QS_DBInformation*)NativeArena.Alloc(sizeof(s_QS_DBInformation) * Math.Max(1, dbs.Count));
            for (int i = 0; i < dbs.Count; i++)
                PutDbInfo(info.pDbs + i, dbs[i]);
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pDbs);
        });
        return true;
    }

    /// <summary>
    /// The site's drives, or the one named by drivePath (eCQ_NOT_FOUND when it has none such);
    /// with bGetDbFolders, each drive lists the folders of the databases on it.
    /// </summary>
    public static bool Site_GetDrives(CqSite* p, string drivePath, bool bGetDbFolders, uint requestContextId, DrivesReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqSite.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null, requestContextId); return; }
            List<QsSystem.Drive> drives = state.Site.Drives.Where(d => drivePath == null || d.Path == drivePath).ToList();
            if (drives.Count == 0) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null, requestContextId); return; }
            s_QS_MoreInfoGetDriveInformation info;
            info.numDrives = (uint)drives.Count;
            info.pDrives = (s_QS_DriveInformation*)NativeArena.Alloc(sizeof(s_QS_DriveInformation) * drives.Count);
            var strings = new List<IntPtr>();
            for (int i = 0; i < drives.Count; i++)
            {
                byte* rec = (byte*)(info.pDrives + i);
                ulong free = drives[i].FreeMB * 1024 * 1024;
                *(int*)(rec + 4) = drives[i].Type;
                *(uint*)(rec + 8) = (uint)(free >> 32);
                *(uint*)(rec + 12) = (uint)free;
                NativeArena.PutString(rec + 16, drives[i].Path, 256);
                NativeArena.PutString(rec + 272, "Drive " + drives[i].Path.TrimEnd('\\', ':'), 256);
                if (bGetDbFolders)
                {
                    string path = drives[i].Path;
                    sbyte* folders = NativeArena.NewString(string.Join(";", state.Site.Databases.Where(d => d.Drive == path).Select(d => d.Path)));
                    *(int*)(rec + 528) = (int)folders;
                    strings.Add((IntPtr)folders);
                }
            }
            reply(e_CQ_RESULT.isS_OK, &info, requestContextId);
            foreach (IntPtr s in strings) NativeArena.Free((void*)s);
            NativeArena.Free(info.pDrives);
        });
        return true;
    }
}

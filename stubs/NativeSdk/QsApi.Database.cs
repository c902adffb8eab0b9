using System;
using System.Linq;
using System.Runtime.InteropServices;

// Stand-in for the native SDK's database requests (see QsApi.cs): a database is opened through
// the site that holds it; its transmitters are the sites whose devices it recorded.
public static unsafe partial class QsApi
{
    public delegate void DbTxsReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfTxs* pMoreInfo);
    public delegate void DbDevicesReply(e_CQ_RESULT result, s_QS_MoreInfoDBGetListOfDevices* pMoreInfo, uint nRequestContextId);

    public static CqxDatabase* Database_Create(void* pRecorder)
    {
        return (CqxDatabase*)Device_Create(pRecorder, sizeof(CqxDatabase), (int)Marshal.OffsetOf<CqxDatabase>("eStatus"));
    }

    /// <summary>An unknown site or database answers eCQ_NOT_FOUND.</summary>
    public static bool Database_Activate(CqxDatabase* p, s_QS_SiteAddress* pSite, s_QS_DBInformation* pDbInfo, ResultReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        p->assistantSite = *pSite;
        p->dbInfo = *pDbInfo;
        QsSystem.Post(() =>
        {
            if (!state.Recorder.LoggedIn) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.QsSite site = QsSystem.FindSite((int)p->assistantSite.eSiteType, p->assistantSite.SiteID.part1, p->assistantSite.SiteID.part2);
            string name = new string((sbyte*)&p->dbInfo + 260);
            QsSystem.Database db = site == null ? null : site.Databases.FirstOrDefault(d => d.Name == name);
            if (db == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            state.Database = db;
            PutDbInfo(&p->dbInfo, db);
            p->eStatus = CqxDatabase.Status.On;
            reply(e_CQ_RESULT.isS_OK);
        });
        return true;
    }

    public static bool Database_GetListOfDbTxs(CqxDatabase* p, DbTxsReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqxDatabase.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null); return; }
            var sites = state.Database.Recordings.Select(r => r.Device.Site).Distinct().ToList();
            s_QS_MoreInfoDBGetListOfTxs info;
            info.pList = (s_QS_Tx*)NativeArena.Alloc(sizeof(s_QS_Tx) * Math.Max(1, sites.Count));
            info.nCount = (uint)sites.Count;
            for (int i = 0; i < sites.Count; i++)
            {
                info.pList[i].eSiteType = (e_QS_SiteType)sites[i].Type;
                info.pList[i].SiteID.part1 = sites[i].Part1;
                info.pList[i].SiteID.part2 = sites[i].Part2;
                NativeArena.PutString(info.pList[i].cTxName, sites[i].Name, 256);
            }
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pList);
        });
        return true;
    }

    /// <summary>The devices of the transmitter site that the database recorded.</summary>
    public static bool Database_GetListOfDbDevices(CqxDatabase* p, s_QS_SiteAddress* pTx, uint nRequestContextId, DbDevicesReply reply)
    {
        DeviceState state = Device_GetState(p);
        if (state == null) return false;
        s_QS_SiteAddress tx = *pTx;
        QsSystem.Post(() =>
        {
            if (p->eStatus != CqxDatabase.Status.On) { reply(e_CQ_RESULT.eCQ_NOT_READY, null, nRequestContextId); return; }
            var devices = state.Database.Recordings.Select(r => r.Device)
                .Where(d => d.Site.Type == (int)tx.eSiteType && d.Site.Part1 == tx.SiteID.part1 && d.Site.Part2 == tx.SiteID.part2)
                .Distinct().ToList();
            if (devices.Count == 0) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null, nRequestContextId); return; }
            s_QS_MoreInfoDBGetListOfDevices info;
            info.DevBasicInfo = (s_QS_DevBasicInfo*)NativeArena.Alloc(sizeof(s_QS_DevBasicInfo) * devices.Count);
            info.nCount = (uint)devices.Count;
            for (int i = 0; i < devices.Count; i++)
            {
                PutDevice(&info.DevBasicInfo[i].DeviceAddress, devices[i]);
                NativeArena.PutString(&info.DevBasicInfo[i].szDeviceIdentifier, devices[i].Name, 256);
            }
            reply(e_CQ_RESULT.isS_OK, &info, nRequestContextId);
            NativeArena.Free(info.DevBasicInfo);
        });
        return true;
    }
}

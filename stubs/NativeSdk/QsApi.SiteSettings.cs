using System;
using System.Linq;
using System.Net;
using System.Xml;

// Stand-in for the native SDK's settings requests on an open site (the native settings object's state is a
// QsSettingsSession): time, network, language file, cluster sets, authorization groups, VMC configuration,
// controls and schedules, kept per site by QsSiteSettings. Each answers on the SDK's thread: without a
// logged-in user eCQ_NOTAUTHORIZED, on settings that are not open eCQ_NOT_VALID, a value the site cannot take
// eCQ_PARAMERROR. A reply's block is the caller's, given back through the recorder's ReleaseMoreInfo.
public static unsafe partial class QsApi
{
    public delegate void TimeSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetTimeSettings* pMoreInfo);
    public delegate void NetworkSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetNetworkSettings* pMoreInfo);
    public delegate void NetworkAdaptersReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfNetworkAdapters* pMoreInfo);
    public delegate void SelmeviaSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetSELMEVIASettings* pMoreInfo);
    public delegate void ClusterSettingsReply(e_CQ_RESULT result, s_QS_MoreInfoGetClusterSettings* pMoreInfo);
    public delegate void GroupsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfGroups* pMoreInfo);
    public delegate void GroupAuthorizationReply(e_CQ_RESULT result, s_QS_MoreInfoGetGroupAuthorization* pMoreInfo);
    public delegate void VmcConfigurationReply(e_CQ_RESULT result, s_QS_MoreInfoGetVmcConfiguration* pMoreInfo);
    public delegate void ControlDriversReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfControlDrivers* pMoreInfo);
    public delegate void ControlsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfControls* pMoreInfo);
    public delegate void SchedulesReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfSchedules* pMoreInfo);
    public delegate void SchedulerStateReply(e_CQ_RESULT result, s_QS_MoreInfoGetSchedulerState* pMoreInfo);
    public delegate void SchedulerStatusEvent(e_CQ_RESULT result, s_QS_MoreInfoSchedulerStatus* pMoreInfo);

    /// <summary>Runs work on the SDK's thread for the open site of the settings object p, or answers refuse.</summary>
    private static bool SiteSettingsRequest(void* p, Action<QsSettingsSession, QsSiteSettings> work, Action<e_CQ_RESULT> refuse)
    {
        QsSettingsSession session = NativeObject.State<QsSettingsSession>(p);
        if (session == null) return false;
        QsSystem.Post(() =>
        {
            if (!session.Recorder.LoggedIn) refuse(e_CQ_RESULT.eCQ_NOTAUTHORIZED);
            else if (!session.Active || session.Site == null) refuse(e_CQ_RESULT.eCQ_NOT_VALID);
            else lock (session.Site) work(session, QsSiteSettings.Of(session.Site));
        });
        return true;
    }

    private static T* Block<T>(int count = 1) where T : unmanaged
    {
        return (T*)NativeArena.Alloc(sizeof(T) * Math.Max(1, count));
    }

    private static void PutIp(s_QS_IpAddress* pIp, string ip)
    {
        IPAddress address;
        byte[] octets = IPAddress.TryParse(ip, out address) ? address.GetAddressBytes() : new byte[4];
        for (int i = 0; i < 4; i++) pIp->aIp[12 + i] = octets[i];
    }

    private static string GetIp(s_QS_IpAddress* pIp)
    {
        return pIp->aIp[12] + "." + pIp->aIp[13] + "." + pIp->aIp[14] + "." + pIp->aIp[15];
    }

    #region time
    public static bool Settings_GetTimeSettings(void* p, TimeSettingsReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetTimeSettings* pInfo = Block<s_QS_MoreInfoGetTimeSettings>();
            pInfo->nLocalTime = site.LocalTime.Ticks;
            pInfo->nTimeZones = (uint)QsSiteSettings.TimeZones.Count;
            pInfo->pTimeZones = Block<s_QS_TimeZone>(QsSiteSettings.TimeZones.Count);
            for (int i = 0; i < QsSiteSettings.TimeZones.Count; i++)
            {
                pInfo->pTimeZones[i].szName = NativeArena.NewString(QsSiteSettings.TimeZones[i].Name);
                pInfo->pTimeZones[i].bDisableDaylightSavings = QsSiteSettings.TimeZones[i].NoDaylight ? 1 : 0;
                pInfo->pTimeZones[i].nTimeZoneID = QsSiteSettings.TimeZones[i].Id;
            }
            pInfo->nCurrentTimeZoneID = site.TimeZoneId;
            pInfo->bDaylightSavings = site.Daylight ? 1 : 0;
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>Sets the site's clock (nLocalTime DateTime ticks; 0 keeps it), its time zone (one of its list) and daylight saving (not in a zone without it).</summary>
    public static bool Settings_SetTimeSettings(void* p, long nLocalTime, int nTimeZoneID, bool bDaylightSavings, ResultReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            QsSiteSettings.TimeZoneEntry zone = QsSiteSettings.TimeZones.FirstOrDefault(z => z.Id == nTimeZoneID);
            if (zone == null || (zone.NoDaylight && bDaylightSavings)) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            if (nLocalTime != 0)
                site.ClockOffset = new DateTime(nLocalTime) - DateTime.Now;
            site.TimeZoneId = nTimeZoneID;
            site.Daylight = bDaylightSavings;
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region network
    private static s_QS_NetworkAdapter* NewAdapter(QsSiteSettings.Adapter a)
    {
        s_QS_NetworkAdapter* pAdapter = Block<s_QS_NetworkAdapter>();
        byte* b = (byte*)pAdapter;
        *(int*)b = sizeof(s_QS_NetworkAdapter);
        *(int*)(b + 4) = a.Dhcp ? 1 : 0;
        NativeArena.PutString(b + 8, a.Name, 256);
        PutIp(&pAdapter->iPAddr, a.Ip);
        PutIp(&pAdapter->iSubNetMask, a.Mask);
        PutIp(&pAdapter->iDefaultGateway, a.Gateway);
        return pAdapter;
    }

    /// <summary>The site's name (the computer's), the Nucleus address or DNS name, time synchronisation and the adapter in use.</summary>
    public static bool Settings_GetNetworkSettings(void* p, NetworkSettingsReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetNetworkSettings* pInfo = Block<s_QS_MoreInfoGetNetworkSettings>();
            s_QS_NetworkSettings* pSettings = &pInfo->networkSettings;
            pSettings->dwSize = sizeof(s_QS_NetworkSettings);
            NativeArena.PutString(pSettings->szComputerName, s.Site.Name, 256);
            pSettings->bMasterNucleusDnsUsed = site.UseDns ? 1 : 0;
            pSettings->bTimeSynchronization = site.SyncTime ? 1 : 0;
            PutIp(&pSettings->masterNucleusIP, site.NucleusIp);
            NativeArena.PutString(pSettings->szMasterNucleusDnsName, site.NucleusDns, 256);
            pSettings->pAdapter = site.Adapters.Count == 0 ? 0 : (int)NewAdapter(site.Adapters[site.CurrentAdapter]);
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    public static bool Settings_GetListOfNetworkAdapters(void* p, NetworkAdaptersReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetListOfNetworkAdapters* pInfo = Block<s_QS_MoreInfoGetListOfNetworkAdapters>();
            pInfo->nAdapters = (uint)site.Adapters.Count;
            pInfo->pAdapters = Block<s_QS_NetworkAdapter>(site.Adapters.Count);
            for (int i = 0; i < site.Adapters.Count; i++)
            {
                s_QS_NetworkAdapter* pAdapter = NewAdapter(site.Adapters[i]);
                pInfo->pAdapters[i] = *pAdapter;
                NativeArena.Free(pAdapter);
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>
    /// Writes the network settings (and, through the block at 824, the addresses of the adapter of that name):
    /// an empty name, a DNS name left empty while used, or a fixed address 0.0.0.0 answers eCQ_PARAMERROR.
    /// </summary>
    public static bool Settings_SetNetworkSettings(void* p, s_QS_NetworkSettings* pSettings, ResultReply reply)
    {
        string name = new string(pSettings->szComputerName), dns = new string(pSettings->szMasterNucleusDnsName), nucleusIp = GetIp(&pSettings->masterNucleusIP);
        bool useDns = pSettings->bMasterNucleusDnsUsed != 0, syncTime = pSettings->bTimeSynchronization != 0;
        s_QS_NetworkAdapter* pAdapter = (s_QS_NetworkAdapter*)pSettings->pAdapter;
        string adapterName = pAdapter == null ? null : new string((sbyte*)pAdapter + 8);
        bool dhcp = pAdapter != null && *(int*)((byte*)pAdapter + 4) != 0;
        string[] addresses = pAdapter == null ? null : new[] { GetIp(&pAdapter->iPAddr), GetIp(&pAdapter->iSubNetMask), GetIp(&pAdapter->iDefaultGateway) };
        return SiteSettingsRequest(p, (s, site) =>
        {
            QsSiteSettings.Adapter a = site.Adapters.FirstOrDefault(x => x.Name == adapterName);
            if (name.Trim().Length == 0 || (useDns && dns.Trim().Length == 0) || (a != null && !dhcp && addresses[0] == "0.0.0.0"))
            {
                reply(e_CQ_RESULT.eCQ_PARAMERROR);
                return;
            }
            s.Site.Name = name;
            site.UseDns = useDns;
            site.SyncTime = syncTime;
            site.NucleusIp = nucleusIp;
            site.NucleusDns = dns;
            if (a != null)
            {
                site.CurrentAdapter = site.Adapters.IndexOf(a);
                a.Dhcp = dhcp;
                a.Ip = addresses[0];
                a.Mask = addresses[1];
                a.Gateway = addresses[2];
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region language file (SELMEVIA)
    public static bool Settings_GetSELMEVIASettings(void* p, SelmeviaSettingsReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetSELMEVIASettings* pInfo = Block<s_QS_MoreInfoGetSELMEVIASettings>();
            pInfo->nFiles = (uint)QsSiteSettings.LanguageFiles.Count;
            pInfo->pszFiles = (sbyte**)NativeArena.Alloc(sizeof(sbyte*) * Math.Max(1, QsSiteSettings.LanguageFiles.Count));
            for (int i = 0; i < QsSiteSettings.LanguageFiles.Count; i++)
                pInfo->pszFiles[i] = NativeArena.NewString(QsSiteSettings.LanguageFiles[i]);
            pInfo->nSelected = site.LanguageFile;
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>Picks the language file by its index in the list; an index outside it answers eCQ_PARAMERROR.</summary>
    public static bool Settings_SetSELMEVIASettings(void* p, int nSelected, ResultReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            if (nSelected < 0 || nSelected >= QsSiteSettings.LanguageFiles.Count) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            site.LanguageFile = nSelected;
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region cluster sets
    public static bool Settings_GetClusterSettings(void* p, ClusterSettingsReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetClusterSettings* pInfo = Block<s_QS_MoreInfoGetClusterSettings>();
            pInfo->nCollections = (uint)site.Collections.Count;
            pInfo->pCollections = Block<s_QS_ClusterCollection>(site.Collections.Count);
            for (int i = 0; i < site.Collections.Count; i++)
            {
                pInfo->pCollections[i].Identifier.nId = site.Collections[i].Id;
                NativeArena.PutString(pInfo->pCollections[i].Name, site.Collections[i].Name, 256);
                pInfo->pCollections[i].bWorking = site.Collections[i].Working ? 1 : 0;
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>
    /// Adds a cluster set (a new number, after the highest), deletes one, or changes it: its name (UpdateMask 2) or
    /// makes it the working set (UpdateMask 1). An unknown set answers eCQ_NOT_FOUND, an empty or taken name
    /// eCQ_PARAMERROR.
    /// </summary>
    public static bool Settings_SetClusterCollection(void* p, s_QS_UpdateClusterCollection* pUpdate, e_QS_SetRequest eRequest, ResultReply reply)
    {
        string name = new string(pUpdate->Name).Trim();
        uint nId = pUpdate->Identifier.nId, nMask = pUpdate->UpdateMask;
        return SiteSettingsRequest(p, (s, site) =>
        {
            QsSiteSettings.ClusterCollection c = site.Collections.FirstOrDefault(x => x.Id == nId);
            if (eRequest == e_QS_SetRequest.eQS_SetRequest_Add)
                c = new QsSiteSettings.ClusterCollection { Id = site.Collections.Select(x => x.Id).DefaultIfEmpty(0u).Max() + 1 };
            else if (c == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            if ((nMask & 2) != 0 && eRequest != e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord
                && (name.Length == 0 || site.Collections.Any(x => x != c && x.Name == name))) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            if (eRequest == e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord)
                site.Collections.Remove(c);
            else if (eRequest == e_QS_SetRequest.eQS_SetRequest_Add)
                site.Collections.Add(c);
            if ((nMask & 2) != 0)
                c.Name = name;
            if ((nMask & 1) != 0)
                site.Collections.ForEach(x => x.Working = x == c);
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region authorization groups
    public static bool Settings_GetListOfGroups(void* p, GroupsReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetListOfGroups* pInfo = Block<s_QS_MoreInfoGetListOfGroups>();
            pInfo->nGroups = (uint)site.Groups.Count;
            pInfo->pGroups = Block<s_QS_GroupSettings>(site.Groups.Count);
            for (int i = 0; i < site.Groups.Count; i++)
            {
                pInfo->pGroups[i].iGroupNr = site.Groups[i].Nr;
                pInfo->pGroups[i].rxSiteID.part1 = s.Site.Part1;
                pInfo->pGroups[i].rxSiteID.part2 = s.Site.Part2;
                NativeArena.PutString(pInfo->pGroups[i].GroupName1.szName, site.Groups[i].Name, 64);
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>Each action the system knows, and whether the group may do it; an unknown group answers eCQ_NOT_FOUND.</summary>
    public static bool Settings_GetGroupAuthorization(void* p, s_QS_GroupID groupID, GroupAuthorizationReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            QsSiteSettings.AuthorizationGroup g = site.Groups.FirstOrDefault(x => x.Nr == groupID.iGroupNr);
            if (g == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null); return; }
            int[] actions = QsSiteSettings.Actions.Keys.ToArray();
            s_QS_MoreInfoGetGroupAuthorization* pInfo = Block<s_QS_MoreInfoGetGroupAuthorization>();
            pInfo->groupID = groupID;
            pInfo->nActions = (uint)actions.Length;
            pInfo->pActions = Block<s_QS_GroupAction>(actions.Length);
            for (int i = 0; i < actions.Length; i++)
            {
                pInfo->pActions[i].eActionType = actions[i];
                pInfo->pActions[i].bIsActive = g.Actions.Contains(actions[i]) ? 1 : 0;
                NativeArena.PutString(pInfo->pActions[i].szName, QsSiteSettings.Actions[actions[i]], 64);
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>Writes what each listed group may do; an unknown group answers eCQ_NOT_FOUND and nothing is written.</summary>
    public static bool Settings_SetGroupsAuthorization(void* p, s_QS_MoreInfoGetGroupAuthorization[] aGroups, ResultReply reply)
    {
        var groups = aGroups.Select(g => new { g.groupID.iGroupNr, Actions = Enumerable.Range(0, (int)g.nActions).Where(i => g.pActions[i].bIsActive != 0).Select(i => g.pActions[i].eActionType).ToList() }).ToList();
        return SiteSettingsRequest(p, (s, site) =>
        {
            if (groups.Any(g => site.Groups.All(x => x.Nr != g.iGroupNr))) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            foreach (var g in groups)
                site.Groups.First(x => x.Nr == g.iGroupNr).Actions = new System.Collections.Generic.HashSet<int>(g.Actions);
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region VMC configuration
    public static bool Settings_GetVmcConfiguration(void* p, VmcConfigurationReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetVmcConfiguration* pInfo = Block<s_QS_MoreInfoGetVmcConfiguration>();
            pInfo->szXMLVmcConfiguration = NativeArena.NewString(site.VmcConfigurationXml);
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>Stores the VMC configuration document; text that is not XML answers eCQ_PARAMERROR.</summary>
    public static bool Settings_SetVmcConfiguration(void* p, string xml, ResultReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            try { new XmlDocument().LoadXml(xml); }
            catch (XmlException) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            site.VmcConfigurationXml = xml;
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region controls
    public static bool Settings_GetListOfControlDrivers(void* p, ControlDriversReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetListOfControlDrivers* pInfo = Block<s_QS_MoreInfoGetListOfControlDrivers>();
            pInfo->nDrivers = (uint)QsSiteSettings.Drivers.Count;
            pInfo->pDrivers = Block<s_QS_ControlDriver>(QsSiteSettings.Drivers.Count);
            for (int i = 0; i < QsSiteSettings.Drivers.Count; i++)
            {
                NativeArena.PutString(pInfo->pDrivers[i].szName, QsSiteSettings.Drivers[i].Name, 64);
                pInfo->pDrivers[i].iHardwareCapabilities = QsSiteSettings.Drivers[i].Capabilities;
                pInfo->pDrivers[i].eControlType = (e_QS_ControlType)QsSiteSettings.Drivers[i].Type;
                pInfo->pDrivers[i].nVersion = QsSiteSettings.Drivers[i].Version;
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    public static bool Settings_GetListOfControls(void* p, ControlsReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetListOfControls* pInfo = Block<s_QS_MoreInfoGetListOfControls>();
            pInfo->nControls = (uint)site.Controls.Count;
            pInfo->pControls = Block<s_QS_ControlSettings>(site.Controls.Count);
            for (int i = 0; i < site.Controls.Count; i++)
            {
                QsSiteSettings.Control c = site.Controls[i];
                QsSiteSettings.ControlDriver d = QsSiteSettings.Drivers.FirstOrDefault(x => x.Name == c.Name);
                s_QS_ControlSettings* pControl = pInfo->pControls + i;
                NativeArena.PutString(pControl->szName, c.Name, 256);
                pControl->eControlType = d == null ? 0 : (e_QS_ControlType)d.Type;
                pControl->nVersion = d == null ? 0 : d.Version;
                pControl->bAutoStart = c.AutoStart ? 1 : 0;
                pControl->nBaudRate = c.BaudRate;
                pControl->nComPort = c.ComPort;
                pControl->nAddress = c.Address;
                PutIp(&pControl->ip, c.Ip);
                pControl->nPort = c.Port;
                pControl->nInterface = c.Interface;
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>
    /// Adds, changes or deletes an installed control, named by its driver: a driver the site lacks, a second
    /// control of one driver, a network client without an address or a network control without a port answers
    /// eCQ_PARAMERROR; changing or deleting a control that is not installed answers eCQ_NOT_FOUND.
    /// </summary>
    public static bool Settings_SetControlSettings(void* p, s_QS_ControlSettings* pControl, e_QS_SetRequest eRequest, ResultReply reply)
    {
        s_QS_ControlSettings control = *pControl;
        string name = new string(pControl->szName), ip = GetIp(&pControl->ip);
        return SiteSettingsRequest(p, (s, site) =>
        {
            QsSiteSettings.Control c = site.Controls.FirstOrDefault(x => x.Name == name);
            bool bAdd = eRequest == e_QS_SetRequest.eQS_SetRequest_Add;
            if ((c == null) != bAdd) { reply(bAdd ? e_CQ_RESULT.eCQ_PARAMERROR : e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            if (eRequest == e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord)
            {
                site.Controls.Remove(c);
                reply(e_CQ_RESULT.eCQ_SUCCEED);
                return;
            }
            bool bNetwork = control.nInterface > 1;
            if (QsSiteSettings.Drivers.All(x => x.Name != name) || (bNetwork && control.nPort == 0) || (control.nInterface == 2 && ip == "0.0.0.0"))
            {
                reply(e_CQ_RESULT.eCQ_PARAMERROR);
                return;
            }
            if (bAdd)
                site.Controls.Add(c = new QsSiteSettings.Control { Name = name });
            c.Interface = control.nInterface;
            c.BaudRate = control.nBaudRate;
            c.ComPort = control.nComPort;
            c.Address = control.nAddress;
            c.Ip = ip;
            c.Port = control.nPort;
            c.AutoStart = control.bAutoStart != 0;
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }
    #endregion

    #region schedules
    public static bool Settings_GetListOfSchedules(void* p, SchedulesReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetListOfSchedules* pInfo = Block<s_QS_MoreInfoGetListOfSchedules>();
            pInfo->pSchedules = Block<s_QS_List>();
            pInfo->pMacros = Block<s_QS_List>();
            foreach (QsSiteSettings.Schedule x in site.Schedules)
            {
                s_QS_Schedule schedule = default(s_QS_Schedule);
                schedule.nScheduleID = x.Id;
                NativeArena.PutString(schedule.szMacroName, x.Macro, 64);
                schedule.eType = (e_QS_SchedulerType)x.Type;
                schedule.nData = x.Data;
                schedule.activationTime.wWeek = x.Week;
                *(long*)&schedule.activationTime = x.From.Ticks;
                *(long*)&schedule.activationTime.wMonth = x.To.Ticks;
                schedule.nDates = (uint)Math.Min(16, x.Dates.Count);
                for (int i = 0; i < schedule.nDates; i++) schedule.aDates[i] = x.Dates[i].Ticks;
                QsList.Add(pInfo->pSchedules, &schedule, sizeof(s_QS_Schedule));
            }
            foreach (s_QS_MacroInformation m in MacroInformation(s.Site))
            {
                s_QS_MacroInformation macro = m;
                QsList.Add(pInfo->pMacros, &macro, sizeof(s_QS_MacroInformation));
            }
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>
    /// Adds (a new ID), changes or deletes (by ID) a schedule: a macro the site lacks, or neither weekdays nor
    /// dates, answers eCQ_PARAMERROR; an unknown ID eCQ_NOT_FOUND.
    /// </summary>
    public static bool Settings_SetSchedule(void* p, s_QS_Schedule* pSchedule, e_QS_SetRequest eRequest, ResultReply reply)
    {
        s_QS_Schedule schedule = *pSchedule;
        string macro = new string(pSchedule->szMacroName);
        TimeSpan from = new TimeSpan(*(long*)&pSchedule->activationTime % TimeSpan.TicksPerDay), to = new TimeSpan(*(long*)&pSchedule->activationTime.wMonth % TimeSpan.TicksPerDay);
        var dates = Enumerable.Range(0, (int)Math.Min(16, pSchedule->nDates)).Select(i => new DateTime(pSchedule->aDates[i])).ToList();
        return SiteSettingsRequest(p, (s, site) =>
        {
            QsSiteSettings.Schedule x = site.Schedules.FirstOrDefault(y => y.Id == schedule.nScheduleID);
            if (eRequest != e_QS_SetRequest.eQS_SetRequest_Add && x == null) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            if (eRequest == e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord)
            {
                site.Schedules.Remove(x);
                reply(e_CQ_RESULT.eCQ_SUCCEED);
                return;
            }
            if (!HasMacro(s.Site, macro) || (schedule.activationTime.wWeek == 0 && schedule.nDates == 0))
            {
                reply(e_CQ_RESULT.eCQ_PARAMERROR);
                return;
            }
            if (eRequest == e_QS_SetRequest.eQS_SetRequest_Add)
                site.Schedules.Add(x = new QsSiteSettings.Schedule { Id = site.Schedules.Select(y => y.Id).DefaultIfEmpty(0u).Max() + 1 });
            x.Macro = macro;
            x.Type = (int)schedule.eType;
            x.Data = schedule.nData;
            x.Week = schedule.activationTime.wWeek;
            x.From = from;
            x.To = to;
            x.Dates = dates;
            reply(e_CQ_RESULT.eCQ_SUCCEED);
        }, r => reply(r));
    }

    public static bool Settings_GetSchedulerState(void* p, SchedulerStateReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            s_QS_MoreInfoGetSchedulerState* pInfo = Block<s_QS_MoreInfoGetSchedulerState>();
            pInfo->eState = (e_QS_SchedulerState)site.SchedulerState;
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }

    /// <summary>Enables, suspends or disables the scheduler; the state it has then comes as the scheduler's status event.</summary>
    public static bool Settings_SetSchedulerState(void* p, e_QS_SchedulerState eState, ResultReply reply, SchedulerStatusEvent statusEvent)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            if (!Enum.IsDefined(typeof(e_QS_SchedulerState), eState)) { reply(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            site.SchedulerState = (int)eState;
            reply(e_CQ_RESULT.eCQ_SUCCEED);
            s_QS_MoreInfoSchedulerStatus status;
            status.eState = eState;
            statusEvent(e_CQ_RESULT.eCQ_SUCCEED, &status);
        }, r => reply(r));
    }
    #endregion

    /// <summary>The sites a settings dialog can pick among: the Nucleus and every site.</summary>
    public static bool Settings_GetListOfSites(void* p, ListOfSitesReply reply)
    {
        return SiteSettingsRequest(p, (s, site) =>
        {
            var sites = new[] { QsSystem.Nucleus }.Concat(QsSystem.Sites).ToList();
            s_QS_MoreInfoGetListOfSites* pInfo = Block<s_QS_MoreInfoGetListOfSites>();
            pInfo->numSites = (uint)sites.Count;
            pInfo->pSites = Block<s_QS_Site>(sites.Count);
            for (int i = 0; i < sites.Count; i++)
                PutSiteRecord(pInfo->pSites + i, sites[i]);
            reply(e_CQ_RESULT.eCQ_SUCCEED, pInfo);
        }, r => reply(r, null));
    }
}

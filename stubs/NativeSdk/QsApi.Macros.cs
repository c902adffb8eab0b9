using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

// Stand-in for the native SDK's macro requests: the list of a site's macros, one macro with its
// commands, and adding, changing or deleting one (see QsApi.cs). The macros are the <Macro>
// elements of each site in SdkSystem.xml, kept in memory as native records (s_QS_Macro with its
// commands' data blocks, at the offsets that 024's macro code reads and writes).
public static unsafe partial class QsApi
{
    public delegate void MacroListReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfMacros* pMoreInfo);
    public delegate void MacroReply(e_CQ_RESULT result, s_QS_MoreInfoGetMacro* pMoreInfo);

    private const int DisplayOnMonitorSize = 1460;
    private static readonly object s_macrosLock = new object();
    private static Dictionary<QsSystem.QsSite, List<IntPtr>> s_macros;

    /// <summary>The site's macros, read from SdkSystem.xml the first time.</summary>
    private static List<IntPtr> SiteMacros(QsSystem.QsSite site)
    {
        lock (s_macrosLock)
        {
            if (s_macros == null)
            {
                s_macros = new Dictionary<QsSystem.QsSite, List<IntPtr>>();
                string path = Environment.GetEnvironmentVariable("NATIVESDK_SYSTEM");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetDirectoryName(new Uri(typeof(QsSystem).Assembly.CodeBase).LocalPath), "SdkSystem.xml");
                foreach (XElement e in XDocument.Load(path).Root.Elements("Site"))
                {
                    QsSystem.QsSite s = QsSystem.FindSite((int)e.Attribute("type"), (int)e.Attribute("part1"), (int)e.Attribute("part2"));
                    s_macros[s] = e.Elements("Macro").Select(m => (IntPtr)ReadMacro(s, m)).ToList();
                }
            }
            List<IntPtr> list;
            if (!s_macros.TryGetValue(site, out list))
                s_macros[site] = list = new List<IntPtr>();
            return list;
        }
    }

    private static int DataSize(e_QS_MacroCmdType eType)
    {
        switch (eType)
        {
            case e_QS_MacroCmdType.QS_MACROCMD_PAUSE: return 4;
            case e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR:
            case e_QS_MacroCmdType.QS_MACROCMD_RECORD: return 32;
            case e_QS_MacroCmdType.QS_MACROCMD_PRESET:
            case e_QS_MacroCmdType.QS_MACROCMD_AUXILIARY: return 820;
            case e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR: return 836;
            default: return 0;
        }
    }

    /// <summary>A copy of the macro's record, with or without its commands (their data blocks copied too).</summary>
    private static s_QS_Macro* CopyMacro(s_QS_Macro* pSource, s_QS_Macro* pTarget, bool bCommands)
    {
        *pTarget = *pSource;
        pTarget->pCommands = null;
        if (!bCommands || pSource->nCommands <= 0)
        {
            pTarget->nCommands = bCommands ? 0 : pSource->nCommands;
            return pTarget;
        }
        pTarget->pCommands = (s_QS_MacroCmd*)NativeArena.Alloc(sizeof(s_QS_MacroCmd) * pSource->nCommands);
        for (int i = 0; i < pSource->nCommands; i++)
        {
            s_QS_MacroCmd* src = pSource->pCommands + i, dst = pTarget->pCommands + i;
            dst->eType = src->eType;
            int nSize = DataSize(src->eType);
            if (nSize == 0 || src->pData == 0)
                continue;
            byte* pData = (byte*)NativeArena.Alloc(nSize);
            Buffer.MemoryCopy((void*)src->pData, pData, nSize, nSize);
            if (nSize == 32 && *(int*)(pData + 8) != 0)
            {
                int nBytes = *(int*)(pData + 4) * DisplayOnMonitorSize;
                byte* pDevices = (byte*)NativeArena.Alloc(nBytes);
                Buffer.MemoryCopy((void*)*(int*)(pData + 8), pDevices, nBytes, nBytes);
                *(int*)(pData + 8) = (int)pDevices;
            }
            dst->pData = (int)pData;
        }
        return pTarget;
    }

    /// <summary>Releases the commands of a macro record (and their data blocks); the record itself stays.</summary>
    public static void Macro_FreeCommands(s_QS_Macro* pMacro)
    {
        for (int i = 0; i < pMacro->nCommands && pMacro->pCommands != null; i++)
        {
            byte* pData = (byte*)pMacro->pCommands[i].pData;
            if (pData != null && DataSize(pMacro->pCommands[i].eType) == 32)
                NativeArena.Free((void*)*(int*)(pData + 8));
            NativeArena.Free(pData);
        }
        NativeArena.Free(pMacro->pCommands);
        pMacro->pCommands = null;
        pMacro->nCommands = 0;
    }

    public static void Macros_FreeList(s_QS_MoreInfoGetListOfMacros* pMoreInfo)
    {
        if (pMoreInfo == null) return;
        NativeArena.Free(pMoreInfo->pMacros);
        NativeArena.Free(pMoreInfo);
    }

    public static void Macros_Free(s_QS_MoreInfoGetMacro* pMoreInfo)
    {
        if (pMoreInfo == null) return;
        Macro_FreeCommands(&pMoreInfo->macro);
        NativeArena.Free(pMoreInfo);
    }

    /// <summary>Runs the request on the worker thread once the user and the site are known (else eCQ_NOTAUTHORIZED / eCQ_NOT_FOUND).</summary>
    private static bool MacroRequest(void* pRecorder, s_QS_SiteAddress* pSite, Action<e_CQ_RESULT> fail, Action<List<IntPtr>> work)
    {
        if (pRecorder == null || pSite == null) return false;
        var recorder = new RecorderCheck(pRecorder);
        s_QS_SiteAddress site = *pSite;
        QsSystem.Post(() =>
        {
            QsSystem.QsSite s = QsSystem.FindSite((int)site.eSiteType, site.SiteID.part1, site.SiteID.part2);
            if (!recorder.LoggedIn) fail(e_CQ_RESULT.eCQ_NOTAUTHORIZED);
            else if (s == null) fail(e_CQ_RESULT.eCQ_NOT_FOUND);
            else
            {
                List<IntPtr> macros = SiteMacros(s);
                lock (macros) work(macros);
            }
        });
        return true;
    }

    private static int FindMacro(List<IntPtr> macros, string name)
    {
        return macros.FindIndex(p => new string(((s_QS_Macro*)p.ToPointer())->szName) == name);
    }

    /// <summary>The site's macros, without their commands.</summary>
    public static bool Macros_GetList(void* pRecorder, s_QS_SiteAddress* pSite, MacroListReply reply)
    {
        return MacroRequest(pRecorder, pSite, r => reply(r, null), macros =>
        {
            var pInfo = (s_QS_MoreInfoGetListOfMacros*)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetListOfMacros));
            pInfo->nMacros = macros.Count;
            pInfo->pMacros = (s_QS_Macro*)NativeArena.Alloc(sizeof(s_QS_Macro) * macros.Count);
            for (int i = 0; i < macros.Count; i++)
                CopyMacro((s_QS_Macro*)macros[i].ToPointer(), pInfo->pMacros + i, false);
            reply(e_CQ_RESULT.isS_OK, pInfo);
        });
    }

    /// <summary>One macro of the site with its commands; an unknown name answers eCQ_NOT_FOUND.</summary>
    public static bool Macros_Get(void* pRecorder, s_QS_SiteAddress* pSite, string name, MacroReply reply)
    {
        return MacroRequest(pRecorder, pSite, r => reply(r, null), macros =>
        {
            int i = FindMacro(macros, name);
            if (i < 0) { reply(e_CQ_RESULT.eCQ_NOT_FOUND, null); return; }
            var pInfo = (s_QS_MoreInfoGetMacro*)NativeArena.Alloc(sizeof(s_QS_MoreInfoGetMacro));
            CopyMacro((s_QS_Macro*)macros[i].ToPointer(), &pInfo->macro, true);
            reply(e_CQ_RESULT.isS_OK, pInfo);
        });
    }

    /// <summary>
    /// Adds, changes or deletes the macro of that name (a copy of the record is taken at once).
    /// Adding a name that the site has answers eCQ_NOT_VALID; changing or deleting one it has not,
    /// eCQ_NOT_FOUND; a macro with no name or no command, eCQ_PARAMERROR.
    /// </summary>
    public static bool Macros_Set(void* pRecorder, s_QS_SiteAddress* pSite, s_QS_Macro* pMacro, e_QS_SetRequest eRequest, ResultReply reply)
    {
        if (pMacro == null) return false;
        var pCopy = (s_QS_Macro*)NativeArena.Alloc(sizeof(s_QS_Macro));
        CopyMacro(pMacro, pCopy, true);
        string name = new string(pCopy->szName);
        Action<e_CQ_RESULT> answer = r =>
        {
            if (r != e_CQ_RESULT.isS_OK) { Macro_FreeCommands(pCopy); NativeArena.Free(pCopy); }
            reply(r);
        };
        return MacroRequest(pRecorder, pSite, answer, macros =>
        {
            int i = FindMacro(macros, name);
            bool bDelete = eRequest == e_QS_SetRequest.CQ_QS_SetRequest_DeletionOfCurrentRecord;
            if (eRequest == e_QS_SetRequest.eQS_SetRequest_Add ? i >= 0 : i < 0) { answer(i >= 0 ? e_CQ_RESULT.eCQ_NOT_VALID : e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            if (!bDelete && (name.Trim().Length == 0 || pCopy->nCommands == 0)) { answer(e_CQ_RESULT.eCQ_PARAMERROR); return; }
            if (i >= 0)
            {
                Macro_FreeCommands((s_QS_Macro*)macros[i].ToPointer());
                NativeArena.Free(macros[i].ToPointer());
                macros.RemoveAt(i);
            }
            if (bDelete) { Macro_FreeCommands(pCopy); NativeArena.Free(pCopy); }
            else macros.Insert(i < 0 ? macros.Count : i, (IntPtr)pCopy);
            reply(e_CQ_RESULT.isS_OK);
        });
    }

    /// <summary>
    /// The site's macros as the scheduler lists them: name, description, and whether the macro asks
    /// before it runs (it shows on the related monitors, which the site must name).
    /// </summary>
    internal static List<s_QS_MacroInformation> MacroInformation(QsSystem.QsSite site)
    {
        var list = new List<s_QS_MacroInformation>();
        List<IntPtr> macros = SiteMacros(site);
        lock (macros)
            foreach (IntPtr p in macros)
            {
                s_QS_Macro* pMacro = (s_QS_Macro*)p.ToPointer();
                s_QS_MacroInformation info = default(s_QS_MacroInformation);
                NativeArena.PutString(info.szName, new string(pMacro->szName), 64);
                NativeArena.PutString(info.szDescription, new string(pMacro->szDescription), 256);
                info.bAskLaunch = UsesRelatedMonitors(pMacro) ? 1 : 0;
                list.Add(info);
            }
        return list;
    }

    internal static bool HasMacro(QsSystem.QsSite site, string name)
    {
        List<IntPtr> macros = SiteMacros(site);
        lock (macros) return FindMacro(macros, name) >= 0;
    }

    /// <summary>A display device or a text with no monitor (device ID 0) shows on the related monitors.</summary>
    private static bool UsesRelatedMonitors(s_QS_Macro* pMacro)
    {
        for (int i = 0; i < pMacro->nCommands; i++)
        {
            byte* pData = (byte*)pMacro->pCommands[i].pData;
            if (pData == null)
                continue;
            int nSize = DataSize(pMacro->pCommands[i].eType);
            if (nSize == 836 && *(int*)(pData + 288 + 16) == 0)
                return true;
            for (int d = 0; nSize == 32 && d < *(int*)(pData + 4); d++)
                if (*(int*)((byte*)*(int*)(pData + 8) + d * DisplayOnMonitorSize + 1128 + 16) == 0)
                    return true;
        }
        return false;
    }

    #region the macros of SdkSystem.xml
    private static void PutSiteBlock(byte* p, QsSystem.QsSite site)
    {
        *(int*)p = site.Type;
        *(int*)(p + 4) = site.Part1;
        *(int*)(p + 8) = site.Part2;
        byte[] ip = IPAddress.Parse(site.Ip).GetAddressBytes();
        for (int i = 0; i < ip.Length; i++) p[12 + i] = ip[i];
        NativeArena.PutString(p + 28, site.Name, 256);
    }

    private static void PutDeviceAndName(byte* p, QsSystem.Device dev)
    {
        PutDevice((s_QS_DeviceAddress*)p, dev);
        NativeArena.PutString(p + 20, dev.Name, 256);
    }

    private static QsSystem.Device XmlDevice(QsSystem.QsSite site, XElement e, string siteAttribute, string idAttribute, int type)
    {
        int part1 = (int?)e.Attribute(siteAttribute) ?? site.Part1;
        return QsSystem.Sites.First(s => s.Part1 == part1).Devices.First(d => d.Type == type && d.Id == (int)e.Attribute(idAttribute));
    }

    /// <summary>
    /// A native macro record from a <Macro> element: Pause (duration in ms), Display (camera, monitor
    /// or none for the related monitors, rect, duration in s), Text (monitor, rect, text, duration in s).
    /// </summary>
    private static s_QS_Macro* ReadMacro(QsSystem.QsSite site, XElement e)
    {
        var pMacro = (s_QS_Macro*)NativeArena.Alloc(sizeof(s_QS_Macro));
        *(int*)pMacro = 352;
        NativeArena.PutString(pMacro->szName, (string)e.Attribute("name"), 32);
        NativeArena.PutString(pMacro->szDescription, (string)e.Attribute("description"), 256);
        NativeArena.PutString(pMacro->szUserName, (string)e.Attribute("user"), 32);
        pMacro->nPriority = (int?)e.Attribute("priority") ?? 1;
        List<XElement> commands = e.Elements().ToList();
        pMacro->nCommands = commands.Count;
        pMacro->pCommands = (s_QS_MacroCmd*)NativeArena.Alloc(sizeof(s_QS_MacroCmd) * commands.Count);
        for (int i = 0; i < commands.Count; i++)
        {
            XElement c = commands[i];
            s_QS_MacroCmd* pCmd = pMacro->pCommands + i;
            pCmd->eType = c.Name == "Pause" ? e_QS_MacroCmdType.QS_MACROCMD_PAUSE
                : c.Name == "Display" ? e_QS_MacroCmdType.QS_MACROCMD_DISPLAY_ON_MONITOR : e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR;
            byte* pData = (byte*)NativeArena.Alloc(DataSize(pCmd->eType));
            pCmd->pData = (int)pData;
            *(int*)pData = (int)c.Attribute("duration");
            if (pCmd->eType == e_QS_MacroCmdType.QS_MACROCMD_PAUSE)
                continue;
            QsSystem.Device monitor = c.Attribute("monitor") == null ? null : XmlDevice(site, c, "monitorSite", "monitor", (int)e_QS_DeviceType.QS_DEVICE_MONITOR);
            if (pCmd->eType == e_QS_MacroCmdType.QS_MACROCMD_DISPLAYTEXT_ON_MONITOR)
            {
                PutSiteBlock(pData + 4, monitor.Site);
                PutDeviceAndName(pData + 288, monitor);
                *(int*)(pData + 564) = (int)c.Attribute("rect");
                NativeArena.PutString(pData + 568, (string)c.Attribute("text"), 256);
                continue;
            }
            QsSystem.Device camera = XmlDevice(site, c, "cameraSite", "camera", 1);
            byte* pDisplay = (byte*)NativeArena.Alloc(DisplayOnMonitorSize);
            *(int*)(pData + 4) = 1;
            *(int*)(pData + 8) = (int)pDisplay;
            PutSiteBlock(pDisplay, camera.Site);
            PutDeviceAndName(pDisplay + 284, camera);
            if (monitor != null)
            {
                PutSiteBlock(pDisplay + 844, monitor.Site);
                PutDeviceAndName(pDisplay + 1128, monitor);
            }
            *(int*)(pDisplay + 1404) = (int)c.Attribute("rect");
        }
        return pMacro;
    }
    #endregion
}

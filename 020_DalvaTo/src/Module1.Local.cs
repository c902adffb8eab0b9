using System;
using System.Net;
using System.Text;
using DalvaTo;

/// <summary>
/// The Module1 functions that DalvaTo's own classes call outside the native callback glue: IP text
/// buffers, logging, and the native objects' accessors and releases, which go to the SDK.
/// </summary>
internal static unsafe partial class Module1
{
    // IP addresses are kept as zero-terminated dotted text in fixed buffers.
    internal static IPAddress mtm(byte* pBuf, int bufSize)
    {
        int n = 0;
        while (n < bufSize && pBuf[n] != 0) n++;
        IPAddress ip;
        return IPAddress.TryParse(Encoding.ASCII.GetString(pBuf, n), out ip) ? ip : IPAddress.None;
    }

    internal static void mtn(IPAddress ip, byte* pBuf, int bufSize)
    {
        byte[] text = Encoding.ASCII.GetBytes(ip == null ? "" : ip.ToString());
        for (int i = 0; i < bufSize; i++)
            pBuf[i] = i < text.Length && i < bufSize - 1 ? text[i] : (byte)0;
    }

    internal static void ODS_BASIC(uint level, string message, uint searchLevel, uint classId, int traceFlags, sbyte* systemId)
    {
        QsLog.Write(level, message, searchLevel, classId, traceFlags, systemId == null ? null : new string(systemId));
    }

    // The LorraVel form of the call: the system ID given as a number (0 for none).
    internal static void ODS_BASIC(uint level, string message, uint searchLevel, uint classId, int traceFlags, int systemId)
    {
        QsLog.Write(level, message, searchLevel, classId, traceFlags, systemId == 0 ? null : systemId.ToString());
    }

    // Tree items.
    internal static CqxDeviceItem* mup(CvnDeviceTreeItem item)
    {
        return (CqxDeviceItem*)item.GetItemPtr();
    }

    internal static bool ouo(CqxDeviceItem* p) { return ((CxTreeItem*)p)->m_isPtz != 0; }
    internal static bool oui(CqxDeviceItem* p) { return ((CxTreeItem*)p)->m_isViewing != 0; }
    internal static bool ouk(CqxDeviceItem* p) { return ((CxTreeItem*)p)->m_isDeviceConnected != 0; }
    internal static bool oum(CqxDeviceItem* p) { return ((CxTreeItem*)p)->m_isActive != 0; }

    internal static void oss(CqxMapItem* p, int bitmapState) { }

    // Releases of native objects.
    internal static void mad(CqxiDatabase* p) { QsApi.Release(p); }
    internal static void mrt(CqiSite* p) { QsApi.Release(p); }
    internal static void njc(CqxiReport* p) { QsApi.Release(p); }
    internal static void mxt(CqiCluster* p) { QsApi.Release(p); }
    internal static void mdj(CqiGettingStatus* p) { QsApi.Release(p); }

    // Database.
    internal static e_QS_SiteType ntw(CqxDatabase* p) { return p->assistantSite.eSiteType; }
    internal static void ntq(CqxDatabase* p, e_QS_SiteType type) { p->assistantSite.eSiteType = type; }
    internal static s_QS_SiteID* ntx(CqxDatabase* p) { return &p->assistantSite.SiteID; }
    internal static s_QS_DBInformation* nua(CqxDatabase* p) { return &p->dbInfo; }

    // Playback.
    internal static e_QS_SiteType oia(CqxPlayback* p) { return p->dbSite.eSiteType; }
    internal static s_QS_SiteID* oib(CqxPlayback* p) { return &p->dbSite.SiteID; }
    internal static s_QS_DBInformation* oif(CqxPlayback* p) { return &p->dbInfo; }
    internal static s_QS_Time* oig(CqxPlayback* p) { return &p->initTime; }
    internal static PlaybackCurrentState oka(CqxPlayback* p) { return (PlaybackCurrentState)p->eState; }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

// Stand-in for the native SDK's receiver (RX) side: the Nucleus keeps what each monitor of a receiver
// site shows (per rectangle: the source camera, quality, text and mask, and into how many rectangles
// the monitor is split), answers the VMC's display requests through their reply delegates, and raises
// the receiver messages to the recorder listener of the PC-RX that registered for that site. A
// rectangle is e_QS_MonitorRect: the mode in the high 16 bits, the rectangle (0 the whole monitor,
// 1..64 row by row) in the low 16 bits; the stand-in keeps the mode as it is given.
public static unsafe partial class QsApi
{
    public delegate void RecorderMessage(e_QS eMessage, e_QS_RESULT eResult, void* pMoreInfo);
    public delegate void ListOfConnectionsReply(e_CQ_RESULT result, s_QS_MoreInfoGetListOfConnections* pMoreInfo);

    private const int QS_DEVICE_CAMERA = 1;

    private sealed class RxRect
    {
        public QsSystem.Device Source;
        public uint Quality, StreamMode;
        public string Text;
        public bool Masked;
    }

    private sealed class RxMonitor
    {
        public uint Mode, NumberOfRects = 1;
        public readonly RxRect[] Rects = new RxRect[65];
    }

    private static readonly Dictionary<QsSystem.Device, RxMonitor> s_rxMonitors = new Dictionary<QsSystem.Device, RxMonitor>();
    private static readonly Dictionary<QsSystem.QsSite, RecorderState> s_receivers = new Dictionary<QsSystem.QsSite, RecorderState>();

    /// <summary>
    /// Connects to the Nucleus as CqRecorder_Initialize does, and then registers the recorder as the
    /// receiver (PC-RX) of the first receiver site that has none: the listener hears
    /// QS_MSG_REGISTER_RX and, on success, QS_MSG_GET_VMC_CONFIGURATION with the site's monitors, and
    /// afterwards the display messages of that site's monitors.
    /// </summary>
    public static bool CqRecorder_Initialize(CqRecorder* p, string appName, string ipMe, string ipNucleus, QsResultReply reply, RecorderMessage listener)
    {
        RecorderState state = CqRecorder_GetState(p);
        if (state == null) return false;
        state.Listener = listener;
        return CqRecorder_Initialize(p, appName, ipMe, ipNucleus, result =>
        {
            reply(result);
            if (result == e_QS_RESULT.QS_SUCCESS && listener != null)
                RegisterRx(state);
        });
    }

    private static void RegisterRx(RecorderState state)
    {
        QsSystem.QsSite site;
        lock (s_receivers)
        {
            site = QsSystem.Sites.FirstOrDefault(s => s.Type == (int)e_QS_SiteType.QS_MONITOR && !s_receivers.ContainsKey(s));
            if (site != null) s_receivers[site] = state;
        }
        if (site == null)
        {
            state.Listener(e_QS.QS_MSG_REGISTER_RX, e_QS_RESULT.QS_RESULT_FAILURE, null);
            return;
        }
        state.RxSite = site;
        state.Listener(e_QS.QS_MSG_REGISTER_RX, e_QS_RESULT.QS_SUCCESS, null);
        StringBuilder xml = new StringBuilder("<VmcConfiguration site=\"" + site.Name + "\">");
        foreach (QsSystem.Device d in site.Devices.Where(d => d.Type == (int)e_QS_DeviceType.QS_DEVICE_MONITOR))
            xml.Append("<Monitor id=\"" + d.Id + "\" name=\"" + d.Name + "\" />");
        xml.Append("</VmcConfiguration>");
        s_QS_MoreInfoGetVmcConfiguration info;
        // The listener may read the text after it returns (the block is copied, not the text), so it stays.
        info.szXMLVmcConfiguration = NativeArena.NewString(xml.ToString());
        state.Listener(e_QS.QS_MSG_GET_VMC_CONFIGURATION, e_QS_RESULT.QS_SUCCESS, &info);
    }

    /// <summary>A recorder that ends its session is no longer its site's receiver.</summary>
    internal static void UnregisterRx(RecorderState state)
    {
        lock (s_receivers)
        {
            if (state.RxSite != null && s_receivers.ContainsKey(state.RxSite) && s_receivers[state.RxSite] == state)
                s_receivers.Remove(state.RxSite);
        }
        state.RxSite = null;
    }

    private static void RaiseToReceiver(QsSystem.QsSite site, e_QS eMessage, void* pMoreInfo)
    {
        RecorderState receiver;
        lock (s_receivers) s_receivers.TryGetValue(site, out receiver);
        if (receiver != null && receiver.Initialized && receiver.Listener != null)
            receiver.Listener(eMessage, e_QS_RESULT.QS_SUCCESS, pMoreInfo);
    }

    private static QsSystem.Device FindDevice(s_QS_DeviceAddress a, int type)
    {
        QsSystem.Device d = QsSystem.FindDevice((int)a.site.eSiteType, a.site.SiteID.part1, a.site.SiteID.part2, a.eDeviceType, a.nDeviceID);
        return d != null && d.Type == type ? d : null;
    }

    private static RxMonitor Monitor(QsSystem.Device d)
    {
        RxMonitor m;
        if (!s_rxMonitors.TryGetValue(d, out m))
            s_rxMonitors[d] = m = new RxMonitor();
        return m;
    }

    // Checks the session and the monitor and runs the request on the SDK's thread; an unknown monitor,
    // or a rectangle beyond 64, answers eCQ_NOT_FOUND.
    private static bool RxRequest(void* pRecorder, s_QS_DeviceAddress* pMonitor, uint eMonitorRect, ResultReply reply, Func<QsSystem.Device, RxMonitor, uint, e_CQ_RESULT> work)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        s_QS_DeviceAddress monitor = *pMonitor;
        QsSystem.Post(() =>
        {
            if (state.User == null) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED); return; }
            QsSystem.Device d = FindDevice(monitor, (int)e_QS_DeviceType.QS_DEVICE_MONITOR);
            uint nRect = eMonitorRect & 0xFFFF;
            if (d == null || nRect > 64) { reply(e_CQ_RESULT.eCQ_NOT_FOUND); return; }
            e_CQ_RESULT result;
            lock (s_rxMonitors) result = work(d, Monitor(d), nRect);
            reply(result);
        });
        return true;
    }

    /// <summary>
    /// Shows the camera on the monitor's rectangle; the monitor is split into nNumberOfRects. An unknown
    /// camera answers eCQ_NOT_FOUND. The receiver hears QS_MSG_START_DISPLAY_ON_RX_RECTANGLE, then
    /// QS_MSG_CONNECT_TO_RECTANGLE once the stream reaches the rectangle.
    /// </summary>
    public static bool Rx_StartDisplay(void* pRecorder, s_QS_DeviceAddress* pMonitor, uint eMonitorRect, uint nNumberOfRects, s_QS_DeviceAddress* pSource, uint nQuality, uint nStreamMode, ResultReply reply)
    {
        s_QS_DeviceAddress source = *pSource;
        return RxRequest(pRecorder, pMonitor, eMonitorRect, reply, (d, m, nRect) =>
        {
            QsSystem.Device camera = FindDevice(source, QS_DEVICE_CAMERA);
            if (camera == null) return e_CQ_RESULT.eCQ_NOT_FOUND;
            SetMode(d, m, eMonitorRect >> 16, nNumberOfRects);
            RxRect r = m.Rects[nRect] ?? (m.Rects[nRect] = new RxRect());
            r.Source = camera;
            r.Quality = nQuality;
            r.StreamMode = nStreamMode;
            s_QS_MoreInfoStartDisplayOnRxRectangle start;
            start.nMonitorDeviceID = (uint)d.Id;
            start.eMonitorRect = (e_QS_MonitorRect)nRect;
            start.nNumberOfRects = nNumberOfRects;
            start.sourceDevice = source;
            RaiseToReceiver(d.Site, e_QS.QS_MSG_START_DISPLAY_ON_RX_RECTANGLE, &start);
            s_QS_MoreInfoConnectToRectangle connect;
            connect.nMonitorDeviceID = (uint)d.Id;
            connect.eMonitorRect = (e_QS_MonitorRect)nRect;
            RaiseToReceiver(d.Site, e_QS.QS_MSG_CONNECT_TO_RECTANGLE, &connect);
            return e_CQ_RESULT.isS_OK;
        });
    }

    /// <summary>Stops what the rectangle shows; a rectangle that shows nothing answers eCQ_NOT_VALID.</summary>
    public static bool Rx_StopDisplay(void* pRecorder, s_QS_DeviceAddress* pMonitor, uint eMonitorRect, ResultReply reply)
    {
        return RxRequest(pRecorder, pMonitor, eMonitorRect, reply, (d, m, nRect) =>
        {
            if (m.Rects[nRect] == null || m.Rects[nRect].Source == null) return e_CQ_RESULT.eCQ_NOT_VALID;
            StopRect(d, m, nRect);
            return e_CQ_RESULT.isS_OK;
        });
    }

    /// <summary>
    /// Splits the monitor into nNumberOfRects under the given mode (high 16 bits of eMonitorRect): every
    /// rectangle that showed something is stopped.
    /// </summary>
    public static bool Rx_SetMode(void* pRecorder, s_QS_DeviceAddress* pMonitor, uint eMonitorRect, uint nNumberOfRects, ResultReply reply)
    {
        return RxRequest(pRecorder, pMonitor, eMonitorRect, reply, (d, m, nRect) =>
        {
            SetMode(d, m, eMonitorRect >> 16, nNumberOfRects);
            return e_CQ_RESULT.isS_OK;
        });
    }

    /// <summary>Shows a text on the rectangle for nDuration seconds (0: until cleared); empty text clears it.</summary>
    public static bool Rx_DisplayText(void* pRecorder, s_QS_DeviceAddress* pMonitor, uint eMonitorRect, string text, uint nDuration, e_QS_DisplayedText eDisplayedText, ResultReply reply)
    {
        return RxRequest(pRecorder, pMonitor, eMonitorRect, reply, (d, m, nRect) =>
        {
            RxRect r = m.Rects[nRect] ?? (m.Rects[nRect] = new RxRect());
            r.Text = string.IsNullOrEmpty(text) ? null : text;
            s_QS_MoreInfoDisplayTextOnRxRectangle info;
            info.nMonitorDeviceID = (uint)d.Id;
            info.nRectIndex = nRect;
            info.eDisplayedText = eDisplayedText;
            info.nDuration = nDuration;
            // The receiver copies the block, not the text, and reads it later: the text stays.
            info.szText = NativeArena.NewString(text ?? "");
            RaiseToReceiver(d.Site, e_QS.QS_MSG_DISPLAY_TEXT_ON_RX_RECTANGLE, &info);
            return e_CQ_RESULT.isS_OK;
        });
    }

    public static bool Rx_ChangeMaskState(void* pRecorder, s_QS_DeviceAddress* pMonitor, uint eMonitorRect, bool bMask, ResultReply reply)
    {
        return RxRequest(pRecorder, pMonitor, eMonitorRect, reply, (d, m, nRect) =>
        {
            RxRect r = m.Rects[nRect] ?? (m.Rects[nRect] = new RxRect());
            r.Masked = bMask;
            s_QS_MoreInfoChangeMaskStateOnRxRectangle info;
            info.nMonitorDeviceID = (uint)d.Id;
            info.nRectIndex = nRect;
            info.nState = bMask ? 1 : 0;
            RaiseToReceiver(d.Site, e_QS.QS_MSG_CHANGE_MASK_STATE_ON_RX_RECTANGLE, &info);
            return e_CQ_RESULT.isS_OK;
        });
    }

    private static void SetMode(QsSystem.Device d, RxMonitor m, uint nMode, uint nNumberOfRects)
    {
        if (m.Mode == nMode && m.NumberOfRects == nNumberOfRects) return;
        for (uint i = 0; i < m.Rects.Length; i++)
            if (m.Rects[i] != null && m.Rects[i].Source != null)
                StopRect(d, m, i);
        m.Mode = nMode;
        m.NumberOfRects = nNumberOfRects;
    }

    private static void StopRect(QsSystem.Device d, RxMonitor m, uint nRect)
    {
        m.Rects[nRect] = null;
        s_QS_MoreInfoStopDisplayOnRxRectangle stop;
        stop.nMonitorDeviceID = (uint)d.Id;
        stop.eMonitorRect = (e_QS_MonitorRect)nRect;
        RaiseToReceiver(d.Site, e_QS.QS_MSG_STOP_DISPLAY_ON_RX_RECTANGLE, &stop);
    }

    /// <summary>
    /// What the receivers' monitors show: one s_QS_DisplayOnMonitor per showing rectangle, and one with
    /// no source for a monitor that shows nothing (see s_QS_MoreInfoGetListOfConnections).
    /// </summary>
    public static bool CqNucleus_GetListOfConnections(void* pRecorder, ListOfConnectionsReply reply)
    {
        RecorderState state = CqRecorder_GetState(pRecorder);
        if (state == null) return false;
        QsSystem.Post(() =>
        {
            if (state.User == null) { reply(e_CQ_RESULT.eCQ_NOTAUTHORIZED, null); return; }
            var records = new List<Tuple<QsSystem.Device, RxMonitor, uint>>();
            lock (s_rxMonitors)
                foreach (QsSystem.QsSite site in QsSystem.Sites.Where(s => s.Type == (int)e_QS_SiteType.QS_MONITOR))
                    foreach (QsSystem.Device d in site.Devices.Where(x => x.Type == (int)e_QS_DeviceType.QS_DEVICE_MONITOR))
                    {
                        RxMonitor m = Monitor(d);
                        int before = records.Count;
                        for (uint i = 0; i < m.Rects.Length; i++)
                            if (m.Rects[i] != null && m.Rects[i].Source != null)
                                records.Add(Tuple.Create(d, m, i));
                        if (records.Count == before)
                            records.Add(Tuple.Create(d, m, 0xFFFFu));
                    }
            s_QS_MoreInfoGetListOfConnections info;
            info.nConnections = (uint)records.Count;
            info.pConnections = (s_QS_DisplayOnMonitor*)NativeArena.Alloc(sizeof(s_QS_DisplayOnMonitor) * Math.Max(1, records.Count));
            for (int i = 0; i < records.Count; i++)
                PutDisplayOnMonitor((byte*)(info.pConnections + i), records[i].Item1, records[i].Item2, records[i].Item3);
            reply(e_CQ_RESULT.isS_OK, &info);
            NativeArena.Free(info.pConnections);
        });
        return true;
    }

    // The record's layout: Tx site @0, source device @284, monitor site @844, monitor device @1128,
    // rectangle @1404 (mode << 16 | rect), quality @1412, stream mode @1436.
    private static void PutDisplayOnMonitor(byte* p, QsSystem.Device monitor, RxMonitor m, uint nRect)
    {
        RxRect r = nRect < m.Rects.Length ? m.Rects[nRect] : null;
        if (r != null)
        {
            PutSite((s_QS_SiteAddress*)p, r.Source.Site);
            PutDevice((s_QS_DeviceAddress*)(p + 284), r.Source);
            NativeArena.PutString(p + 304, r.Source.Name, 256);
            *(uint*)(p + 1412) = r.Quality;
            *(uint*)(p + 1436) = r.StreamMode;
        }
        PutSite((s_QS_SiteAddress*)(p + 844), monitor.Site);
        PutDevice((s_QS_DeviceAddress*)(p + 1128), monitor);
        NativeArena.PutString(p + 1148, monitor.Name, 256);
        *(uint*)(p + 1404) = (m.Mode << 16) | (nRect & 0xFFFF);
    }

    /// <summary>Starts measuring frames per second on the session (QSI_StartFps).</summary>
    public static e_QSI_RESULT QSI_StartFps(s_QS_Session* pSession)
    {
        RecorderState state = NativeObject.State<RecorderState>(pSession);
        if (state == null || !state.Initialized) return e_QSI_RESULT.QSI_FAILURE;
        state.Fps = true;
        return e_QSI_RESULT.QSI_SUCCESS;
    }

    public static e_QSI_RESULT QSI_StopFps(s_QS_Session* pSession)
    {
        RecorderState state = NativeObject.State<RecorderState>(pSession);
        if (state == null || !state.Initialized) return e_QSI_RESULT.QSI_FAILURE;
        state.Fps = false;
        return e_QSI_RESULT.QSI_SUCCESS;
    }
}

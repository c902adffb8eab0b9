using System;
using System.Collections.Generic;

// Stand-in for the native SDK's request gateway (CqGateway, see QsApi.cs): a client opens a gateway over its
// recorder's session and names where the replies go; the Nucleus requests that the in-memory system serves
// (sites, recording site) are answered through the recorder's Nucleus requests, by the name of the request.
// A request on a gateway that was never opened, or one that the system has no data for (maps, clusters,
// third-party sites, switchers), is refused with QS_RESULT_FAILURE.
public static unsafe partial class QsApi
{
    public delegate void GatewayReply(string request, e_QS_RESULT result, void* pMoreInfo);

    private sealed class GatewayState
    {
        public void* Recorder;
        public GatewayReply Reply;
    }

    private static readonly Dictionary<IntPtr, GatewayState> s_gateways = new Dictionary<IntPtr, GatewayState>();
    private static int s_nextGatewayId;

    public static void Gateway_Open(CqGateway* g, void* pRecorder, GatewayReply reply)
    {
        g->m_nUniqueId = ++s_nextGatewayId;
        lock (s_gateways) s_gateways[(IntPtr)g] = new GatewayState { Recorder = pRecorder, Reply = reply };
    }

    public static void Gateway_Close(CqGateway* g)
    {
        lock (s_gateways) s_gateways.Remove((IntPtr)g);
    }

    private static GatewayState Gateway(CqGateway* g)
    {
        GatewayState state;
        lock (s_gateways) s_gateways.TryGetValue((IntPtr)g, out state);
        return state;
    }

    public static e_QS_RESULT Gateway_GetListOfSites(CqGateway* g)
    {
        GatewayState state = Gateway(g);
        if (state == null) return e_QS_RESULT.QS_RESULT_FAILURE;
        return CqNucleus_GetListOfSites(state.Recorder, 0xFFFFFFFF, (r, p) => state.Reply("GetListOfSites", (e_QS_RESULT)r, p))
            ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE;
    }

    public static e_QS_RESULT Gateway_GetRecordingSite(CqGateway* g, s_QS_DeviceAddress* pDevAddr)
    {
        GatewayState state = Gateway(g);
        if (state == null || pDevAddr == null) return e_QS_RESULT.QS_RESULT_FAILURE;
        return CqNucleus_GetRecordingSite(state.Recorder, pDevAddr, DateTime.Now, 0, (r, p) => state.Reply("GetRecordingSite", (e_QS_RESULT)r, p))
            ? e_QS_RESULT.QS_SUCCESS : e_QS_RESULT.QS_RESULT_FAILURE;
    }

    /// <summary>A request that the in-memory system has no data for.</summary>
    public static e_QS_RESULT Gateway_Unserved(CqGateway* g)
    {
        return e_QS_RESULT.QS_RESULT_FAILURE;
    }
}

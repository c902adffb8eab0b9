using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

/// <summary>
/// The LorraVel runtime's debug streams: a stream is opened under the name of the application
/// that writes to it, and the objects that log through it (debug entities) are initialized on
/// it. An entity takes its class ID, a generation number that tells the objects of one class on
/// the stream apart (1, 2, ...), and the stream's application name as its host application.
/// </summary>
internal static partial class Module1
{
    private sealed class DebugStreamInfo
    {
        public string SystemId;
        public string ApplicationName;
        public readonly Dictionary<uint, uint> Generations = new Dictionary<uint, uint>();
    }

    private static readonly Dictionary<IntPtr, DebugStreamInfo> mt_debugStreams = new Dictionary<IntPtr, DebugStreamInfo>();

    // Fails when the caller's stream is open already or no application is named.
    internal static unsafe e_QSR_RESULT InitializeDebugStream(s_DebugStream** ppStream, sbyte* pSystemId, sbyte* pApplicationName)
    {
        if (ppStream == null || *ppStream != null || pApplicationName == null)
            return QSRResult(false);
        s_DebugStream* pStream = (s_DebugStream*)Marshal.AllocHGlobal(sizeof(s_DebugStream));
        lock (mt_debugStreams)
            mt_debugStreams.Add((IntPtr)pStream, new DebugStreamInfo { SystemId = Str(pSystemId), ApplicationName = Str(pApplicationName) });
        *ppStream = pStream;
        return QSRResult(true);
    }

    internal static unsafe void TerminateDebugStream(s_DebugStream** ppStream)
    {
        if (ppStream == null || *ppStream == null)
            return;
        lock (mt_debugStreams)
            mt_debugStreams.Remove((IntPtr)(*ppStream));
        Marshal.FreeHGlobal((IntPtr)(*ppStream));
        *ppStream = null;
    }

    // On a stream that is not open the entity keeps only its ID (generation 0, no application).
    // The owner object and the entity's name are not kept: the generation tells the objects apart.
    internal static unsafe void InitializeDebugEntity(s_DebugStream* pStream, s_DebugEntity* pEntity, uint nID, void* pObject, sbyte* pName)
    {
        if (pEntity == null)
            return;
        pEntity->ID = nID;
        pEntity->Generation = 0;
        DebugStreamInfo info;
        lock (mt_debugStreams)
        {
            if (pStream == null || !mt_debugStreams.TryGetValue((IntPtr)pStream, out info))
                return;
            uint nGeneration;
            info.Generations.TryGetValue(nID, out nGeneration);
            info.Generations[nID] = pEntity->Generation = nGeneration + 1;
        }
        byte[] app = Encoding.Default.GetBytes(info.ApplicationName);
        int nLength = Math.Min(app.Length, 63);
        Marshal.Copy(app, 0, (IntPtr)pEntity->hostApp, nLength);
        pEntity->hostApp[nLength] = 0;
    }
}

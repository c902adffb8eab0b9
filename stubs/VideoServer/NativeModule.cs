// Stand-in for the native functions that 006 (VNVideoServerService) calls: the native heap, and building,
// starting and shutting down the video server proxy (see VideoServerLoader.cs) and the crash-report wrapper.
using System;
using System.Runtime.InteropServices;
using WebApiStub;

public static unsafe class NativeModule
{
    public static void* @new(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)size);
    }

    public static void delete(void* p)
    {
        if (p != null)
            Marshal.FreeHGlobal((IntPtr)p);
    }

    public static VideoServerLoader.VideoServerProxy* ConstructVideoServerProxy(VideoServerLoader.VideoServerProxy* proxy, bool bConsole)
    {
        proxy->m_hWebServer = IntPtr.Zero;
        return proxy;
    }

    // The nucleus is where the real server takes its system from; the stand-in takes it from its data file.
    public static void StartVideoServer(VideoServerLoader.VideoServerProxy* proxy, VideoServerLoader.VideoServerProxy.ERunMode mode, string nucleusIP)
    {
        if (proxy == null || proxy->m_hWebServer != IntPtr.Zero)
            return;
        var server = new WebApiServer(WebApiServer.ConfiguredPort);
        server.Start();
        proxy->m_hWebServer = GCHandle.ToIntPtr(GCHandle.Alloc(server));
    }

    public static void ShutdownVideoServer(VideoServerLoader.VideoServerProxy* proxy, VideoServerLoader.VideoServerProxy.ERunMode mode)
    {
        if (proxy == null || proxy->m_hWebServer == IntPtr.Zero)
            return;
        GCHandle handle = GCHandle.FromIntPtr(proxy->m_hWebServer);
        ((WebApiServer)handle.Target).Stop();
        handle.Free();
        proxy->m_hWebServer = IntPtr.Zero;
    }

    public static void DestroyCrashReportWrapper(VnCrashReportWrapper* wrapper)
    {
    }
}

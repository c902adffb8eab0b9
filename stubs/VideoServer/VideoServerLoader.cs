// Stand-in for the native video server (VideoServerLoader::VideoServerProxy), which is not in the tree. In the
// LocalWeb run mode the proxy runs the stand-in web API server (stubs/WebApiServer) on 127.0.0.1, on the port of
// the WebApiPort setting of the running program. The 16 bytes of the proxy hold a handle to that server.
using System;
using System.Runtime.InteropServices;

public static class VideoServerLoader
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct VideoServerProxy
    {
        internal IntPtr m_hWebServer;

        public enum ERunMode
        {
            ERunMode_LocalWeb
        }
    }
}

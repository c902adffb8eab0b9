/*
 * Tests a native driver's lookup of an H.264 stream index against an HttpCamera that serves the
 * given settings and requires the given credentials. The test builds the driver's client structure
 * by hand in unmanaged memory, writing the host, the user and later the password at fixed offsets,
 * then calls Module1's functions on it. Without the password the lookup must fail with an error
 * text containing 401; with it, the lookup must return 2.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

public unsafe class OidQueryTests
{
    [Fact]
    public void FindH264StreamIndex_AsksWithTheClientsCredentialsForTheFirstH264Stream()
    {
        // Only the second entry holds h264, so the first H.264 stream the lookup finds is
        // unambiguous.
        var settings = new Dictionary<string, string> { { "1.17.2.19.1.1", "jpeg" }, { "1.17.2.19.1.2", "h264" } };
        using (var camera = new HttpCamera(0, settings, "admin", "secret"))
        {
            // The driver reads the client at 32-bit addresses: host at +4, user at +264, password at +520.
            byte* client = (byte*)NativeArena.Alloc(4096);
            // The host is written as "address:port", using the port the camera listens on.
            byte[] host = Encoding.ASCII.GetBytes("127.0.0.1:" + camera.Port);
            Marshal.Copy(host, 0, (IntPtr)(client + 4), host.Length);
            Marshal.Copy(Encoding.ASCII.GetBytes("admin"), 0, (IntPtr)(client + 264), 5);

            // With the user set but no password, the camera refuses the request: the lookup
            // returns -1 and its error text contains the HTTP 401 status.
            Assert.Equal(-1, Module1.FindH264StreamIndex((CqhIQeyeHttpClient*)client));
            Assert.Contains("401", new string((sbyte*)Module1.GetLastErrorText((CqhIQeyeHttpClient*)client)));

            // 6 is the byte length of "secret", written at the password offset; the same call then
            // succeeds.
            Marshal.Copy(Encoding.ASCII.GetBytes("secret"), 0, (IntPtr)(client + 520), 6);
            Assert.Equal(2, Module1.FindH264StreamIndex((CqhIQeyeHttpClient*)client));
        }
    }
}

using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

public unsafe class OidQueryTests
{
    [DllImport("libc")]
    static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

    // The driver keeps its objects' addresses in 32-bit ints, so the client object lives below 2 GB.
    static byte* LowBlock(int size)
    {
        // PROT_READ|PROT_WRITE, MAP_PRIVATE|MAP_ANONYMOUS|MAP_FIXED_NOREPLACE.
        for (long address = 0x30000000; address < 0x70000000; address += 0x1000000)
        {
            IntPtr p = mmap((IntPtr)address, (UIntPtr)(uint)size, 3, 0x02 | 0x20 | 0x100000, -1, IntPtr.Zero);
            if (p == (IntPtr)address) return (byte*)p;
        }
        throw new InvalidOperationException("no free memory below 2 GB");
    }

    [Fact]
    public void FindH264StreamIndex_ReturnsTheFirstStreamThatTheCameraReportsAsH264()
    {
        var listener = FakeCamera.Start(out int port, path => path == "/get.oid?1.17.2.19.1.2" ? "h264\r\n" : "mjpeg");
        try
        {
            byte* client = LowBlock(4096);
            byte[] host = Encoding.ASCII.GetBytes("127.0.0.1:" + port);
            Marshal.Copy(host, 0, (IntPtr)(client + 4), host.Length);

            Assert.Equal(2, Module1.FindH264StreamIndex((CqhIQeyeHttpClient*)client));
        }
        finally { listener.Close(); }
    }
}

using System;

// Does the driver host's part for an IQeye camera: creates the driver's HTTP client for the camera at the
// address of the first argument (host:port, with a user and password after it if the camera asks for
// them), runs the driver's OID queries, sets a video quality, and prints what the camera answered.
internal static unsafe class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 1 && args.Length != 3)
        {
            Console.WriteLine("usage: IQeyeDriverExample host:port [user password]");
            return 2;
        }
        // The driver reads the client at 32-bit addresses: host at +4, user at +264, password at +520.
        byte* client = (byte*)NativeArena.Alloc(1800);
        NativeArena.PutString(client + 4, args[0], 256);
        if (args.Length == 3)
        {
            NativeArena.PutString(client + 264, args[1], 256);
            NativeArena.PutString(client + 520, args[2], 256);
        }
        var camera = (CqhIQeyeHttpClient*)client;

        string model = Module1.GetCameraModel(camera, 3u);
        if (model == null)
        {
            Console.WriteLine("no model from the camera at {0}: {1}", args[0], new string(Module1.GetLastErrorText(camera)));
            return 1;
        }
        Console.WriteLine("model {0}, reachable {1}, model check {2}, option enabled {3}", model, Module1.IsCameraReachable(camera),
            Module1.CheckCameraModel(camera), Module1.IsOptionEnabled(camera));
        Console.WriteLine("H.264 support {0}, first H.264 stream {1}, streams 1-3 H.264: {2} {3} {4}", Module1.GetH264Support(camera),
            Module1.FindH264StreamIndex(camera), Module1.IsStream1H264(camera), Module1.IsStream2H264(camera), Module1.IsStream3H264(camera));
        var videoState = (s_QSR_VideoState*)NativeArena.Alloc(sizeof(s_QSR_VideoState));
        foreach (int quality in new[] { 40, 80 })
        {
            Module1.CameraSetQuality(null, videoState, quality);
            Console.WriteLine("quality {0}: video type {1}", quality, *(short*)((byte*)videoState + 8));
        }
        // Closes the kept-alive connections first: Mono 6.8 can abort at exit while one is open.
        System.Net.ServicePointManager.FindServicePoint(new Uri("http://" + args[0])).CloseConnectionGroup("");
        return 0;
    }
}

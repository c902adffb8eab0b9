using System;
using System.Text;

// Does the driver host's part for a Garnelio camera: creates the driver's HTTP client for the camera at
// the address of the first argument (host:port, with a user and password after it if the camera asks
// for them), runs the driver's queries and sets, and prints what the camera answered.
internal static unsafe class Program
{
    private static int Main(string[] args)
    {
        if (args.Length != 1 && args.Length != 3)
        {
            Console.WriteLine("usage: BravoDexExample host:port [user password]");
            return 2;
        }
        // The driver keeps the client's address in 32-bit slots, so it lives in the low native arena.
        var client = (CqhGarnelioHttpClient*)NativeArena.Alloc(sizeof(CqhGarnelioHttpClient));
        NativeArena.PutString(client->m_strServerAddr, args[0], 16);
        if (args.Length == 3)
        {
            NativeArena.PutString(client->szUsername, args[1], 256);
            NativeArena.PutString(client->szPassword, args[2], 256);
        }
        client->m_nTimeOut = 5000;
        BravoDex.Module1.initm_ptOldSokDebugEntity(&client->m_ptOldSokDebugEntity, null);

        uint model = Module1.GetModel(client);
        if (model == 0)
        {
            Console.WriteLine("no model from the camera at {0}: {1}", args[0], new string(BravoDex.Module1.getm_strLastErrMsg(client)));
            return 1;
        }
        Console.WriteLine("model {0}: panoramic {1}, day/night {2}, maximum {3}", model, Module1.IsPanoramicModel(model), Module1.IsDayNightModel(model), Module1.GetModelMaximum(model));
        Console.WriteLine("firmware {0}, rotated {1}, image {2} x {3}, network option {4}", Module1.GetFirmwareVersion(client), Module1.IsRotated(client),
            Module1.GetImageWidth(client), Module1.GetImageHeight(client), Module1.HasNetworkOptionFlag(client));
        Console.WriteLine("stream {0}, RTP port {1}, SDP: {2}", Module1.GetStreamIp(client), Module1.GetRtpPort(client), Module1.GetStreamSdp(client).Replace("\r\n", " | "));
        Console.WriteLine("set brightness 40: {0}; saturation 30 on sensor 2: {1}; sharpness 20: {2}", Module1.SetBrightness(client, 40),
            Module1.SetSaturation(client, 30, 2), Module1.SetSharpness(client, 20));
        var gopSetter = (GarnelioGopSetter*)NativeArena.Alloc(sizeof(GarnelioGopSetter));
        Module1.InitGopSetter(gopSetter, client, null);
        Module1.ApplyGopFrames(gopSetter, 30u);
        foreach (string setting in new[] { "brightness", "saturation.2", "sharpness", "page.3.reg.21", "page.3.reg.100" })
        {
            string answer = "";
            Module1.SendRequest(client, "get?" + setting, ref answer, 7500u);
            Console.WriteLine("camera now: {0}", answer);
        }
        BravoDex.Module1.resetm_ptOldSokDebugEntity(&client->m_ptOldSokDebugEntity);
        // Closes the kept-alive connections first: Mono 6.8 can abort at exit while one is open.
        System.Net.ServicePointManager.FindServicePoint(new Uri("http://" + args[0])).CloseConnectionGroup("");
        return 0;
    }
}

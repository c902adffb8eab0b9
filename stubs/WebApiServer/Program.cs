// Starts the stand-in web API server (WebApiServer.cs) on 127.0.0.1 and serves until the process is stopped.
// Arguments: [port [data file]]; the port defaults to the WebApiPort setting.
using System;
using System.Threading;

namespace WebApiStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            var server = new WebApiServer(args.Length > 0 ? int.Parse(args[0]) : WebApiServer.ConfiguredPort, args.Length > 1 ? args[1] : null);
            server.Start();
            Console.WriteLine("Web API stand-in listening on http://127.0.0.1:{0}/", server.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}

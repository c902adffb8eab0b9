/*
 * Checks that the Windows service's start brings up its web server and that its stop takes it down
 * again. It calls OnStart and OnStop through a subclass and requests the login page before, during
 * and after the run.
 */
using System.Net;
using System.Xml.Linq;
using VNVideoServerService;
using Xunit;

namespace VNVideoServerService.Tests
{
    public class ServiceTests
    {
        // Runs the service's start and stop as the service host does.
        class Host : VNVideoServerServiceWinService
        {
            /// <summary>
            /// OnStart and OnStop are protected, so the subclass exposes them to the test.
            /// </summary>
            public void Start() => OnStart(new string[0]);
            public void Stop() => OnStop();
        }

        static string Login()
        {
            // Returns the Result element of the login reply; it throws WebException when no server
            // is listening.
            using (var client = new WebClient())
                return (string)XElement.Parse(client.DownloadString("http://127.0.0.1:18391/login?username=admin&password=")).Element("Header").Element("Result");
        }

        [Fact]
        public void StartRunsWebServerAndStopEndsIt()
        {
            using (var service = new Host())
            {
                Assert.Throws<WebException>(() => Login());
                service.Start();
                try
                {
                    Assert.Equal("0", Login());
                }
                finally
                {
                    // Stops the service even when the assertion fails, so the server does not
                    // outlive the test.
                    service.Stop();
                }
                Assert.Throws<WebException>(() => Login());
            }
        }
    }
}

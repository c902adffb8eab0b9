/*
 * Tests the UPnP manager's device search against an SSDP responder started for the class. The
 * responder listens on the port named by the UpnpSearchAddress setting and answers with two
 * cameras and one device without a description. Each test starts a search with a ManualResetEvent
 * and then checks when the event is set and which cameras GetCameraList holds. The last test
 * drives UpnpDeviceFinder through the COM finder directly.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Threading;
using Upnp;
using Xunit;

namespace Upnp.Tests
{
    // Starts the SSDP responder on 127.0.0.1 at the port of the UpnpSearchAddress setting.
    public sealed class ResponderFixture : IDisposable
    {
        public readonly SsdpResponder Responder;

        public ResponderFixture()
        {
            string address = ConfigurationManager.AppSettings["UpnpSearchAddress"];
            // Takes the digits after the last colon of the address as the UDP port.
            Responder = new SsdpResponder(int.Parse(address.Substring(address.LastIndexOf(':') + 1)));
        }

        public void Dispose() => Responder.Dispose();
    }

    public class UpnpManagerTests : IClassFixture<ResponderFixture>
    {
        /// <summary>
        /// Upper bound for a search to complete.
        /// </summary>
        private static readonly TimeSpan Bound = TimeSpan.FromSeconds(15);
        private readonly SsdpResponder m_responder;

        public UpnpManagerTests(ResponderFixture fixture) => m_responder = fixture.Responder;

        [Fact]
        public void SearchReceivesBothCamerasWithTheirDetails()
        {
            using (var manager = new UpnpManager())
            using (var done = new ManualResetEvent(false))
            {
                manager.StartSearchDevices(done);
                Assert.True(done.WaitOne(Bound));
                foreach (string[] camera in SsdpResponder.Cameras)
                    Assert.Single(manager.GetCameraList(), c => c.m_strFriendlyName == camera[1] && c.m_strManufacture == camera[2]
                        && c.m_strURL == "http://127.0.0.1:" + m_responder.HttpPort + "/" + camera[0] + "/");
            }
        }

        [Fact]
        public void StopSearchDevicesEndsTheSearchWithoutFurtherCallbacks()
        {
            using (var manager = new UpnpManager())
            using (var done = new ManualResetEvent(false))
            {
                manager.StartSearchDevices(done);
                // Stopping right after starting must keep the event unset and the list unchanged
                // for the next 4 s.
                manager.StopSearchDevices();
                int count = manager.GetCameraList().Count;
                Assert.False(done.WaitOne(TimeSpan.FromSeconds(4)));
                Assert.Equal(count, manager.GetCameraList().Count);
            }
        }

        [Fact]
        public void CompletionEventIsSetAfterTheDevicesAreAdded()
        {
            using (var manager = new UpnpManager())
            using (var done = new ManualResetEvent(false))
            {
                manager.StartSearchDevices(done);
                // The event must not be set at once, only after the search has ended and its
                // devices are in the list.
                Assert.False(done.WaitOne(TimeSpan.FromMilliseconds(500)));
                Assert.True(done.WaitOne(Bound));
                // Two entries, since the device whose description answers 404 is left out.
                Assert.Equal(SsdpResponder.Cameras.Length, manager.GetCameraList().Count);
            }
        }

        [Fact]
        public void DeviceWithoutDescriptionIsLeftOutAndSearchCompletes()
        {
            using (var manager = new UpnpManager())
            using (var done = new ManualResetEvent(false))
            {
                manager.StartSearchDevices(done);
                Assert.True(done.WaitOne(Bound));
                // Compares the names sorted, so the order of discovery does not matter.
                Assert.Equal(SsdpResponder.Cameras.Select(c => c[1]).OrderBy(n => n),
                    manager.GetCameraList().Select(c => c.m_strFriendlyName).OrderBy(n => n));
            }
        }

        [Fact]
        public void UpnpDeviceFinderListsTheCamerasOfASearchAndSignalsItsEnd()
        {
            var finder = new UpnpDeviceFinder();
            var search = new UPNPLib.UPnPDeviceFinderClass();
            using (var done = new ManualResetEvent(false))
            {
                finder.InitEvent(done);
                // The second call with null must leave the first event in place, since done must
                // still be set below.
                finder.InitEvent(null);
                // The COM finder reports each device found, and the end of the search, to finder.
                search.StartAsyncFind(search.CreateAsyncFind("upnp:rootdevice", 0, finder));
                Assert.True(done.WaitOne(Bound));
                foreach (string[] camera in SsdpResponder.Cameras)
                    Assert.Single(finder.UpnpManager.GetCameraList(), c => c.m_strFriendlyName == camera[1] && c.m_strManufacture == camera[2]);
            }
        }
    }
}

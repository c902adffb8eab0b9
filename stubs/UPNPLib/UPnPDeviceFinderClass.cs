// Stand-in for UPnPDeviceFinderClass of the Windows UPnP COM library (upnp.dll, interop namespace UPNPLib),
// which is not on this machine. It does real SSDP discovery: an M-SEARCH over UDP to the address in the
// appSettings key "UpnpSearchAddress" (host:port; 239.255.255.250:1900 on a real network), then each
// answering device's description XML over HTTP. Found devices and the end of the search are reported to the
// caller's IUPnPDeviceFinderCallback, from a worker thread, as the COM finder does. Only the members that
// 017_Upnp calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace UPNPLib
{
    public class UPnPDeviceFinderClass
    {
        // Seconds a device may wait before it answers (MX); the search ends one second after that.
        private const int SearchMx = 2;

        private readonly IPEndPoint m_searchAddress;
        private readonly Dictionary<int, Find> m_finds = new Dictionary<int, Find>();
        private int m_nextFindData;

        private class Find
        {
            public string TypeUri;
            public Upnp.IUPnPDeviceFinderCallback Callback;
            public bool Cancelled;
            public Socket Socket;
        }

        private class Device : IUPnPDevice
        {
            public string PresentationURL { get; set; }
            public string FriendlyName { get; set; }
            public string ManufacturerName { get; set; }
        }

        public UPnPDeviceFinderClass()
        {
            // The COM finder needs no configuration, but this one throws
            // ConfigurationErrorsException when the appSettings key UpnpSearchAddress is missing
            // or empty, so it cannot be built without it.
            string strAddress = ConfigurationManager.AppSettings["UpnpSearchAddress"];
            if (string.IsNullOrEmpty(strAddress))
                throw new ConfigurationErrorsException("appSettings key UpnpSearchAddress (host:port) is not set");
            int nColon = strAddress.LastIndexOf(':');
            m_searchAddress = new IPEndPoint(IPAddress.Parse(strAddress.Substring(0, nColon)), int.Parse(strAddress.Substring(nColon + 1)));
        }

        public int CreateAsyncFind(string bstrTypeURI, int dwFlags, object punkDeviceFinderCallback)
        {
            lock (m_finds)
            {
                m_finds[++m_nextFindData] = new Find { TypeUri = bstrTypeURI, Callback = (Upnp.IUPnPDeviceFinderCallback)punkDeviceFinderCallback };
                return m_nextFindData;
            }
        }

        public void StartAsyncFind(int lFindData)
        {
            Find find;
            lock (m_finds)
                find = m_finds[lFindData];
            find.Socket = new Socket(m_searchAddress.AddressFamily, SocketType.Dgram, ProtocolType.Udp);
            new Thread(() => Search(lFindData, find)) { IsBackground = true }.Start();
        }

        public void CancelAsyncFind(int lFindData)
        {
            Find find;
            lock (m_finds)
            {
                if (!m_finds.TryGetValue(lFindData, out find))
                    return;
                m_finds.Remove(lFindData);
            }
            // Taking the find's lock waits for a callback under way; none is made after this.
            lock (find)
            {
                find.Cancelled = true;
                if (find.Socket != null)
                    find.Socket.Close();
            }
        }

        private void Search(int lFindData, Find find)
        {
            var locations = new HashSet<string>();
            try
            {
                string request = "M-SEARCH * HTTP/1.1\r\nHOST: " + m_searchAddress + "\r\nMAN: \"ssdp:discover\"\r\nMX: " + SearchMx + "\r\nST: " + find.TypeUri + "\r\n\r\n";
                find.Socket.SendTo(Encoding.ASCII.GetBytes(request), m_searchAddress);
                DateTime end = DateTime.UtcNow.AddSeconds(SearchMx + 1);
                var buffer = new byte[8192];
                for (TimeSpan left; (left = end - DateTime.UtcNow) > TimeSpan.Zero; )
                {
                    if (!find.Socket.Poll((int)(left.TotalMilliseconds * 1000), SelectMode.SelectRead))
                        break;
                    EndPoint from = new IPEndPoint(IPAddress.Any, 0);
                    int n = find.Socket.ReceiveFrom(buffer, ref from);
                    string location = Header(Encoding.ASCII.GetString(buffer, 0, n), "LOCATION");
                    if (location == null || !locations.Add(location))
                        continue;
                    IUPnPDevice device = Describe(location);
                    if (device == null)
                        continue;
                    lock (find)
                    {
                        if (find.Cancelled)
                            return;
                        find.Callback.DeviceAdded(lFindData, device);
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            catch (SocketException)
            {
                if (find.Cancelled)
                    return;
            }
            lock (find)
            {
                if (find.Cancelled)
                    return;
                // Closing the socket ends the find at SearchComplete, and DeviceRemoved is never
                // called. The COM finder instead keeps the find open after SearchComplete,
                // reporting devices that join or leave until CancelAsyncFind.
                find.Socket.Close();
                find.Callback.SearchComplete(lFindData);
            }
        }

        private static string Header(string response, string name)
        {
            if (!response.StartsWith("HTTP/1.1 200", StringComparison.OrdinalIgnoreCase))
                return null;
            foreach (string line in response.Split(new[] { "\r\n" }, StringSplitOptions.None))
            {
                int nColon = line.IndexOf(':');
                if (nColon > 0 && string.Equals(line.Substring(0, nColon).Trim(), name, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(nColon + 1).Trim();
            }
            return null;
        }

        // Reads the root device from its description; a description that can't be fetched or read gives null.
        private static IUPnPDevice Describe(string location)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(location);
                request.Proxy = null;
                request.Timeout = request.ReadWriteTimeout = 5000;
                XDocument doc;
                using (WebResponse response = request.GetResponse())
                    doc = XDocument.Load(response.GetResponseStream());
                XNamespace ns = "urn:schemas-upnp-org:device-1-0";
                XElement device = doc.Root.Element(ns + "device");
                var baseUri = new Uri((string)doc.Root.Element(ns + "URLBase") ?? location);
                string presentation = (string)device.Element(ns + "presentationURL");
                return new Device
                {
                    PresentationURL = presentation == null ? null : new Uri(baseUri, presentation).ToString(),
                    FriendlyName = (string)device.Element(ns + "friendlyName"),
                    ManufacturerName = (string)device.Element(ns + "manufacturer"),
                };
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}

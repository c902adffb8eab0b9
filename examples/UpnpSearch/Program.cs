/*
 * Bounds the search at 30 seconds on the event handed to StartSearchDevices and reads the camera
 * list only after that event is set, exiting with 1 on timeout and with 0 once the name,
 * manufacturer and URL of each camera are printed.
 */
using System;
using System.Threading;
using Upnp;

// Starts a UPnP search, waits for it to complete and prints the cameras found.
static class Program
{
    static int Main()
    {
        using (var manager = new UpnpManager())
        using (var done = new ManualResetEvent(false))
        {
            manager.StartSearchDevices(done);
            if (!done.WaitOne(TimeSpan.FromSeconds(30)))
            {
                Console.WriteLine("The search did not complete.");
                return 1;
            }
            foreach (UpnpCameraDetails camera in manager.GetCameraList())
                Console.WriteLine(camera.m_strFriendlyName + " | " + camera.m_strManufacture + " | " + camera.m_strURL);
            Console.WriteLine(manager.GetCameraList().Count + " camera(s) found.");
            return 0;
        }
    }
}

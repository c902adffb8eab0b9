// Part of the stand-in web API server (see WebApiServer.cs): the streaming verbs. A session starts streams of the
// data file's devices under contexts of its own choosing (DeviceStream), moves PTZ cameras (PtzHead, one per
// camera, shared by the sessions), and reads the records of its streams and its events in one long
// read-stream-of-data reply (StreamOfData); a later read-stream-of-data of the session takes over.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml.Linq;

namespace WebApiStub
{
    public partial class WebApiServer
    {
        // Records waiting for a slow reader are dropped beyond this many.
        const int MaxQueuedRecords = 200;

        readonly Dictionary<XElement, PtzHead> m_PtzHeads = new Dictionary<XElement, PtzHead>();

        partial class Session
        {
            public readonly Dictionary<ulong, DeviceStream> Streams = new Dictionary<ulong, DeviceStream>();
            readonly Queue<byte[]> m_Records = new Queue<byte[]>();
            int m_Reader;
            bool m_bEnded;

            // Queues a record for the stream of data. Frames are dropped while none is being read; events wait.
            public void Send(byte[] record)
            {
                Send(record, false);
            }

            public void Send(byte[] record, bool bEvent)
            {
                lock (m_Records)
                {
                    if ((m_Reader == 0 && !bEvent) || m_Records.Count >= MaxQueuedRecords)
                        return;
                    m_Records.Enqueue(record);
                    Monitor.PulseAll(m_Records);
                }
            }

            public void ServeStreamOfData(HttpListenerResponse response)
            {
                int reader;
                lock (m_Records)
                {
                    reader = ++m_Reader;
                    Monitor.PulseAll(m_Records);
                }
                response.ContentType = "multipart/x-mixed-replace; boundary=myboundry";
                response.SendChunked = true;
                new Thread(() => WriteStreamOfData(response, reader)) { IsBackground = true }.Start();
            }

            void WriteStreamOfData(HttpListenerResponse response, int reader)
            {
                try
                {
                    Stream output = response.OutputStream;
                    while (true)
                    {
                        byte[] record;
                        lock (m_Records)
                        {
                            while (m_Records.Count == 0 && m_Reader == reader && !m_bEnded)
                                Monitor.Wait(m_Records);
                            if (m_Reader != reader || m_bEnded)
                                break;
                            record = m_Records.Dequeue();
                        }
                        output.Write(record, 0, record.Length);
                        output.Flush();
                    }
                    response.Close();
                }
                catch (Exception) // the client has gone
                {
                }
                lock (m_Records)
                    if (m_Reader == reader)
                        m_Reader = 0;
            }

            // Logged out, or the server stops: the streams stop and the stream of data ends.
            public void End()
            {
                lock (Streams)
                {
                    foreach (DeviceStream stream in Streams.Values)
                        stream.Dispose();
                    Streams.Clear();
                }
                lock (m_Records)
                {
                    m_bEnded = true;
                    Monitor.PulseAll(m_Records);
                }
            }
        }

        // The streaming verbs; null for a verb that isn't one.
        XElement AnswerStream(string verb, NameValueCollection q, Session session)
        {
            switch (verb)
            {
                case "start-live-video-stream":
                    return StartStream(session, q["cameracontext"], q["uri"], device =>
                    {
                        if (device.Name == "Microphone")
                            return (null, (string)device.Attribute("Name") + " is not a camera");
                        PtzHead head = null;
                        if (device.Name == "PtzCamera")
                            lock (m_PtzHeads)
                                if (!m_PtzHeads.TryGetValue(device, out head))
                                    m_PtzHeads[device] = head = new PtzHead(device);
                        return (new DeviceStream(ulong.Parse(q["cameracontext"]), device, head, int.Parse(q["fps"] ?? "25"), session.Send), null);
                    });
                case "start-live-audio-stream":
                    return StartStream(session, q["microphonecontext"], q["uri"], device => device.Name != "Microphone"
                        ? (null, (string)device.Attribute("Name") + " is not a microphone")
                        : (new DeviceStream(ulong.Parse(q["microphonecontext"]), device, null, 0, session.Send), null));
                case "start-playback-stream":
                    string assistant = q["assistanturi"];
                    if (!string.IsNullOrEmpty(assistant) && !Sites().Any(s => (string)s.Attribute("Name") == assistant || (string)s.Attribute("Uri") == assistant))
                        return Reply(NotFound, "Unknown playing site " + assistant);
                    DateTime start = StreamOfData.FromMilliseconds(long.Parse(q["starttime"]));
                    return StartStream(session, q["streamcontext"], q["deviceuri"], device => !DeviceStream.IsRecorded(device, start)
                        ? (null, "No recording of " + (string)device.Attribute("Name") + " at " + start.ToLocalTime())
                        : (new DeviceStream(ulong.Parse(q["streamcontext"]), device, start, session.Send), null));
                case "play-playback-stream":
                    return OnStream(session, q["streamcontext"], s => s.Play(int.Parse(q["playstep"]), uint.Parse(q["playspeed"]), long.Parse(q["time"] ?? "0")));
                case "pause-playback-stream":
                    return OnStream(session, q["streamcontext"], s => s.Pause());
                case "change-live-video-params":
                    return OnStream(session, q["cameracontext"], s => s.IsPlayback || s.Device.Name == "Microphone" ? "Stream " + s.Context + " is not a live camera" : null);
                case "stop-stream":
                    return OnStream(session, q["streamcontext"], s =>
                    {
                        lock (session.Streams)
                            session.Streams.Remove(s.Context);
                        s.Dispose();
                        return null;
                    });
                case "ptz-action":
                    return OnStream(session, q["cameracontext"], s =>
                    {
                        PtzHead head;
                        lock (m_PtzHeads)
                            if (s.IsPlayback || !m_PtzHeads.TryGetValue(s.Device, out head))
                                return (string)s.Device.Attribute("Name") + " is no live PTZ camera";
                        return head.Command(ulong.Parse(q["action"]), ulong.Parse(q["param1"] ?? "0"), ulong.Parse(q["param2"] ?? "0"));
                    });
            }
            return null;
        }

        // Starts the stream that make builds for the device (or tells why not) under the session's context.
        XElement StartStream(Session session, string context, string uri, Func<XElement, (DeviceStream, string)> make)
        {
            ulong id = ulong.Parse(context);
            XElement device = Sites().Elements().FirstOrDefault(d => IsDevice(d) && (string)d.Attribute("Uri") == uri);
            if (device == null)
                return Reply(NotFound, "Unknown device " + uri);
            if ((string)device.Attribute("ConnectionState") == "Disconnected")
                return Reply(WrongState, (string)device.Attribute("Name") + " is not connected");
            var (stream, refusal) = make(device);
            if (stream == null)
                return Reply(BadParameter, refusal);
            lock (session.Streams)
            {
                if (session.Streams.ContainsKey(id))
                    return Reply(WrongState, "Stream context " + id + " is in use");
                session.Streams[id] = stream;
            }
            stream.Start();
            return Reply(Ok, "OK");
        }

        // Runs work on the session's stream of that context; work gives null when done, else why not.
        static XElement OnStream(Session session, string context, Func<DeviceStream, string> work)
        {
            DeviceStream stream;
            lock (session.Streams)
                if (!session.Streams.TryGetValue(ulong.Parse(context), out stream))
                    return Reply(NotFound, "No stream " + context);
            string refusal = work(stream);
            return refusal == null ? Reply(Ok, "OK") : Reply(WrongState, refusal);
        }
    }
}

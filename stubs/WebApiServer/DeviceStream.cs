// Part of the stand-in web API server (see WebApiServer.cs): one stream that a session started, named by the
// client's context: a camera's live pictures (at the asked frame rate, the PTZ camera's showing where its head
// points), a microphone's live sound, or a device played back from its recording. A recording runs the last
// Hours of its Recording element up to now, at 10 frames a second: playing sends a frame every 100 ms * 100 /
// speed percent and moves the position by step frames (negative: backwards); past either end of the recording
// the stream sends STREAM_END_OF_FILE and pauses. Records go to the session through the given sender.
using System;
using System.Threading;
using System.Xml.Linq;

namespace WebApiStub
{
    public class DeviceStream : IDisposable
    {
        const int RecordedFrameMs = 100, SoundMs = 100;

        public readonly ulong Context;
        public readonly XElement Device;
        public readonly bool IsPlayback;
        readonly Action<byte[]> m_Send;
        readonly PtzHead m_Ptz;
        readonly Timer m_Timer;
        readonly int m_LiveFrameMs;
        readonly double m_RecordedHours;
        DateTime m_Position;
        int m_Step = 1;
        uint m_Speed = 100;
        bool m_Paused, m_Stopped;
        long m_Samples;

        bool IsSound => Device.Name == "Microphone";

        string Name => (string)Device.Attribute("Name");

        // A live stream; fps is the camera's asked frame rate (1 to 25).
        public DeviceStream(ulong context, XElement device, PtzHead ptz, int fps, Action<byte[]> send)
        {
            Context = context;
            Device = device;
            m_Ptz = ptz;
            m_LiveFrameMs = 1000 / Math.Max(1, Math.Min(25, fps));
            m_Send = send;
            m_Timer = new Timer(Tick);
        }

        // A playback from the time given (UTC), which the recording must hold.
        public DeviceStream(ulong context, XElement device, DateTime start, Action<byte[]> send)
        {
            Context = context;
            Device = device;
            IsPlayback = true;
            m_RecordedHours = (double)device.Element("Recording").Attribute("Hours");
            m_Position = start;
            m_Send = send;
            m_Timer = new Timer(Tick);
        }

        public static bool IsRecorded(XElement device, DateTime utc)
        {
            XElement recording = device.Element("Recording");
            DateTime now = DateTime.UtcNow;
            return recording != null && utc <= now && utc >= now.AddHours(-(double)recording.Attribute("Hours"));
        }

        public void Start()
        {
            m_Timer.Change(0, Timeout.Infinite);
        }

        // Plays on from the time given (milliseconds since 1601 UTC; 0: where it is); null when done, else why not.
        public string Play(int step, uint speed, long time)
        {
            lock (this)
            {
                if (!IsPlayback)
                    return "Stream " + Context + " is not a playback";
                if (step == 0 || speed == 0)
                    return "Bad play step or speed";
                DateTime position = time > 0 ? StreamOfData.FromMilliseconds(time) : m_Position;
                if (!IsRecorded(Device, position))
                    return "No recording of " + Name + " at " + position.ToLocalTime();
                m_Position = position;
                m_Step = step;
                m_Speed = speed;
                bool wasPaused = m_Paused;
                m_Paused = false;
                if (wasPaused)
                    m_Timer.Change(0, Timeout.Infinite);
                return null;
            }
        }

        public string Pause()
        {
            lock (this)
            {
                if (!IsPlayback)
                    return "Stream " + Context + " is not a playback";
                m_Paused = true;
                return null;
            }
        }

        public void Dispose()
        {
            lock (this)
            {
                m_Stopped = true;
                m_Timer.Dispose();
            }
        }

        void Tick(object state)
        {
            byte[] record;
            lock (this)
            {
                if (m_Stopped || m_Paused)
                    return;
                int next;
                if (!IsPlayback)
                {
                    record = IsSound ? Sound(DateTime.UtcNow) : Picture(DateTime.UtcNow, false);
                    next = IsSound ? SoundMs : m_LiveFrameMs;
                }
                else if (!IsRecorded(Device, m_Position))
                {
                    m_Paused = true;
                    record = StreamOfData.Frame("STREAM_END_OF_FILE", Context, m_Position, 0, 0, 0, new byte[0]);
                    next = Timeout.Infinite;
                }
                else
                {
                    record = IsSound ? Sound(m_Position) : Picture(m_Position, true);
                    m_Position = m_Position.AddMilliseconds(m_Step * RecordedFrameMs);
                    next = (int)(RecordedFrameMs * 100 / m_Speed);
                }
                m_Timer.Change(next, Timeout.Infinite);
            }
            m_Send(record);
        }

        byte[] Picture(DateTime utc, bool playback)
        {
            byte[] jpeg = StreamOfData.Picture(Name, utc.ToLocalTime(), playback, playback || m_Ptz == null ? (PtzHead.Pose?)null : m_Ptz.Now);
            return StreamOfData.Frame("MJPEG", Context, utc, StreamOfData.Width, StreamOfData.Height, 0, jpeg);
        }

        byte[] Sound(DateTime utc)
        {
            int count = StreamOfData.SampleRate * SoundMs / 1000;
            long first = IsPlayback ? StreamOfData.Milliseconds(utc) * StreamOfData.SampleRate / 1000 : m_Samples;
            m_Samples += count;
            return StreamOfData.Frame("PCM", Context, utc, 0, 0, StreamOfData.SampleRate, StreamOfData.Tone(first, count));
        }
    }
}

// Part of the stand-in web API server (see WebApiServer.cs): the records of read-stream-of-data, as the clients'
// reader parses them. Each record starts with the line "--myboundry" and a ContentType line; lines end with CRLF.
// A frame record (MJPEG, PCM, STREAM_END_OF_FILE) goes on with Context, TimeStamp (milliseconds since 1601 UTC),
// Width, Height, SampleRate and Length lines, an empty line and Length bytes; an ALARM record with AlarmType,
// AlarmValue, TimeZone, GmtTime, LocalTime, SiteName, DeviceName, SiteUri and DeviceUri lines and an empty line.
// Pictures are drawn like the SDK stand-in's (device name and time, 320x240 JPEG); a PTZ camera's picture also
// shows a red mark where its pan and tilt are 0 and how it points; sound is a 440 Hz tone, 16-bit mono PCM.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace WebApiStub
{
    public static class StreamOfData
    {
        public const int Width = 320, Height = 240, SampleRate = 8000;

        public static long Milliseconds(DateTime utc)
        {
            return utc.ToFileTimeUtc() / 10000;
        }

        public static DateTime FromMilliseconds(long ms)
        {
            return DateTime.FromFileTimeUtc(ms * 10000);
        }

        public static byte[] Frame(string contentType, ulong context, DateTime utc, int width, int height, int sampleRate, byte[] data)
        {
            string head = string.Format("--myboundry\r\nContentType={0}\r\nContext={1}\r\nTimeStamp={2}\r\nWidth={3}\r\nHeight={4}\r\nSampleRate={5}\r\nLength={6}\r\n\r\n",
                contentType, context, Milliseconds(utc), width, height, sampleRate, data.Length);
            byte[] record = Encoding.UTF8.GetBytes(head);
            Array.Resize(ref record, record.Length + data.Length);
            data.CopyTo(record, record.Length - data.Length);
            return record;
        }

        public static byte[] Alarm(uint alarmType, long alarmValue, DateTime local, string siteName, string deviceName, string siteUri, string deviceUri)
        {
            return Encoding.UTF8.GetBytes(string.Format(
                "--myboundry\r\nContentType=ALARM\r\nAlarmType={0}\r\nAlarmValue={1}\r\nTimeZone=0\r\nGmtTime={2}\r\nLocalTime={3}\r\nSiteName={4}\r\nDeviceName={5}\r\nSiteUri={6}\r\nDeviceUri={7}\r\n\r\n",
                alarmType, alarmValue, Milliseconds(local.ToUniversalTime()), Milliseconds(DateTime.SpecifyKind(local, DateTimeKind.Utc)), siteName, deviceName, siteUri, deviceUri));
        }

        // libgdiplus draws text on one thread at a time only.
        static readonly object s_DrawLock = new object();

        public static byte[] Picture(string device, DateTime local, bool playback, PtzHead.Pose? pose)
        {
            lock (s_DrawLock)
            using (var bmp = new Bitmap(Width, Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                using (var font = new Font(FontFamily.GenericSansSerif, 14))
                {
                    g.Clear(playback ? Color.DarkSlateGray : Color.DarkBlue);
                    if (pose.HasValue)
                    {
                        PtzHead.Pose p = pose.Value;
                        float scale = (float)(2 * p.Zoom), size = 20 * scale;
                        float x = Width / 2 - (float)p.Pan * scale, y = Height / 2 + (float)p.Tilt * scale;
                        g.FillEllipse(Brushes.Red, x - size / 2, y - size / 2, size, size);
                        g.DrawString(string.Format("Pan {0:0} Tilt {1:0} Zoom {2:0.0}", p.Pan, p.Tilt, p.Zoom), font, Brushes.White, 10, 200);
                    }
                    g.DrawString(device, font, Brushes.White, 10, 20);
                    g.DrawString(local.ToString("yyyy-MM-dd HH:mm:ss.f"), font, Brushes.Yellow, 10, 50);
                }
                using (var stream = new MemoryStream())
                {
                    bmp.Save(stream, ImageFormat.Jpeg);
                    return stream.ToArray();
                }
            }
        }

        // Samples [first, first + count) of the tone.
        public static byte[] Tone(long first, int count)
        {
            var pcm = new byte[count * 2];
            for (int i = 0; i < count; i++)
            {
                short sample = (short)(8000 * Math.Sin(2 * Math.PI * 440 * (first + i) / SampleRate));
                pcm[2 * i] = (byte)sample;
                pcm[2 * i + 1] = (byte)(sample >> 8);
            }
            return pcm;
        }
    }
}

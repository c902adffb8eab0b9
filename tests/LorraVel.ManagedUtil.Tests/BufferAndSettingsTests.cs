/*
 * Round-trips device address buffers, a system device map and a motion-based recording
 * configuration through comparison, XML, files and JSON buffers, and checks the null result and
 * log line on bad input. Each test runs in its own TempRoot, so files written here and the log
 * read by LogText live under a fresh root. Map builds the same one-recorder, two-device map on
 * every call, which lets a test compare a changed map with an untouched copy.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using LorraVel.ManagedUtil.Settings;
using Xunit;

namespace LorraVel.ManagedUtil.Tests
{
    public class BufferAndSettingsTests : TempRoot
    {
        /// <summary>
        /// Copies the given bytes into a zero-filled 20-byte array and fills a buffer from it
        /// through a pinned pointer; bytes not given stay 0, so Address(1, 2, 3) and Address(1, 2,
        /// 4) differ only in their third byte, and more than 20 bytes makes Array.Copy throw.
        /// </summary>
        static unsafe MQS_DeviceAddressBuffer Address(params byte[] bytes)
        {
            var raw = new byte[20];
            Array.Copy(bytes, raw, bytes.Length);
            fixed (byte* p = raw)
            {
                var buf = new MQS_DeviceAddressBuffer();
                buf.Fill((s_QS_DeviceAddress*)p);
                return buf;
            }
        }

        [Fact]
        public unsafe void DeviceAddressBuffersCopyCompareAndSurviveXml()
        {
            MQS_DeviceAddressBuffer a = Address(1, 2, 3), b = Address(1, 2, 4), a2 = Address(1, 2, 3);
            Assert.True(a.Equals(a2));
            Assert.False(a.Equals(b));
            // The first differing byte decides: 3 against 4 puts a before b, whichever side it is
            // compared from.
            Assert.True(a.Compare(b) < 0);
            Assert.True(b.Compare(a) > 0);
            Assert.Equal(0, a.Compare(a2));

            var list = new List<MQS_DeviceAddressBuffer> { b, a };
            list.Sort(new MQS_DeviceAddressBufferComparer());
            // The comparer sorts b, a into a, b and keeps the same object references.
            Assert.Same(a, list[0]);

            var back = (MQS_DeviceAddressBuffer)XmlSerializator.DeserializeObject(XmlSerializator.SerializeObject(b), typeof(MQS_DeviceAddressBuffer));
            Assert.True(back.Equals(b));
            s_QS_DeviceAddress native;
            back.Extract(&native);
            // Extract writes the bytes back into the native struct; index 2 still holds b's 4
            // after the XML round trip.
            Assert.Equal(4, ((byte*)&native)[2]);
            // A document carrying a DOCTYPE with an entity declaration deserializes to null rather
            // than to a buffer.
            Assert.Null(XmlSerializator.DeserializeObject("<!DOCTYPE x [<!ENTITY e \"1\">]><MQS_DeviceAddressBuffer/>", typeof(MQS_DeviceAddressBuffer)));
        }

        static SystemDeviceMap Map()
        {
            var map = new SystemDeviceMap();
            var devices = new List<DeviceData>
            {
                new DeviceData(new MQS_DeviceAddress(1, new MQS_SiteId(7, 8), 2, 1), "Gate", true),
                new DeviceData(new MQS_DeviceAddress(1, new MQS_SiteId(7, 8), 2, 2), "Lobby", false),
            };
            // The first update with a recorder not yet in the map reports a change.
            Assert.True(map.UpdateTxDeviceMapItem(new TxDeviceMap(1, new MQS_SiteId(7, 8), "Recorder A", devices)));
            return map;
        }

        [Fact]
        public void DeviceMapGoesThroughXmlFilesAndJsonBuffers()
        {
            SystemDeviceMap map = Map();
            string file = Path.Combine(Root, "devicemap");
            // WriteToFile and ReadFromFile take the base path and add .xml themselves, as both the
            // existence check here and the missing-file log line show.
            Assert.True(map.WriteToFile(file));
            Assert.True(File.Exists(file + ".xml"));
            SystemDeviceMap fromFile = SystemDeviceMap.ReadFromFile(file);
            Assert.True(fromFile.EqualsByContents(map));
            Assert.Equal("Gate", fromFile.txDeviceMaps[0].devices[0].name);

            byte[] buffer = map.WriteToBuffer();
            // The buffer form is JSON text, so its first byte is an opening brace.
            Assert.Equal((byte)'{', buffer[0]);
            SystemDeviceMap fromBuffer = SystemDeviceMap.ReadFromBuffer(buffer);
            Assert.True(fromBuffer.EqualsByContents(map));
            Assert.True(fromBuffer.txDeviceMaps[0].OfTx(1, new MQS_SiteId(7, 8)));
        }

        [Fact]
        public void DeviceMapUpdatesAndReadErrors()
        {
            SystemDeviceMap map = Map();
            var same = Map().txDeviceMaps[0];
            // An item equal by contents to the stored one reports no change, though it is a
            // different object.
            Assert.False(map.UpdateTxDeviceMapItem(same));
            same.devices[1].isPtz = true;
            // Changing one device's PTZ flag makes the same recorder count as changed; it is
            // replaced rather than added, so the map still holds one item and no longer matches a
            // fresh Map().
            Assert.True(map.UpdateTxDeviceMapItem(same));
            Assert.Single(map.txDeviceMaps);
            Assert.False(map.EqualsByContents(Map()));

            Assert.Null(SystemDeviceMap.ReadFromFile(Path.Combine(Root, "missing")));
            Assert.Contains("missing.xml] - File doesn't exist", LogText());
            // A buffer that is not JSON yields null and a ReadFromBuffer[Json] failure line in the
            // log.
            Assert.Null(SystemDeviceMap.ReadFromBuffer(new byte[] { (byte)'<', (byte)'x' }));
            Assert.Contains("ReadFromBuffer[Json] - Failed", LogText());
        }

        [Fact]
        public void MotionBasedRecordingConfigRoundTripsThroughXml()
        {
            var device = new DeviceMotionRecording
            {
                TxName = "Recorder A",
                DeviceName = "Gate",
                ActivatedOnMotion = true,
                OnMotionPolicy = new RecordingPolicy { Quality = 4, FramesPerSecond = 12 },
                PostMotionRecordingTime = 5000,
            };
            var config = new MotionBasedRecordingConfig("operator", new List<DeviceMotionRecording> { device });
            string xml = config.ToXml();
            // The user id is written as an attribute of the root element.
            Assert.Contains("UserIdString=\"operator\"", xml);

            MotionBasedRecordingConfig back = MotionBasedRecordingConfig.FromXml(xml);
            Assert.Equal("operator", back.UserIdString);
            DeviceMotionRecording d = Assert.Single(back.Items);
            Assert.Equal("Gate", d.DeviceName);
            Assert.Equal(12u, d.OnMotionPolicy.FramesPerSecond);
            // A policy that was never set stays null through the round trip instead of becoming an
            // empty policy.
            Assert.Null(d.OffMotionPolicy);
            Assert.Equal(5000u, d.PostMotionRecordingTime);
            // A policy without a FramesPerSecond element comes back with 30 frames per second.
            Assert.Equal(30u, RecordingPolicy.FromXml("<RecordingPolicy><Quality>1</Quality></RecordingPolicy>").FramesPerSecond);

            // Truncated XML gives null, and the exception is logged rather than thrown.
            Assert.Null(MotionBasedRecordingConfig.FromXml("<MotionBasedRecordingConfig"));
            Assert.Contains("DeserializeObject - Exception", LogText());
        }
    }
}

/*
 * Checks what Logger writes to the log file under the test root: level prefixes, entity numbering
 * on an initialized debug stream, info lines gated by the flags in Debug.ini, the host-side action
 * that formats an entity's time and host application, and the load count that Logger and
 * FileManipulation share through Loader.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

namespace LorraVel.ManagedUtil.Tests
{
    public class LoggingTests : TempRoot
    {
        [Fact]
        public void LoggerWritesErrorsAndWarningsToTheLogFileOfTheLogsPath()
        {
            using (var logger = new Logger())
            using (var stream = new MQS_DebugStream())
            using (var entity = new MQS_DebugEntity())
            {
                // A stream and entity that were never initialized can still be passed; each line
                // carries its level name before the text.
                logger.Error("disk full");
                logger.Warning("slow stream", stream);
                logger.ErrorInfo("camera lost", entity);
            }
            string log = LogText();
            Assert.Contains("ERROR disk full", log);
            Assert.Contains("WARNING slow stream", log);
            Assert.Contains("ERROR_INFO camera lost", log);
        }

        [Fact]
        public void EntitiesOnAnOpenStreamAreNumberedPerClass()
        {
            using (var logger = new Logger())
            using (var stream = new MQS_DebugStream())
            using (var first = new MQS_DebugEntity())
            using (var second = new MQS_DebugEntity())
            {
                Assert.True(stream.Initialize(null, "ArchivePlayer"));
                // Initializing the same stream a second time returns false.
                Assert.False(stream.Initialize(null, "ArchivePlayer"));
                first.Initialize(stream, 4711, this, null);
                // Both entities share class number 4711 on one stream, so they get the per-class
                // sequence numbers 1 and 2 seen in the log.
                second.Initialize(stream, 4711, this, null);
                logger.Error("first object", first);
                logger.Error("second object", second);
                stream.Terminate();
            }
            string log = LogText();
            Assert.Contains("ERROR [4711:1:0:0] first object", log);
            Assert.Contains("ERROR [4711:2:0:0] second object", log);
        }

        [Fact]
        public void InfoLinesFollowTheFlagsOfTheDebugIni()
        {
            using (var logger = new Logger())
            {
                // No Debug.ini exists yet, so this info line is dropped.
                logger.Info("hidden info");
                Assert.False(Debug.IsUsingDebugIni());
                // Written after the logger was created and still honored, so the flags are read
                // when asked rather than fixed at construction; Flags=16 enables info lines but
                // not repeated info.
                File.WriteAllText(Path.Combine(Root, "Debug.ini"), "[Debug]\nFlags=16\n");
                Assert.True(Debug.IsDebugInfo());
                Assert.False(Debug.IsDebugRepeatedInfo());
                logger.Info("shown info");
                logger.RepeatedInfo("hidden repeat");
            }
            string log = LogText();
            Assert.Contains("INFO shown info", log);
            Assert.DoesNotContain("hidden", log);
        }

        [Fact]
        public unsafe void OdsLoggerWritesTheEntitysTimeAndHostApplication()
        {
            // OdsLogger is not public, so its Action property is fetched by reflection; the action
            // takes a level, the text and a pointer to an entity.
            var action = (Action<uint, string, IntPtr>)typeof(Logger).Assembly.GetType("OdsLogger").GetProperty("Action").GetValue(null);
            var entity = new s_DebugEntity();
            long fileTime = new DateTime(2020, 5, 17, 10, 30, 0, DateTimeKind.Utc).ToFileTimeUtc();
            // The 64-bit UTC file time is split into high and low 32-bit halves, the way the
            // entity stores it.
            entity.time.u_hi = (uint)(fileTime >> 32);
            entity.time.u_lo = (uint)fileTime;
            // The host application name is copied with its terminating NUL so the native string
            // ends there.
            byte[] app = System.Text.Encoding.ASCII.GetBytes("Workstation\0");
            Marshal.Copy(app, 0, (IntPtr)entity.hostApp, app.Length);

            // Level 2 logs the text after the entity's time, formatted to milliseconds, and its
            // host application; the level 0 call below, passed a null entity, writes nothing.
            action(2, "from the entity", (IntPtr)(&entity));
            action(0, "level zero is dropped", IntPtr.Zero);

            string log = LogText();
            Assert.Contains("[2020-05-17 10:30:00.000 0 Workstation] from the entity", log);
            Assert.DoesNotContain("level zero", log);
        }

        [Fact]
        public void LoaderCountsEachLoadUntilItsUnload()
        {
            // m_nInit is Loader's private static count of loads.
            var count = typeof(Loader).GetField("m_nInit", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Loading once first makes the baseline include DllLoader's own load.
            DllLoader.EnsureLoading();
            uint before = (uint)count.GetValue(null);
            var logger = new Logger();
            var files = new FileManipulation();
            // Each constructor adds one load, and each Dispose below takes one away again.
            Assert.Equal(before + 2, (uint)count.GetValue(null));
            files.Dispose();
            logger.Dispose();
            Assert.Equal(before, (uint)count.GetValue(null));
            Assert.True(before >= 1); // DllLoader keeps its own load
        }
    }
}

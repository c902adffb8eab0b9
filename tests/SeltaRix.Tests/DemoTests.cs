/*
 * Exercises the application end to end through Demo.Run. Each test waits for the dialog, clicks
 * its controls, and checks native model fields and the state the SDK recorded. QsApi and QsSystem
 * expose the devices, recordings, audit log and PTZ positions that the dialog's calls changed. The
 * last test calls RunParams_Load directly, without a dialog, to check its success path and its
 * error texts.
 */
using System;
using System.Linq;
using System.Threading;
using Xunit;

/// <summary>The demo's jobs on the SDK stand-in: login, live zones, playback, talkback, record and PTZ.</summary>
public unsafe class DemoTests
{
    /// <summary>
    /// Dialog control IDs, as passed to Demo.Click, Press and Release.
    /// </summary>
    const int Talkback = 1021, Playback = 1024, Record = 1022, Stop = 1018, Plus1 = 1016, Plus10 = 1017, Minus1 = 1012, Minus10 = 1013;
    const int One = 1015, Four = 1014, Nine = 1011, Sixteen = 1010, Left = 1000, Right = 1001;

    [Fact]
    public void LogsInAndShowsTheCamerasLiveInOneFourNineAndSixteenZones()
    {
        Demo.Run(Demo.Params(), d =>
        {
            // Waits for the first view to be live before switching layouts, so each switch starts
            // from a settled model.
            Demo.Until(() => d.LiveOn() == 3, "the three cameras are not live");
            Assert.Equal("admin", QsApi.CqRecorder_GetState(Module1.ohs(d.Recorder)).User.Name);
            Assert.Equal("admin logged in at 127.0.0.1 - talkback", d.Text(1025));
            // Four comes last, so the layout loop ends where it began.
            foreach (var layout in new[] { Tuple.Create(One, 1), Tuple.Create(Nine, 9), Tuple.Create(Sixteen, 16), Tuple.Create(Four, 4) })
            {
                d.Click(layout.Item1);
                // Only three cameras exist, so one zone shows one live camera and nine or sixteen
                // zones still show three.
                int live = Math.Min(3, layout.Item2);
                Demo.Until(() => d.Model->_nRects == layout.Item2 && d.Model->_nLiveZones == live && d.LiveOn() == live, layout.Item2 + " zones are not live");
                // Live zone i shows the camera of line i of the run parameters.
                for (int i = 0; i < live; i++) Assert.Equal(d.CameraName(i), Demo.DeviceOf(d.Live(i)->_pLiveVideo));
            }
        });
        // Read after Run returns, when the dialog has closed and logged the user out.
        Assert.Equal("User admin logged out", QsSystem.AuditLog.Last().Message);
    }

    [Fact]
    public void AWrongPasswordIsRefusedAndSaid()
    {
        string said = null;
        // The login fails before any dialog shows, so the script starts at once and reads the
        // message box that the refusal opens.
        Demo.Run(Demo.Params(password: "wrong"), d => said = Demo.MessageBoxText(), dialog: false);
        Assert.Equal("Login refused for user admin: wrong password.", said);
        Assert.Contains(QsSystem.AuditLog.ToArray(), r => r.Message == "Login refused for user admin");
    }

    [Fact]
    public void PlaybackStepsByOneAndTenForwardAndBack()
    {
        Demo.Run(Demo.Params("playback"), d =>
        {
            // Playback(2) is the third camera, the only one on SouthDB; its result in the fourth
            // int is expected to be eCQ_NOT_VALID.
            Demo.Until(() => (int)Module1.ooi(d.Playback(0)) == 2 && (int)Module1.ooi(d.Playback(2)) == 3, "the playbacks did not open");
            Assert.Equal(e_CQ_RESULT.eCQ_NOT_VALID, (e_CQ_RESULT)((int*)d.Playback(2))[3]);
            QsPlayback north = QsApi.Playback_Get(Demo.Sdk(d.Playback(0)));
            // The first playback starts at the time of the playback line in Params.
            Assert.Equal(new DateTime(2026, 1, 10, 9, 30, 0), north.Position);
            foreach (int step in new[] { 1, 10, -1, -10 })
            {
                DateTime before = north.Position;
                d.Click(step == 1 ? Plus1 : step == 10 ? Plus10 : step == -1 ? Minus1 : Minus10);
                // The SDK's direction field takes the step value, e.g. Plus10 sets it to 10.
                Demo.Until(() => Demo.Sdk(d.Playback(0))->playback.core._nPlaybackDir == step, "step " + step + " did not reach the SDK");
                Thread.Sleep(1000);
                double moved = (north.Position - before).TotalSeconds;
                // After one second, the position must have moved in the step's direction by at
                // least half the step, e.g. at least 5 s for +10 and at most -0.5 s for -1.
                Assert.True(Math.Sign(moved) == Math.Sign(step) && Math.Abs(moved) >= Math.Abs(step) * 0.5, "step " + step + " moved " + moved + " s");
            }
            d.Click(Stop);
            // Stop must clear the int at this offset of the playback and leave the SDK playback
            // paused.
            Demo.Until(() => *(int*)((byte*)d.Playback(0) + 1100) == 0 && Demo.Sdk(d.Playback(0))->playback.eState == QsPlayback.StatePaused, "the playback did not stop");
        });
    }

    [Fact]
    public void TalkbackAndRecordReachTheSdk()
    {
        Demo.Run(Demo.Params(), d =>
        {
            // In talkback mode, the audio opens at startup and its result becomes 0.
            Demo.Until(() => d.Model->_audioResult == 0, "no talkback");
            Assert.Equal("North lobby microphone", Demo.DeviceOf(d.Model->_pAudio));
            d.Click(Record);
            Demo.Until(() => d.Model->_nLiveZones == 3 && Enumerable.Range(0, 3).All(i => d.Live(i)->_bRecording == 2), "the cameras do not record");
            // Starting the recording must have closed the talkback audio.
            Assert.Equal(0, d.Model->_pAudio);
            int recording = d.Live(0)->_pLiveVideo;
            Assert.True(QsApi.Live_IsRecording((void*)recording));
            // The latest recording of North gate in the first site's first database; it must have
            // started within the last 10 s.
            QsSystem.Recording rec = QsSystem.Sites[0].Databases[0].Recordings.Last(r => r.Device.Name == "North gate");
            Assert.True(DateTime.Now - rec.Start < TimeSpan.FromSeconds(10));
            // Waiting one second lets the check after Talkback require that the recording lasted
            // at least that long.
            Thread.Sleep(1000);
            d.Click(Talkback);
            // Talkback must end the recording and open the audio again.
            Demo.Until(() => !QsApi.Live_IsRecording((void*)recording) && d.Model->_audioResult == 0, "recording did not stop for talkback");
            Assert.True(rec.End - rec.Start >= TimeSpan.FromSeconds(1));
        });
    }

    [Fact]
    public void PtzPressMovesTheCameraUntilReleased()
    {
        Demo.Run(Demo.Params(), d =>
        {
            // PTZ control needs a live view and an open PTZ handle whose first int is StatusOn.
            Demo.Until(() => d.LiveOn() == 3 && d.Model->_pPtz != 0 && *(int*)d.Model->_pPtz == QsApi.StatusOn, "no PTZ");
            QsSystem.Device gate = QsSystem.Sites[0].Devices[0];
            double pan, tilt, zoom, before;
            bool moving;
            QsPtz.Position(gate, out before, out tilt, out zoom, out moving);
            d.Press(Right);
            // Holding Right must start the move; Release must end it.
            Demo.Until(() => { QsPtz.Position(gate, out pan, out tilt, out zoom, out moving); return moving; }, "the camera does not move");
            Thread.Sleep(500);
            d.Release(Right);
            Demo.Until(() => { QsPtz.Position(gate, out pan, out tilt, out zoom, out moving); return !moving; }, "the camera does not stop");
            QsPtz.Position(gate, out pan, out tilt, out zoom, out moving);
            Assert.True(pan > before, "pan " + before + " -> " + pan);
            // After a further 300 ms, the pan must not have changed, which shows that the camera
            // stopped rather than slowed.
            Thread.Sleep(300);
            QsPtz.Position(gate, out double after, out tilt, out zoom, out moving);
            Assert.Equal(pan, after);

            // In the four-zone layout, this point falls in the second zone, North parking, which
            // the wait below checks.
            d.ClickZone(480, 100);
            Demo.Until(() => d.Model->_nCurrentIndex == 1 && d.Model->_pPtz != 0 && *(int*)d.Model->_pPtz == QsApi.StatusOn, "North parking is not selected");
            d.Press(Left);
            // North parking has no PTZ, so the press must come back as eCQ_UNSUPPORTED.
            Demo.Until(() => d.Model->_ptzResult == (int)e_CQ_RESULT.eCQ_UNSUPPORTED, "a fixed camera's PTZ was not refused");
            d.Release(Left);
        });
    }

    [Fact]
    public void OneZoneShowsTheSelectedCameraAndFourPutsItBack()
    {
        Demo.Run(Demo.Params(), d =>
        {
            Demo.Until(() => d.LiveOn() == 3, "not live");
            // Selecting zone 1 before One makes the single zone show that camera instead of the
            // first one.
            d.ClickZone(480, 100);
            Demo.Until(() => d.Model->_nCurrentIndex == 1, "North parking is not selected");
            d.Click(One);
            Demo.Until(() => d.Model->_nRects == 1 && d.LiveOn() == 1, "one zone is not live");
            Assert.Equal("North parking", Demo.DeviceOf(d.Live(0)->_pLiveVideo));
            d.Click(Four);
            Demo.Until(() => d.Model->_nRects == 4 && d.LiveOn() == 3, "four zones are not live");
            // Going back to four zones restores the cameras in the order of the run parameters.
            Assert.Equal(new[] { "North gate", "North parking", "South entrance" }, Enumerable.Range(0, 3).Select(i => Demo.DeviceOf(d.Live(i)->_pLiveVideo)).ToArray());
        });
    }

    [Fact]
    public void RunParametersThatAreWrongAreSaid()
    {
        // Native structs for RunParams_Load to fill; no dialog is run in this test.
        RunParams* p = (RunParams*)NativeArena.Alloc(sizeof(RunParams));
        SolvetorParams* login = (SolvetorParams*)NativeArena.Alloc(sizeof(SolvetorParams));
        string file = System.IO.Path.GetTempFileName();
        // Writes the text to the file and loads it; RunParams_Load returns null on success and an
        // error text otherwise.
        Func<string, string> load = text => { System.IO.File.WriteAllText(file, text); return Module1.RunParams_Load(p, login, file); };
        // Spaces around a line are trimmed and "#" lines are skipped.
        Assert.Null(load("  user = operator  \n# a comment\nmode = record\n" + Demo.Cameras));
        Assert.Equal("operator", new string(login->_szUser));
        Assert.Equal((int)SolvetorVideoModel.Mode.record, p->_mode);
        Assert.Equal(3, p->_nCameras);
        Assert.Equal(file + " names no camera.", load("user = admin\n"));
        Assert.Equal("Line 1 of " + file + ": \"name = value\" expected.", load("user admin\n" + Demo.Cameras));
        Assert.Equal("Line 1 of " + file + ": unknown name \"colour\".", load("colour = red\n" + Demo.Cameras));
        Assert.Equal("Line 1 of " + file + ": a camera is \"site type, site part 1, site part 2, camera id, database, name\".", load("camera = 1014, 100, gate\n"));
        Assert.Equal("Line 4 of " + file + ": the playback start is a time \"yyyy-MM-dd HH:mm:ss\".", load(Demo.Cameras + "playback = 2026-02-31 09:30:00\n"));
        Assert.Equal("Line 1 of " + file + ": the mode is talkback, playback or record.", load("mode = live\n" + Demo.Cameras));
        System.IO.File.Delete(file);
        // Deleting the file first makes the load report it as missing.
        Assert.Equal("The run parameters " + file + " are missing.", Module1.RunParams_Load(p, login, file));
    }
}

/*
 * Drives single live and playback video windows against Host.Recorder and checks their events,
 * state and refusals. Each request returns at once and reports through an event later. The tests
 * therefore collect events in lists or nullable results and pump until the expected count or value
 * arrives. The live tests cover activation, frames, PTZ, picture settings, deactivation, an
 * unknown camera and a PTZ refusal on a fixed camera. The playback tests cover playing to end of
 * file and refusing a start time that the recordings do not cover.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ApiWinFormsBase;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    public unsafe class VideoTests
    {
        /// <summary>
        /// The time at which the tests expect North gate's recording to end. A playback started one
        /// second before it reaches end of file with its last frame at this time.
        /// </summary>
        private static readonly DateTime RecordingEnd = new DateTime(2026, 1, 10, 12, 0, 0);

        [Fact]
        public void LiveVideo_activates_a_camera_shows_frames_and_takes_ptz_and_picture_settings()
        {
            using (Form form = Host.NewForm())
            {
                CqwLiveVideo live = new CqwLiveVideo(Host.Recorder);
                live.SetBounds(0, 0, 320, 240);
                form.Controls.Add(live);
                var results = new List<string>();
                // Events are logged in arrival order, so the indexes below fix the order in which
                // the window raises them.
                live.OnActivated += (s, r) => results.Add("activated " + r);
                live.OnOpenPtzDialog += (s, r) => results.Add("ptz " + r);
                live.OnReplySetPictureSettings += (s, r) => results.Add("picture " + r);
                live.OnPictureSettingsChanged += (s, r) => results.Add("picture changed " + r);
                live.OnDeactivated += (s, r) => results.Add("deactivated " + r);

                s_QS_DeviceAddress gate = Host.Camera(100, 1);
                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, live.RequestActivateLiveVideo(&gate, gate.site.eSiteType, &gate.site.SiteID, null, null, null, e_QS_SiteSubType.CQS_STS_REGULAR, 5, 0));
                Assert.True(Host.Pump(() => results.Count == 1));
                Assert.Equal("activated eCQ_SUCCEED", results[0]);
                Assert.True(live.IsActive());
                Assert.Equal("North gate", live.GetDeviceName());
                // Frames arrive after the activation event, so the test waits until at least one
                // has been shown and set as the background image.
                Assert.True(Host.Pump(() => live.FramesShown > 0 && live.BackgroundImage != null));

                Assert.True(live.IsPtzLoadable());
                live.RequestOpenPtzDialog();
                Assert.True(Host.Pump(() => results.Count == 2));
                Assert.Equal("ptz eCQ_SUCCEED", results[1]);

                s_QS_PictureSettings settings = new s_QS_PictureSettings();
                ((byte*)&settings)[0] = 77;
                live.RequestSetPictureSettings(&settings, e_QS_PictureSettingsAction.eQS_PictureSettingsAction_Invalid);
                // One request raises two events: the reply first, then the changed notification.
                Assert.True(Host.Pump(() => results.Count == 4));
                Assert.Equal("picture eCQ_SUCCEED", results[2]);
                Assert.Equal("picture changed eCQ_SUCCEED", results[3]);
                Assert.Equal(77, ((byte*)live.GetPictureSettings())[0]);

                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, live.RequestDeactivateLiveVideo());
                Assert.True(Host.Pump(() => results.Count == 5));
                Assert.Equal("deactivated eCQ_SUCCEED", results[4]);
                Assert.False(live.IsActive());
            }
        }

        [Fact]
        public void LiveVideo_refuses_an_unknown_camera_and_ptz_on_a_fixed_one()
        {
            using (Form form = Host.NewForm())
            {
                CqwLiveVideo unknown = new CqwLiveVideo(Host.Recorder);
                form.Controls.Add(unknown);
                e_CQ_RESULT? eUnknown = null;
                unknown.OnActivated += (s, r) => eUnknown = r;
                s_QS_DeviceAddress missing = Host.Camera(100, 42);
                // Camera 42 is expected to be unknown: activation reports not found, and the
                // window ends up deactivated.
                unknown.RequestActivateLiveVideo(&missing, missing.site.eSiteType, &missing.site.SiteID, null, null, null, e_QS_SiteSubType.CQS_STS_REGULAR, 5, 0);
                Assert.True(Host.Pump(() => eUnknown != null));
                Assert.Equal(e_CQ_RESULT.eCQ_NOT_FOUND, eUnknown.Value);
                Assert.Equal(CqwVideoWindow.Status.Deactivated, unknown.GetStatus());

                CqwLiveVideo parking = new CqwLiveVideo(Host.Recorder);
                parking.SetBounds(0, 0, 300, 300);
                form.Controls.Add(parking);
                e_CQ_RESULT? eParking = null;
                bool bRefused = false;
                parking.OnActivated += (s, r) => eParking = r;
                parking.OnPtzActionNotAutorized += (s, e) => bRefused = true;
                s_QS_DeviceAddress fixedCamera = Host.Camera(100, 2);
                parking.RequestActivateLiveVideo(&fixedCamera, fixedCamera.site.eSiteType, &fixedCamera.site.SiteID, null, null, null, e_QS_SiteSubType.CQS_STS_REGULAR, 5, 0);
                Assert.True(Host.Pump(() => eParking != null));
                Assert.False(parking.IsPtzLoadable());
                // A left press inside the window of a camera that cannot load PTZ is expected to
                // raise OnPtzActionNotAutorized.
                parking.HandleMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 10, 150, 0));
                Assert.True(Host.Pump(() => bRefused));
            }
        }

        /// <summary>
        /// Subscribes a fresh handler on each call and returns the activation result. The result is
        /// null if none has arrived when Host.Pump returns, since Pump's own result is ignored.
        /// </summary>
        private static e_CQ_RESULT? Activate(CqwPlaybackVideo playback, s_QS_DeviceAddress addr, DateTime time)
        {
            e_CQ_RESULT? eResult = null;
            playback.OnActivated += (s, r) => eResult = r;
            s_QS_Time initTime;
            Host.PutTime(&initTime, time);
            // Only the site, the device address and the start time are given; the other pointers
            // are null.
            playback.RequestActivatePlaybackVideo(null, addr.site.eSiteType, &addr.site.SiteID, null, &addr, &initTime, null, null);
            Host.Pump(() => eResult != null);
            return eResult;
        }

        [Fact]
        public void PlaybackVideo_plays_a_recording_to_its_end_of_file()
        {
            using (Form form = Host.NewForm())
            {
                CqwPlaybackVideo playback = new CqwPlaybackVideo(Host.Recorder);
                playback.SetBounds(0, 0, 320, 240);
                form.Controls.Add(playback);
                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, Activate(playback, Host.Camera(100, 1), RecordingEnd.AddSeconds(-1)));
                Assert.True(playback.IsPlaybackActive());
                Assert.Equal(1u, playback.GetNumberOfPlaybacksInGroup());

                bool bEof = false;
                int nFrames = 0;
                playback.OnEventEof += (s, e) => bEof = true;
                playback.OnEventFrame += (s, e) => nFrames++;
                e_CQ_RESULT? ePlay = null;
                playback.OnReplyStartPlay += (s, r) => ePlay = r;
                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, playback.RequestStartPlay(1, 100));
                Assert.True(Host.Pump(() => bEof, 8000));
                Assert.Equal(e_CQ_RESULT.eCQ_SUCCEED, ePlay);
                Assert.True(nFrames > 0);
                Assert.False(playback.IsPlaying());
                s_QS_FrameDetails* pDetails = playback.GetCurrentFrameDetails();
                // Builds the 64-bit frame time from its high and low 32-bit halves, then adds a
                // fixed tick offset to get DateTime ticks. The last frame shown is expected
                // exactly at RecordingEnd.
                long nTicks = (((long)pDetails->time.u_hi << 32) | pDetails->time.u_lo) + 504911232000000000L;
                Assert.Equal(RecordingEnd, new DateTime(nTicks));
            }
        }

        [Fact]
        public void PlaybackVideo_refuses_a_time_outside_the_recordings()
        {
            using (Form form = Host.NewForm())
            {
                CqwPlaybackVideo playback = new CqwPlaybackVideo(Host.Recorder);
                form.Controls.Add(playback);
                Assert.Equal(e_CQ_RESULT.eCQ_NOT_VALID, Activate(playback, Host.Camera(100, 1), new DateTime(2026, 1, 10, 7, 0, 0)));
                Assert.False(playback.IsPlaybackActive());
                // With no active playback, StartPlay is refused in its return value with
                // CQ_ERR_INVALID_DATA.
                Assert.Equal(e_CQ_RESULT.CQ_ERR_INVALID_DATA, playback.RequestStartPlay(1, 100));
            }
        }
    }
}

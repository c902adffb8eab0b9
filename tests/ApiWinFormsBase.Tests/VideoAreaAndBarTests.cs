/*
 * Feeds request queues to a CqwVideoArea and checks the order and the results of their
 * completions, which the area reports through OnRequestCompleted. The first test runs a layout
 * change, live and playback activations, a move and a play, in that order. The second mixes
 * refused requests with accepted ones and shows that each is reported and the queue goes on. The
 * third drives playback through a PlaybackManager bar given the area's first rectangle. Requests
 * are all added at once, and the tests pump until the expected number of completions has arrived.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ApiWinFormsBase;
using WinFormEx;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    public unsafe class VideoAreaAndBarTests
    {
        private static CqwVideoArea NewArea(Form form, List<string> completed)
        {
            CqwVideoArea area = new CqwVideoArea(Host.Recorder);
            area.SetBounds(0, 0, 600, 400);
            form.Controls.Add(area);
            // Each completion is logged as type, rectangle index and result, which are the strings
            // the tests compare against.
            area.OnRequestCompleted += (a, r, iRect, e) => completed.Add(r.Type + " " + iRect + " " + e);
            return area;
        }

        private static CqwActivateLiveVideoRequest Live(int iRect, s_QS_DeviceAddress addr)
        {
            CqwActivateLiveVideoRequest r = new CqwActivateLiveVideoRequest();
            r.RectIndex = iRect;
            r.SetDeviceAddress(&addr);
            r.SiteType = addr.site.eSiteType;
            return r;
        }

        private static CqwActivatePlaybackVideoRequest Playback(int iRect, s_QS_DeviceAddress addr, DateTime time)
        {
            CqwActivatePlaybackVideoRequest r = new CqwActivatePlaybackVideoRequest();
            r.RectIndex = iRect;
            r.SetDeviceAddress(&addr);
            s_QS_Time t;
            Host.PutTime(&t, time);
            r.SetInitTime(&t);
            return r;
        }

        [Fact]
        public void VideoArea_runs_its_request_queue_in_order()
        {
            using (Form form = Host.NewForm())
            {
                var completed = new List<string>();
                CqwVideoArea area = NewArea(form, completed);
                CqwChangeRectanglesModeRequest mode = new CqwChangeRectanglesModeRequest();
                // Four rectangles over the 600 by 400 area make a two-by-two grid of 300 by 200
                // cells, which is why rectangle 3 is checked below at (300, 200).
                mode.NumberOfRectangles = 4;
                area.AddRequest(mode);
                area.AddRequest(Live(2, Host.Camera(100, 1)));
                area.AddRequest(Playback(3, Host.Camera(200, 1), new DateTime(2026, 1, 11, 20, 5, 0)));
                CqwMovePlaybackRequest move = new CqwMovePlaybackRequest();
                move.RectIndex = 3;
                move.MoveType = e_QS_MoveType.e_QS_MoveNext;
                area.AddRequest(move);
                CqwStartPlayRequest play = new CqwStartPlayRequest();
                play.RectIndex = 3;
                play.PlayStep = 1;
                play.SpeedPercent = 200;
                area.AddRequest(play);
                Assert.True(Host.Pump(() => completed.Count == 5));
                // The layout change sets no RectIndex and is reported with rectangle 0.
                Assert.Equal(new[] { "ChangeRectanglesMode 0 eCQ_SUCCEED", "ActivateLiveVideo 2 eCQ_SUCCEED", "ActivatePlayback 3 eCQ_SUCCEED", "MovePlayback 3 eCQ_SUCCEED", "StartPlay 3 eCQ_SUCCEED" }, completed);
                Assert.Equal(4, area.NumberOfRectangles);
                Assert.True(area.IsLiveVideoOnRect(2));
                Assert.True(((CqwPlaybackVideo)area.GetVideoWindow(3)).IsPlaying());
                Assert.Equal(new System.Drawing.Rectangle(300, 200, 300, 200), area.GetVideoWindow(3).Bounds);

                CqwDeactivateVideosRequest off = new CqwDeactivateVideosRequest();
                off.RectsToDeactivate.Add(2);
                off.RectsToDeactivate.Add(3);
                area.AddRequest(off);
                // Deactivating rectangles 2 and 3 is one request with one completion, reported
                // with rectangle 3, the last in its list. The wait also needs both windows to be
                // gone.
                Assert.True(Host.Pump(() => completed.Count == 6 && area.GetVideoWindow(2) == null && area.GetVideoWindow(3) == null));
                Assert.Equal("DeactivateVideos 3 eCQ_SUCCEED", completed[5]);
                Assert.False(area.AreAnyLiveCamerasDisplayed());
            }
        }

        [Fact]
        public void VideoArea_reports_refused_requests_and_goes_on()
        {
            using (Form form = Host.NewForm())
            {
                var completed = new List<string>();
                CqwVideoArea area = NewArea(form, completed);
                CqwChangeRectanglesModeRequest tooMany = new CqwChangeRectanglesModeRequest();
                // One more than MaxRectangles is refused with E_CQ_INVALID_PARAM, and the area
                // keeps its single rectangle, as checked at the end.
                tooMany.NumberOfRectangles = CqwVideoArea.MaxRectangles + 1;
                area.AddRequest(tooMany);
                // Camera 42 is unknown and is reported as not found, and camera 1 then succeeds.
                // Camera 2 on the same rectangle is reported as already pending, so rectangle 0
                // keeps North gate.
                area.AddRequest(Live(0, Host.Camera(100, 42)));
                area.AddRequest(Live(0, Host.Camera(100, 1)));
                area.AddRequest(Live(0, Host.Camera(100, 2)));
                // At this point rectangle 0 holds live video, and a play request on it is expected
                // to fail with CQ_ERR_INVALID_DATA.
                CqwStartPlayRequest play = new CqwStartPlayRequest();
                play.RectIndex = 0;
                play.SpeedPercent = 100;
                area.AddRequest(play);
                // A database request with no site address set is refused with E_CQ_INVALID_PARAM.
                area.AddRequest(new CqwActivateDatabaseRequest());
                // With North's database active, a playback that names no site plays from it: South's camera is not there.
                CqwActivateDatabaseRequest north = new CqwActivateDatabaseRequest();
                s_QS_SiteAddress northSite = Host.Camera(100, 1).site;
                north.SetDatabaseSiteAddress(&northSite);
                area.AddRequest(north);
                area.AddRequest(Playback(1, Host.Camera(200, 1), new DateTime(2026, 1, 11, 20, 5, 0)));
                area.AddRequest(Playback(2, Host.Camera(100, 2), new DateTime(2026, 1, 10, 9, 30, 0)));
                Assert.True(Host.Pump(() => completed.Count == 9));
                Assert.Equal(new[] { "ChangeRectanglesMode 0 " + e_CQ_RESULT.E_CQ_INVALID_PARAM, "ActivateLiveVideo 0 eCQ_NOT_FOUND", "ActivateLiveVideo 0 eCQ_SUCCEED",
                    "ActivateLiveVideo 0 eCQ_ALREADY_PENDING", "StartPlay 0 CQ_ERR_INVALID_DATA", "ActivateDatabase 0 " + e_CQ_RESULT.E_CQ_INVALID_PARAM,
                    "ActivateDatabase 0 eCQ_SUCCEED", "ActivatePlayback 1 eCQ_NOT_FOUND", "ActivatePlayback 2 eCQ_SUCCEED" }, completed);
                Assert.Equal(1, area.NumberOfRectangles);
                Assert.Equal("North gate", area.GetVideoWindow(0).GetDeviceName());
            }
        }

        [Fact]
        public void PlaybackBar_plays_changes_speed_pauses_and_steps_through_the_video_area()
        {
            using (Form form = Host.NewForm())
            {
                var completed = new List<string>();
                CqwVideoArea area = NewArea(form, completed);
                PlaybackManager bar = new PlaybackManager(Host.Recorder, new VelverioAttributes(), area);
                bar.SetBounds(0, 410, 600, 40);
                form.Controls.Add(bar);
                // The playback fills rectangle 0, the index that is then given to the bar through
                // SetPlaybackHandle.
                area.AddRequest(Playback(0, Host.Camera(100, 1), new DateTime(2026, 1, 10, 9, 0, 0)));
                Assert.True(Host.Pump(() => completed.Count == 1));
                CqwPlaybackVideo playback = (CqwPlaybackVideo)area.GetVideoWindow(0);
                bar.SetPlaybackHandle(0);
                var speeds = new List<string>();
                // Speed values arrive as "step;percent" strings; for example, step 1 at 200
                // percent is "1;200".
                bar.OnEventPlaybackSpeedChanged += (p, s) => speeds.Add(s);

                bar.StartPlayImmediately();
                Assert.True(Host.Pump(() => speeds.Count == 1));
                Assert.Equal("1;100", bar.CurrentPlaybackSpeedValues);
                Assert.True(playback.IsPlaying());

                // The speed buttons are check boxes whose Tag holds their "step;percent" value,
                // and the 200 percent one is found by that tag.
                Control twice = bar.Controls.Cast<Control>().First(c => "1;200".Equals(c.Tag));
                Host.Click(twice);
                Assert.True(Host.Pump(() => speeds.Count == 2));
                Assert.Equal("1;200", speeds[1]);
                Assert.True(((CheckBox)twice).Checked);

                // The host sets the speed through the bar, which clicks the matching button.
                bar.SetPlaybackSpeed(1, 50);
                Assert.True(Host.Pump(() => speeds.Count == 3));
                Assert.Equal("1;50", speeds[2]);

                Host.Click(bar.Controls["m_btnPause"]);
                Assert.True(Host.Pump(() => speeds.Count == 4));
                // While paused, the current speed value is empty, and the pause itself raises the
                // fourth speed event.
                Assert.Equal("", bar.CurrentPlaybackSpeedValues);
                Assert.False(playback.IsPlaying());

                // The position pointer is read again after the move, so it points at live state:
                // the record number goes from nBefore to nBefore + 1.
                s_QS_DBPosition* pPosition = playback.GetCurrentPosition();
                uint nBefore = pPosition->recordNumber;
                bar.MoveFrame(e_QS_MoveType.e_QS_MoveNext);
                // The move is expected as the fifth completion that the area reports.
                Assert.True(Host.Pump(() => completed.Count == 5));
                Assert.Equal("MovePlayback 0 eCQ_SUCCEED", completed[4]);
                Assert.Equal(nBefore + 1, pPosition->recordNumber);
            }
        }
    }
}

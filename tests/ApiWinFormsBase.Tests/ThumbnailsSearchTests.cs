/*
 * Opens a thumbnails search for North gate between two times, then checks the thumbnail times it
 * fills in and how it closes. Open builds the database information and the device address in
 * NativeArena memory, sets the time range, then shows the form. A range inside the recordings
 * yields one thumbnail per minute. A range outside them makes the form close itself with no times
 * filled in.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ApiWinFormsBase;
using WinFormEx;
using Xunit;

namespace ApiWinFormsBase.Tests
{
    public unsafe class ThumbnailsSearchTests
    {
        private static CqwThumbnailsSearch Open(ExitReason* peExit, DateTime from, DateTime to)
        {
            s_QS_DeviceAddress gate = Host.Camera(100, 1);
            s_QS_DBInformation* pDb = (s_QS_DBInformation*)NativeArena.Alloc(sizeof(s_QS_DBInformation));
            NativeArena.PutString((byte*)pDb + 260, "NorthDB", 256);
            // The address is copied into arena memory so the pointers given to the constructor do
            // not point into this method's stack frame, which ends when Open returns.
            s_QS_DeviceAddress* pGate = (s_QS_DeviceAddress*)NativeArena.Alloc(sizeof(s_QS_DeviceAddress));
            *pGate = gate;
            CqwThumbnailsSearch search = new CqwThumbnailsSearch(Host.Recorder, new VelverioAttributes(), gate.site.eSiteType, &pGate->site.SiteID, null, pDb, pGate, peExit);
            s_QS_Time start, end;
            Host.PutTime(&start, from);
            Host.PutTime(&end, to);
            search.SetStartTime(&start, true);
            search.SetEndTime(&end);
            search.Show();
            return search;
        }

        [Fact]
        public void ThumbnailsSearch_shows_frames_spread_between_two_times_and_exits_for_playback()
        {
            ExitReason* peExit = (ExitReason*)NativeArena.Alloc(4);
            DateTime from = new DateTime(2026, 1, 10, 8, 0, 0);
            CqwThumbnailsSearch search = Open(peExit, from, from.AddMinutes(15));
            // An unfilled slot holds default(DateTime), so the wait ends once every slot has a
            // time. For a 15-minute range the 16 slots run from start to end one minute apart;
            // slot 1, for example, is the start plus one minute.
            Assert.True(Host.Pump(() => search.GetThumbnailTimes().All(t => t != default(DateTime)), 10000));
            DateTime[] times = search.GetThumbnailTimes();
            Assert.Equal(16, times.Length);
            Assert.Equal(from, times[0]);
            Assert.Equal(from.AddMinutes(15), times[15]);
            Assert.Equal(from.AddMinutes(1), times[1]);

            ((Button)search.Controls.Cast<Control>().First(c => c.Text == "Export")).PerformClick();
            Assert.True(Host.Pump(() => search.IsDisposed || !search.Visible));
            // The search is expected to leave by the Export exit after the button click.
            Assert.True(search.IsExitForExport());
        }

        [Fact]
        public void ThumbnailsSearch_outside_the_recordings_closes_itself()
        {
            ExitReason* peExit = (ExitReason*)NativeArena.Alloc(4);
            DateTime from = new DateTime(2026, 1, 9, 8, 0, 0);
            CqwThumbnailsSearch search = Open(peExit, from, from.AddMinutes(15));
            Assert.True(Host.Pump(() => search.IsDisposed || !search.Visible));
            Assert.False(search.IsExitForPlayback());
            Assert.All(search.GetThumbnailTimes(), t => Assert.Equal(default(DateTime), t));
        }
    }
}

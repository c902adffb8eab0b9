/*
 * Runs archive player steps over WinForms panes and a logged-in CvnRecorder. The first test draws
 * a playback into a pane that is then resized, refreshed and cleared. The second finds bookmark
 * text during play and shows it on a pane until its timed clear. The third runs an authentication
 * check over South's recordings. Every asynchronous request goes through Wait, which hands the
 * request a callback that feeds a collection, while Until pumps the Windows Forms message loop
 * until a value arrives or WaitMs passes. Results are checked by reading pixels from a pane's
 * background bitmap and through the callbacks' values.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using ApiWinFormsBase;
using DalvaTo;
using Xunit;

// One test at a time: Mono 6.8 on arm64 can crash when several test classes load the same types at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ArchivePlayer.Tests
{
    /// <summary>
    /// The archive player's jobs that run here (its window is WPF): the playback, bookmark-text and
    /// authentication-check steps of main.xaml.cs and CapVideoArea, followed with their own
    /// WinForms classes (CapVideoWindow, CqwBookmarkTextManager, CapAuthenticationChecker) over 020
    /// and the SDK stand-in.
    /// </summary>
    public class ArchivePlayerJobsTests
    {
        /// <summary>
        /// Upper bound in milliseconds on every Until loop, and therefore on every Wait.
        /// </summary>
        private const int WaitMs = 8000;
        private static readonly MqsSiteType SiteType = new MqsSiteType(1014u);
        private static readonly MqsSiteID North = new MqsSiteID(100, 1), South = new MqsSiteID(200, 1);
        private static readonly MqsDBInformation NorthDb = new MqsDBInformation("D:\\", "NorthDB", "D:\\VNData\\NorthDB", false);
        private static readonly MqsDBInformation SouthDb = new MqsDBInformation("C:\\", "SouthDB", "C:\\VNData\\SouthDB", false);
        private static readonly MqsDeviceAddress NorthGate = new MqsDeviceAddress(SiteType, North, MqsDeviceType.Camera, 1);
        /// <summary>
        /// The colour that Drawn looks for: a pixel of exactly this ARGB value counts as drawn
        /// frame content.
        /// </summary>
        private static readonly Color FrameColor = Color.DarkSlateGray;

        private static CvnRecorder LoggedIn()
        {
            // Initializes, then logs in, waiting for each step in turn. A refused request or a
            // non-OK result fails the test before any later step runs.
            var recorder = new CvnRecorder(false);
            Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => recorder.RequestInitialize(r => cb(r))));
            Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => recorder.RequestLogin("admin", "admin", (r, info) => cb(r))));
            return recorder;
        }

        /// <summary>Sends a request and pumps the message loop until its callback hands on a value.</summary>
        private static T Wait<T>(Func<Action<T>, bool> request)
        {
            // A BlockingCollection lets the callback hand its value over from whichever thread
            // calls it. A false return from the request fails at once instead of waiting out
            // WaitMs.
            var reply = new BlockingCollection<T>();
            Assert.True(request(v => reply.Add(v)), "the request was refused");
            T value = default(T);
            // Until keeps the message loop running while it waits, so callbacks delivered through
            // that loop can run. The first value taken is returned, and any later ones are left in
            // the collection.
            Until(() => reply.TryTake(out value), "no reply");
            return value;
        }

        private static void Until(Func<bool> condition, string failure)
        {
            DateTime end = DateTime.Now.AddMilliseconds(WaitMs);
            // The condition is checked before the deadline, so one that already holds returns
            // without pumping. Otherwise each round pumps pending messages and sleeps 10 ms, and
            // the assertion fails once WaitMs has passed with the condition still false.
            while (!condition())
            {
                Assert.True(DateTime.Now < end, failure);
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // What the renderer has drawn at the point of the pane.
        private static bool Drawn(Control pane, int x, int y)
        {
            var surface = pane.BackgroundImage as Bitmap;
            // Returns false when no bitmap is set or the point lies outside the bitmap.
            return surface != null && x < surface.Width && y < surface.Height && surface.GetPixel(x, y).ToArgb() == FrameColor.ToArgb();
        }

        private static MqsWinRect ClientRect(Control pane)
        {
            Rectangle r = pane.ClientRectangle;
            // Right and Bottom give the pane's far edges, so a 160 by 120 pane becomes (0, 0, 160,
            // 120).
            return new MqsWinRect(r.Left, r.Top, r.Right, r.Bottom);
        }

        /// <summary>A pane of the 4-pane layout, with North gate's playback added and activated as CapVideoArea does.</summary>
        private static CvnPlaybackGroup PlayInPane(CvnRecorder recorder, CapVideoWindow pane, DateTime initTime)
        {
            var group = new CvnPlaybackGroup(recorder, false);
            // Playback 1 is bound to the pane's window handle and client rectangle. Reading Handle
            // creates the handle if the pane does not have one yet.
            Assert.True(group.AddVideoPlayback(1, IPAddress.Loopback, SiteType, North, NorthDb, NorthGate, initTime, pane.Handle, ClientRect(pane)));
            Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => group.RequestActivatePlaybacks(new ActionReplyCallback(r => cb(r)))));
            return group;
        }

        [Fact]
        public void PlaybackMovedToABiggerPaneDrawsIntoItsNewRectangle()
        {
            using (CvnRecorder recorder = LoggedIn())
            using (var form = new Form { ClientSize = new Size(320, 240) })
            {
                var pane = new CapVideoWindow { Bounds = new Rectangle(0, 0, 160, 120) };
                form.Controls.Add(pane);
                form.Show();
                using (CvnPlaybackGroup group = PlayInPane(recorder, pane, DateTime.MinValue))
                {
                    // The point (150, 110) lies just inside the 160 by 120 pane.
                    Until(() => Drawn(pane, 150, 110), "the frame was not drawn in its pane");
                    // The layout goes to one pane: the window grows, and the video area hands its new
                    // client rectangle on (CapVideoArea.OnVideoWindowSizeChanged).
                    pane.Bounds = new Rectangle(0, 0, 320, 240);
                    Assert.True(group.AskResizePlaybackVideoOutput(1, ClientRect(pane)));
                    Assert.True(group.AskRefreshPlaybackVideoOutput(1));
                    // The point (300, 220) lies outside the old 160 by 120 rectangle, so seeing
                    // the frame colour there shows that the output now uses the new rectangle.
                    Until(() => Drawn(pane, 300, 220), "the frame was not drawn into the new rectangle");
                    // Clear blanks it.
                    Assert.True(group.AskClearPlaybackVideoOutput(1));
                    Until(() => !Drawn(pane, 300, 220), "the pane was not cleared");
                    // The group holds only playback 1, so a resize for playback 2 returns false.
                    Assert.False(group.AskResizePlaybackVideoOutput(2, ClientRect(pane)));
                    Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => group.RequestDeactivatePlaybacks(new ActionReplyCallback(r => cb(r)))));
                }
            }
        }

        [Fact]
        public void BookmarkTextIsShownOnItsPaneAtItsTimeAndClearedAfterItsDuration()
        {
            using (CvnRecorder recorder = LoggedIn())
            using (var form = new Form { ClientSize = new Size(320, 240) })
            using (var settings = new CvnSettings(recorder, MqsStatusEventFlags.Recording, false))
            {
                // main.xaml.cs: the assistant site's settings, then its bookmark settings.
                settings.SetSiteKeyData(SiteType, North, IPAddress.Loopback);
                Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => settings.RequestActivate(r => cb(r))));
                string bookmarkSettings = null;
                Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => settings.RequestGetBookmarkSettings((r, xml) => { bookmarkSettings = xml; cb(r); })));
                // The text step needs display text defined in these settings, and the same XML is
                // used below to build the text images.
                Assert.True(CqwBookmarkUtil.IsDisplayTextDefinedInSettings(bookmarkSettings));

                var pane = new CapVideoWindow { Bounds = new Rectangle(0, 0, 320, 240) };
                form.Controls.Add(pane);
                form.Show();
                var textManager = new CqwBookmarkTextManager();
                int cleared = -1;
                // Records which rectangle was cleared and removes the pane's images when the
                // manager asks for the clear.
                textManager.OnRequestClearRectText += (rect, ptr) => { cleared = rect; pane.RemovePositionalImages(); };
                // North gate has a bookmark at 08:15:05 ("Van at the gate").
                using (CvnPlaybackGroup group = PlayInPane(recorder, pane, new DateTime(2026, 1, 10, 8, 15, 3)))
                {
                    // CapVideoArea.HandleRequestActivateBookmarksRecordSet: the pane's record set, from the playback's data.
                    IPlaybackData data = group.GetPlaybackData(1);
                    using (var recordSet = new CvnBookmarkRecordSet(recorder, false, data.InitTime, data.DeviceAddress, data.DBSiteType, data.DBSiteID,
                        string.Empty, data.DBSiteIP, data.DBInformation))
                    {
                        var records = new BlockingCollection<string>();
                        recordSet.NewRecordEvent += (sender, xml) => records.Add(xml);
                        Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => recordSet.RequestActivate((sender, r) => cb(r))));
                        // Each frame moves the record set to the frame's time (UpdateBookmarkRecordSet); play at 100 % is forward.
                        group.PlayFrameDirectEvent += id => recordSet.SetPositionByTime(group.GetPlaybackData(id).CurrentFrameDetails.FrameTime);
                        Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => group.RequestStartPlay(1, 100, true, false, new ActionReplyCallback(r => cb(r)))));
                        recordSet.CurrentDirection = CvnBookmarkRecordSet.Direction.BookmarkDirectionForward;

                        string bookmark = null;
                        Until(() => records.TryTake(out bookmark), "no bookmark record at its time");
                        // Checks that the record was not delivered before the playback position
                        // reached the bookmark's time.
                        Assert.True(group.GetPlaybackData(1).CurrentDBPosition.time >= new DateTime(2026, 1, 10, 8, 15, 5));
                        Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => group.RequestStopPlay(new ActionReplyCallback(r => cb(r)))));

                        // CapVideoArea.SetBookmarkImages: the text at the top left of the pane.
                        Assert.True(textManager.GetTextImagesForBookmark(bookmark, bookmarkSettings, 0, new Rectangle(0, 0, pane.Width, pane.Height - 32)));
                        Assert.Contains("Van at the gate", textManager.RectangleContainers[0].sBookmarkXml);
                        CqwBookmarkTextManager.BookmarkTextImage image = textManager.RectangleContainers[0].aBookmarkTextImages[0];
                        Assert.Equal(Point.Empty, image.pImageRect.Location);
                        pane.AddPositionalImage(image.pTextImage, image.pImageRect, true, false);
                        DateTime shown = DateTime.Now;
                        // The manager clears rectangle 0 by itself. The test checks that at least
                        // 2.5 seconds passed after the image was added and that the rectangle's
                        // container is then null.
                        Until(() => cleared == 0, "the text was not cleared");
                        Assert.True(DateTime.Now - shown >= TimeSpan.FromSeconds(2.5), "cleared before its duration");
                        Assert.Null(textManager.RectangleContainers[0]);
                    }
                    Assert.Equal(MqsResult.OK, Wait<MqsResult>(cb => group.RequestDeactivatePlaybacks(new ActionReplyCallback(r => cb(r)))));
                }
            }
        }

        private static MqsResult Check(CvnRecorder recorder, int deviceId, string name, out int framesChecked)
        {
            var device = new CapDeviceInfo();
            // The device is a camera of South's, given the name the checker will use for it.
            device.DeviceAddress = new DeviceIdentity(new MqsDeviceAddress(SiteType, South, MqsDeviceType.Camera, deviceId), name);
            device.SiteAddress = new SiteIdentity(new MqsSiteInfo(SiteType, South, "Site South"));
            var results = new BlockingCollection<MqsResult>();
            int frames = 0;
            using (var checker = new CapAuthenticationChecker(recorder, device, IPAddress.Loopback, SiteType, South, SouthDb))
            {
                // Keeps only the last frame count reported, which becomes framesChecked.
                checker.OnFrameChecked += (n, time) => frames = n;
                checker.OnAuthenticationCheckCompleted += r => results.Add(r);
                Assert.True(checker.RequestCheckAuthentication());
                MqsResult result = MqsResult.Error;
                // The result starts as Error and is replaced by the first completion result. The
                // checker is disposed only after that result and the frame count have been taken.
                Until(() => results.TryTake(out result), "the check did not complete");
                framesChecked = frames;
                return result;
            }
        }

        [Fact]
        public void AuthenticationCheckPassesAGoodDeviceAndReportsTheFailingOne()
        {
            using (CvnRecorder recorder = LoggedIn())
            {
                int frames;
                // South exit: 20:00:00 to 20:02:00, every frame signed and good.
                Assert.Equal(MqsResult.OK, Check(recorder, 2, "South exit", out frames));
                // The passing check is expected to report 120 checked frames.
                Assert.Equal(120, frames);
                // South entrance: the frame at 20:05:00 fails the signature check.
                Assert.Equal(MqsResult.CalculationFailed, Check(recorder, 1, "South entrance", out frames));
                // The failing check still reports a frame count, and 299 frames are expected by
                // the time it fails.
                Assert.Equal(299, frames);
            }
        }
    }
}

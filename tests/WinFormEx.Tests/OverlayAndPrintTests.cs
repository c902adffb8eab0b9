/*
 * Tests for the video icon overlay and the printer. The overlay's Region should hold only the
 * icons of the current video state, its PTZ arrows, its text and its playback time stamp; points
 * inside and outside that shape are checked. A printer subclass counts the pages of a preview job,
 * which checks page numbering and that it starts again for each job. The class fixture is shared
 * by all tests in the class.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace WinFormEx.Tests
{
    public class OverlayAndPrintTests : IClassFixture<CupsPrinterFixture>
    {
        [Fact]
        public void VideoIconsShowOnlyTheIconsOfTheVideoState()
        {
            VelverioVideoIconsController icons = new VelverioVideoIconsController();
            icons.SetBounds(0, 0, 320, 240);
            using (Form form = Ui.Show(icons))
            {
                // In Live mode the corner at (2, 2) is part of the shape, while the centre of the
                // picture is left out.
                icons.SetVideoType(VelverioVideoIconsController.VideoType.Live);
                Assert.True(icons.Region.IsVisible(2, 2));
                Assert.False(icons.Region.IsVisible(160, 120));

                icons.SetPtzMode(true);
                icons.ShowPtzArrows();
                // Up arrow at the top centre, zoom buttons in the middle.
                Assert.True(icons.Region.IsVisible(160, 5));
                Assert.True(icons.Region.IsVisible(150, 120));

                // Showing the secondary icon removes the top PTZ arrow from the shape.
                icons.ShowSecondaryIcon();
                Assert.False(icons.Region.IsVisible(160, 5));

                icons.AddText("Camera 1", new Font("Arial", 10), ContentAlignment.BottomRight, Color.White, Color.Black, false);
                Assert.True(icons.Region.IsVisible(315, 235));
                // RemoveText returns true only while text is shown at that alignment, so the
                // second call returns false.
                Assert.True(icons.RemoveText(ContentAlignment.BottomRight));
                Assert.False(icons.RemoveText(ContentAlignment.BottomRight));
                Assert.False(icons.Region.IsVisible(315, 235));

                // With no video type, the corner icon is removed from the shape as well.
                icons.SetVideoType(VelverioVideoIconsController.VideoType.None);
                Assert.False(icons.Region.IsVisible(2, 2));
            }
        }

        [Fact]
        public void PlaybackOverlayShowsTheTimeStamp()
        {
            VelverioVideoIconsController icons = new VelverioVideoIconsController();
            icons.SetBounds(0, 0, 320, 240);
            using (Form form = Ui.Show(icons))
            {
                icons.SetVideoType(VelverioVideoIconsController.VideoType.Playback);
                icons.SetPlaybackSpeed("1;100");
                Label stamp = icons.Controls.OfType<Label>().Single();

                Assert.True(stamp.Visible);
                // The time stamp label must lie inside the shape, with its right edge within 10
                // pixels of the 320-pixel width.
                Assert.True(icons.Region.IsVisible(stamp.Left + 1, stamp.Top + 1));
                Assert.InRange(stamp.Right, 310, 320);
                // Drawing the whole overlay to a bitmap must complete without an exception.
                using (Bitmap bmp = new Bitmap(320, 240))
                    icons.DrawToBitmap(bmp, new Rectangle(0, 0, 320, 240));
            }
        }

        class ReportPrinter : VelverioPrinter
        {
            /// <summary>
            /// The value GetCurrentPage returns at each page, in order.
            /// </summary>
            public readonly List<int> Pages = new List<int>();
            public int PageCount = 3;

            protected override void OnPrintPage(PrintPageEventArgs e)
            {
                Pages.Add(GetCurrentPage());
                e.Graphics.DrawString("Page " + GetCurrentPage(), SystemFonts.DefaultFont, Brushes.Black, 10, 10);
                // Further pages are asked for until PageCount pages have been recorded. The base
                // call comes after the page is recorded and drawn.
                e.HasMorePages = Pages.Count < PageCount;
                base.OnPrintPage(e);
            }
        }

        [Fact]
        public void PrinterNumbersThePagesOfAPreview()
        {
            ReportPrinter printer = new ReportPrinter();
            // Page numbering is expected to begin at this minimum, as the first recorded page
            // shows.
            printer.PrinterSettings.MinimumPage = 1;
            PreviewPrintController preview = new PreviewPrintController();
            printer.PrintController = preview;

            printer.Print();

            Assert.Equal(new[] { 1, 2, 3 }, printer.Pages);
            // The preview controller holds one page image per printed page.
            Assert.Equal(3, preview.GetPreviewPageInfo().Length);
            Assert.Equal(3, printer.GetCurrentPage());

            // A second job starts again from the first page.
            printer.Pages.Clear();
            printer.PageCount = 1;
            printer.Print();
            Assert.Equal(new[] { 1 }, printer.Pages);
        }
    }
}

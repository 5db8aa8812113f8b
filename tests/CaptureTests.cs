/*
 * Exercises the signature capture dialog by showing it modally, driving it from Pad with synthetic
 * pen strokes, hotspot taps and button clicks, then reading SigString once ShowDialog has
 * returned. "UNSIGNED" is the result whenever no ink was kept.
 */
using System.Drawing;
using System.IO;
using ValreVel;
using Xunit;

namespace Tests
{
    public class CaptureTests
    {
        [Fact]
        public void StandaloneWindowLoadsItsBitmapsAndOkWithoutInkIsUnsigned()
        {
            var dlg = new DlgCapture();
            // Pad.WhileOpen runs the steps from Application.Idle only after the dialog is visible,
            // so the click lands on a live window.
            Pad.WhileOpen(() => dlg.ShowDialog(), d => Pad.Click(d, "OK"));

            Assert.False(dlg.Visible);
            Assert.Equal("UNSIGNED", dlg.SigString);
        }

        [Fact]
        public void StandaloneWindowOkAfterAStrokeGivesASignature()
        {
            var dlg = new DlgCapture();
            Pad.WhileOpen(() => dlg.ShowDialog(), d =>
            {
                Pad.Sign(d);
                Pad.Click(d, "OK");
            });

            Assert.NotEqual("UNSIGNED", dlg.SigString);
            Assert.NotEmpty(dlg.SigString);
        }

        [Fact]
        public void ClearHotspotDiscardsTheInk()
        {
            var dlg = new DlgCapture();
            Pad.WhileOpen(() => dlg.ShowDialog(), d =>
            {
                Pad.Sign(d);
                // A tap is a one-point stroke: press and release at LCD point (20, 8).
                Pad.Tap(d, Pad.ClearHotSpot);
                Pad.Click(d, "OK");
            });

            Assert.Equal("UNSIGNED", dlg.SigString);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void OkHotspotWithoutInkRedrawsAndStaysOpen(bool withBanner)
        {
            string banner = "";
            if (withBanner)
            {
                // Writes a blank 240x64 bitmap, the pad's LCD size, so the banner path points at a
                // real file.
                banner = Path.Combine(Path.GetTempPath(), "banner-test.bmp");
                using (var bitmap = new Bitmap(240, 64))
                {
                    bitmap.Save(banner, System.Drawing.Imaging.ImageFormat.Bmp);
                }
            }
            // The fourth argument is either that bitmap path or the empty string.
            var dlg = new DlgCapture("data", 0, 0, banner, 1);
            int closings = 0;
            // Counting FormClosing events shows whether tapping the OK hotspot tried to close the
            // dialog.
            dlg.FormClosing += (sender, e) => closings++;
            // Starts at -1 so that steps which never ran fail the check instead of passing as zero
            // closings.
            int closingsAfterTap = -1;
            Pad.WhileOpen(() => dlg.ShowDialog(), d =>
            {
                Pad.Tap(d, Pad.OkHotSpot);
                closingsAfterTap = closings;
                // The button click ends the modal loop; without it, only Pad's 20-second watchdog
                // would close the dialog.
                Pad.Click(d, "OK");
            });
            // Deleted before the asserts, so a failing assertion still leaves no temporary file
            // behind.
            if (withBanner)
            {
                File.Delete(banner);
            }

            Assert.Equal(0, closingsAfterTap);
            Assert.Equal("UNSIGNED", dlg.SigString);
        }

        [Fact]
        public void OkHotspotWithInkFinishesWithASignature()
        {
            var dlg = new DlgCapture();
            Pad.WhileOpen(() => dlg.ShowDialog(), d =>
            {
                Pad.Sign(d);
                // No button click follows, so the hotspot tap alone must close the dialog.
                Pad.Tap(d, Pad.OkHotSpot);
            });

            Assert.NotEqual("UNSIGNED", dlg.SigString);
        }
    }
}

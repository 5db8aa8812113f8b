/*
 * Tests SPManager's capture, rebind and render by first capturing a real signature through
 * DoModal's dialog with Pad. They then decode or re-encode that string. DarkPixels measures the
 * ink in a rendered BMP, so pen width and blank renders can be compared.
 */
using System;
using System.Drawing;
using System.IO;
using ValreVel;
using Xunit;

namespace Tests
{
    public class SPManagerTests
    {
        // Signs in the dialog that DoModal opens and presses OK.
        internal static string Capture(SPManager manager, int c, int e, string data) =>
            Pad.WhileOpen(() => manager.DoModal(c, e, data, "", 1), d =>
            {
                // One fixed four-point stroke supplies the ink.
                Pad.Sign(d);
                Pad.Click(d, "OK");
            });

        /// <summary>
        /// Counts pixels below half brightness as ink.
        /// </summary>
        private static int DarkPixels(byte[] bmp)
        {
            using (var image = new Bitmap(new MemoryStream(bmp)))
            {
                int dark = 0;
                for (int x = 0; x < image.Width; x++)
                {
                    for (int y = 0; y < image.Height; y++)
                    {
                        // GetPixel is called once per pixel; a 240x64 image is 15360 calls.
                        dark += image.GetPixel(x, y).GetBrightness() < 0.5f ? 1 : 0;
                    }
                }
                return dark;
            }
        }

        [Fact]
        public void DoModalCapturesUnderTheModesItWasGiven()
        {
            var manager = new SPManager();
            // DoModal gets compression 1 and encryption 2, which the manager must then report.
            string signature = Capture(manager, 1, 2, "data");

            Assert.NotEqual("UNSIGNED", signature);
            Assert.Equal((1, 2), (manager.GetCompressionMode(), manager.GetEncryptionMode()));
            manager.SetCompressionMode(0);
            manager.SetEncryptionMode(3);
            Assert.Equal((0, 3), (manager.GetCompressionMode(), manager.GetEncryptionMode()));
        }

        [Fact]
        public void ReBindReencodesUnderNewModesForTheSameBindDataOnly()
        {
            var manager = new SPManager();
            string signature = Capture(manager, 1, 2, "D");

            // Re-encodes from modes 1 and 2 to modes 0 and 0 with the same bind data "D", so
            // rendering under 0 and 0 must decode it.
            string rebound = manager.ReBind(1, 2, 0, 0, "D", "", signature, 1);
            Assert.NotNull(manager.RenderSigFromString(rebound, "D", "", 0, 0, 1));
            // Different bind data is expected to give "UNSIGNED" rather than a re-encoded string.
            Assert.Equal("UNSIGNED", manager.ReBind(1, 2, 0, 0, "other", "", signature, 1));
        }

        [Fact]
        public void RenderGivesA240By64BitmapWithTheInk()
        {
            var manager = new SPManager();
            string signature = Capture(manager, 1, 1, "D");

            byte[] bmp = manager.RenderSigFromString(signature, "D", "", 1, 1, 1);
            // The BMP header starts with "BM" and holds the width at offset 18 and the height at
            // offset 22; the height is taken as absolute because a negative height marks a
            // top-down bitmap.
            Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(bmp, 0, 2));
            Assert.Equal((240, 64), (BitConverter.ToInt32(bmp, 18), Math.Abs(BitConverter.ToInt32(bmp, 22))));
            Assert.True(DarkPixels(bmp) > 0);
        }

        [Fact]
        public void RenderOfGarbageOrAnEmptyStringIsNull()
        {
            var manager = new SPManager();
            // Neither an unparsable nor an empty string renders, and both return null.
            Assert.Null(manager.RenderSigFromString("not a signature", "D", "", 0, 0, 1));
            Assert.Null(manager.RenderSigFromString("", "D", "", 0, 0, 1));
        }

        [Fact]
        public void PenWidthSetOnTheDialogIsUsedByTheRender()
        {
            string signature = Capture(new SPManager(), 0, 1, "D");
            // This dialog uses the same modes and bind data as the capture, so it can decode the
            // signature.
            var dlg = new DlgCapture("D", 0, 1, "", 1);
            int thin = DarkPixels(dlg.RenderSigFromString(signature));

            // A wider pen must darken more pixels than the default width.
            dlg.ImagePenWidth = 4;
            Assert.True(DarkPixels(dlg.RenderSigFromString(signature)) > thin);
        }
    }
}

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
            Pad.WhileOpen(() => dlg.ShowDialog(), d => Pad.Click(d, "OK"));

            Assert.False(dlg.Visible);
            Assert.Equal("UNSIGNED", dlg.SigString);
        }
    }
}

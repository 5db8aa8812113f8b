using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Topaz;
using ValreVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Drives a modal capture dialog from Application.Idle and gives the pen as mouse events on its
    /// pad control, in the pad's 240x64 LCD coordinates.
    /// </summary>
    internal static class Pad
    {
        static Pad()
        {
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
        }

        // Runs showDialog; once its DlgCapture is shown, runs steps on it.
        internal static T WhileOpen<T>(Func<T> showDialog, Action<DlgCapture> steps)
        {
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                var dlg = Application.OpenForms.OfType<DlgCapture>().FirstOrDefault(f => f.Visible);
                if (dlg == null)
                {
                    return;
                }
                Application.Idle -= idle;
                steps(dlg);
            };
            // Closes a dialog that the steps left open, so that a failing test ends.
            var watchdog = new Timer { Interval = 20000 };
            watchdog.Tick += (sender, e) => Application.OpenForms.OfType<DlgCapture>().ToList().ForEach(f => f.Close());
            Application.Idle += idle;
            watchdog.Start();
            try
            {
                return showDialog();
            }
            finally
            {
                Application.Idle -= idle;
                watchdog.Dispose();
            }
        }

        internal static SigPlusNET Control(DlgCapture dlg) => dlg.Controls.OfType<SigPlusNET>().Single();

        internal static void Click(DlgCapture dlg, string text) =>
            dlg.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();

        // A stroke through the given LCD points: press at the first, moves, release at the last.
        internal static void Stroke(DlgCapture dlg, params Point[] lcdPoints)
        {
            var pad = Control(dlg);
            Mouse(pad, "OnMouseDown", lcdPoints[0]);
            foreach (var point in lcdPoints.Skip(1))
            {
                Mouse(pad, "OnMouseMove", point);
            }
            Mouse(pad, "OnMouseUp", lcdPoints.Last());
        }

        internal static void Sign(DlgCapture dlg) =>
            Stroke(dlg, new Point(20, 40), new Point(60, 55), new Point(100, 30), new Point(140, 50));

        internal static void Tap(DlgCapture dlg, Point lcdPoint) => Stroke(dlg, lcdPoint);

        internal static readonly Point OkHotSpot = new Point(180, 8);
        internal static readonly Point ClearHotSpot = new Point(20, 8);

        private static void Mouse(SigPlusNET pad, string method, Point lcd)
        {
            var size = pad.ClientSize;
            var client = new Point((lcd.X * size.Width + 239) / 240, (lcd.Y * size.Height + 63) / 64);
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(pad, new object[] { new MouseEventArgs(MouseButtons.Left, 1, client.X, client.Y, 0) });
        }
    }
}

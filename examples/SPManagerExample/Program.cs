// Example: what a scripting client does with SPManager, ValreVel's COM-visible API (there is no COM
// here, so it is called directly).
using System;
using System.IO;
using ValreVel;

namespace SPManagerExample
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            const string data = "Order 1001";
            var manager = new SPManager();
            manager.SetTabletMode(6);
            manager.SetComPort(1);

            Console.WriteLine("Sign in the window and press OK.");
            // The string returned here is what ReBind below takes, together with the same data
            // string and empty string.
            string signature = manager.DoModal(1, 1, data, "", 1);
            Console.WriteLine("Signature (compression 1, encryption 1): " + signature);

            string rebound = manager.ReBind(1, 1, 0, 2, data, "", signature, 1);
            Console.WriteLine("Rebound (compression 0, encryption 2): " + rebound);

            // Renders the rebound string, not the first one, with the same data; a null result
            // means no signature.bmp is written.
            byte[] bmp = manager.RenderSigFromString(rebound, data, "", 0, 2, 2);
            if (bmp != null)
            {
                File.WriteAllBytes("signature.bmp", bmp);
                Console.WriteLine("Wrote signature.bmp");
            }
            // Read last, so the modes shown are those the manager holds after both DoModal and
            // ReBind have run.
            Console.WriteLine("Modes read back: compression {0}, encryption {1}",
                manager.GetCompressionMode(), manager.GetEncryptionMode());
        }
    }
}

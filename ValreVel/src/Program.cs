using System;
using System.Windows.Forms;

namespace ValreVel
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The parameterless constructor switches the tablet on before Load runs.
            Application.Run(new DlgCapture());
        }
    }
}

// Example: the host's part, and no more. The host application loads the plug-in, calls its entry
// once, then hands it its idle calls.
using System;

namespace PluginHost
{
    internal static class Program
    {
        private static void Main()
        {
            PluginEntry.Init();
            Console.WriteLine("Plug-in started.");
            PluginEntry.Idle(0);
            Console.WriteLine("Idle call handed on.");
        }
    }
}

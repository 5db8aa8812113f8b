using System;

/// <summary>
/// The plug-in's entry: what the host calls when it loads the plug-in, and on its idle calls.
/// </summary>
public static class PluginEntry
{
    /// <summary>
    /// Starts the module as a C++/CLI module starts when it loads, then lets assemblies be found in
    /// the per-user install folder.
    /// </summary>
    public static unsafe void Init()
    {
        b.LanguageSupport languageSupport;
        Module1.ConstructLanguageSupport(&languageSupport);
        try
        {
            Module1.InitializeLanguageSupport(&languageSupport);
        }
        finally
        {
            Module1.DestroyLanguageSupport(&languageSupport);
        }
        AppDomain.CurrentDomain.AssemblyResolve += Module1.ResolveAssembly;
    }

    public static void Idle(byte idleLevel) => Module1.OnIdle(idleLevel);
}

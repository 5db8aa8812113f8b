using System;

/// <summary>
/// How far the native C runtime of this module has started.
/// </summary>
internal enum __scrt_native_startup_state
{
    uninitialized,
    initializing,
    initialized
}

/// <summary>
/// The native wrapper around SPManager: its first member is the handle that holds the manager.
/// </summary>
internal struct SigPlusWrapper
{
    internal ManagedHandle manager;
}

namespace b
{
    internal enum Progress
    {
        NotStarted,
        Started,
        Finished
    }

    /// <summary>
    /// Lives on the stack while the module starts; its first member holds the message of the stage
    /// that is running, for the exception raised when that stage fails.
    /// </summary>
    internal struct LanguageSupport
    {
        internal ManagedMessageHandle message;
    }

    internal class ModuleLoadException : Exception
    {
        internal ModuleLoadException(string message) : base(message)
        {
        }

        internal ModuleLoadException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Raised when the clean-up after a failed start fails too; keeps both exceptions.
    /// </summary>
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        internal ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }

        internal Exception NestedException { get; }
    }

    /// <summary>
    /// Its Module is this module.
    /// </summary>
    internal class ThisModule
    {
    }

    internal class ModuleUninitializer
    {
        internal static readonly ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();

        /// <summary>
        /// The handler runs when this application domain unloads or the process exits.
        /// </summary>
        internal void AddHandler(EventHandler handler)
        {
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
    }
}

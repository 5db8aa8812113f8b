using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// The module's native half: the C runtime, MFC, ATL, Windows and FileMaker API calls declared
    /// with DllImport. Plugin.dll.config maps it to the C library for Mono.
    /// </summary>
    internal const string NativeLibrary = "PluginNative";

    // Counts the starts of the module in this process: InitializeLanguageSupport raises it and
    // OnDomainUnload lowers it.
    [FixedAddressValueType]
    internal static int cnv;

    [FixedAddressValueType]
    internal static bool cnu;

    [FixedAddressValueType]
    internal static bool coa;

    [FixedAddressValueType]
    internal static bool cns;

    [FixedAddressValueType]
    internal static bool cnx;

    // Begin and end of the exit list, both stored encoded, and its capacity in entries.
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* cpx;

    [FixedAddressValueType]
    internal static unsafe delegate*<void>* cqb;

    [FixedAddressValueType]
    internal static ulong cpy;

    // The reason of the DllMain call in progress; no call is in progress at first.
    internal static uint __scrt_native_dllmain_reason = uint.MaxValue;

    internal static __scrt_native_startup_state __scrt_current_native_startup_state;

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dyj(CWnd* p0, int p1, ushort p2, short p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dyj(CWnd* p0, int p1, ushort p2, int p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dyj(CWnd* p0, int p1, ushort p2, uint p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dyj(CWnd* p0, int p1, ushort p2, char* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dyi(CWnd* p0, int p1, ushort p2, ushort p3, void* p4, byte* p5);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* cvm(ulong p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* cua(NativeStd.fe* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ctx(NativeStd.dq* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void cty(NativeStd.dq* p0, NativeStd.dq* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void cxy(NativeStd.NativeToken* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void cxv(NativeStd.NativeSpan* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dcl(NativeStd.kb* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dcn(NativeStd.NativeCursor* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MSGMAP* cvy();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MSGMAP* cwn();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MSGMAP* cxf();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dsc();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dst(ATL.to* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dru();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ehvec_dtor(void* p0, ulong p1, ulong p2, delegate*<void*, void> p3);

    [SecurityCritical]
    internal static unsafe void dvh(b.LanguageSupport* h)
    {
        InitializeDefaultDomain(h);
        RegisterUnloadEvents(h);
        unloadRegistered = 1;
        isInitialized = true;
    }

    /// <summary>
    /// The default domain's callback; this process has only the one domain.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void dut() => KeepDomainAlive(null);

    [SecurityCritical]
    internal static unsafe void dvk() => RunExitCallback(null);

    /// <summary>
    /// Stores the function, encoded, at the end of the exit list. Returns 0 when stored, -1 when
    /// the list was never set up or is full.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_m(delegate*<void> function)
    {
        if (cpy == 0UL)
        {
            return -1;
        }
        var begin = (void**)DecodePointer(cpx);
        var end = (void**)DecodePointer(cqb);
        if ((ulong)(end - begin) >= cpy)
        {
            return -1;
        }
        *end = EncodePointer(function);
        cqb = (delegate*<void>*)EncodePointer(end + 1);
        return 0;
    }

    /// <summary>
    /// Calls the functions stored by _atexit_m, last first, then frees the list; nothing when the
    /// list was never set up (it has a capacity only once _initatexit_m has run).
    /// </summary>
    [SecurityCritical]
    internal static void _exit_callback()
    {
        if (cpy != 0UL)
        {
            RunModuleExitList();
            cpy = 0UL;
        }
    }

    /// <summary>
    /// The same for the application domain's list.
    /// </summary>
    [SecurityCritical]
    internal static void _app_exit_callback()
    {
        if (__exit_list_size_app_domain != 0UL)
        {
            RunAppDomainExitList();
            __exit_list_size_app_domain = 0UL;
        }
    }

    // The lists' pointer fields are read only in the two methods below, once a list exists: Mono
    // cannot compile a method that reads a field typed as a pointer to function pointers.
    [SecurityCritical]
    private static unsafe void RunModuleExitList()
    {
        RunExitList(cpx, cqb);
        cpx = null;
        cqb = null;
    }

    [SecurityCritical]
    private static unsafe void RunAppDomainExitList()
    {
        RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
        __onexitbegin_app_domain = null;
        __onexitend_app_domain = null;
    }

    [SecurityCritical]
    private static unsafe void RunExitList(void* encodedBegin, void* encodedEnd)
    {
        var begin = (void**)DecodePointer(encodedBegin);
        var end = (void**)DecodePointer(encodedEnd);
        while (--end >= begin)
        {
            var function = (delegate*<void>)DecodePointer(*end);
            function();
        }
        Marshal.FreeHGlobal(new IntPtr(begin));
    }

    [SecurityCritical]
    internal static unsafe void dvw(object value) => valueHandle = ((IntPtr)GCHandle.Alloc(value)).ToPointer();

    [SecurityCritical]
    internal static unsafe object dvx() => valueHandle == null ? null : ((GCHandle)new IntPtr(valueHandle)).Target;

    [SecurityCritical]
    internal static unsafe void dvy()
    {
        ((GCHandle)new IntPtr(valueHandle)).Free();
        valueHandle = null;
    }

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dup() => AppDomain.CurrentDomain.IsDefaultAppDomain();

    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool duq() => !AppDomain.CurrentDomain.IsDefaultAppDomain();
}

/*
 * Declares, in one partial class, the native entry points the program calls: C runtime, Win32, MFC
 * and ATL routines plus the FM_ text, data and locale calls. Beside them sit small helpers that
 * native-style code relies on: raw-memory and string plumbing, time-span arithmetic,
 * overflow-checked integer math, MD5 round steps, and ActiveX property and method wrappers that
 * forward dispatch IDs to dyj and dyi. GCHandle slot helpers let native structs hold managed
 * objects, such as the SPManager and the load-error message. The load and unload path shares the
 * cnv counter, exitGuard, the exit-list pointers and a reference-counted lock. The
 * language-support setup must bump cnv before it runs dvh, and OnDomainUnload or
 * CleanupAfterFailure undo that count.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;
using ValreVel;
using fmx;

internal partial class Module1
{
    /// <summary>
    /// OnDomainUnload swaps this to 1 with Interlocked.Exchange and goes on only if the old value
    /// was 0, so only one caller runs the exit callbacks until ResetExitGuard puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int exitGuard;

    /// <summary>
    /// Progress marker for one load phase; ResetInitProgress sets it back to NotStarted, and the
    /// loadProgress, unloadProgress and exitProgress markers below each have their own Reset method
    /// in the same way.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress initProgress;

    [FixedAddressValueType]
    internal static b.Progress loadProgress;

    /// <summary>
    /// Gate for OnDomainUnload: while this is 0 the unload handler returns without touching
    /// exitGuard, cnv or the exit callbacks; ResetUnloadRegistered sets it to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int unloadRegistered;

    /// <summary>
    /// Cleared by ResetInitialized; no other shown member writes it.
    /// </summary>
    [FixedAddressValueType]
    internal static bool isInitialized;

    [FixedAddressValueType]
    internal static b.Progress unloadProgress;

    [FixedAddressValueType]
    internal static b.Progress exitProgress;

    /// <summary>
    /// End cursor of the per-domain exit list; _initatexit_app_domain makes it equal to the begin
    /// pointer, so a freshly made list holds no entries, and both pointers are kept in
    /// EncodePointer form rather than as raw addresses.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Raw pointer form of a GCHandle: GetLockValue rebuilds a boxed GCHandle from it and returns
    /// null while it is null, and SetLockObject clears it before passing the new lock object to
    /// dvw.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* valueHandle;

    /// <summary>
    /// Reference count for the shared lock: AddLockReference resets it to 0 when it creates a new
    /// lock object and then increments it, and ReleaseLockReference calls dvy when the count falls
    /// back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int lockDepth;

    /// <summary>
    /// Capacity of the per-domain exit list in entries; _initatexit_app_domain sets it to 32, which
    /// with 8-byte function pointers exactly fills the 256-byte block it allocates.
    /// </summary>
    [FixedAddressValueType]
    internal static ulong __exit_list_size_app_domain;

    /// <summary>
    /// Start of the per-domain exit list, stored in encoded form; it must go through DecodePointer
    /// before anything can read or write the entries behind it.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Reverses EncodePointer, so the encoded exit-list pointers kept in the fields above can be
    /// turned back into usable addresses.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* DecodePointer(void* _Ptr);

    /// <summary>
    /// _initatexit_m and _initatexit_app_domain pass each new 256-byte block through this before
    /// storing it, so the stored begin and end pointers are never raw addresses.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [SecurityCritical]
    [SuppressUnmanagedCodeSecurity]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* EncodePointer(void* _Ptr);

    /// <summary>
    /// Most imports from here on bind through DllImport to NativeLibrary with the Cdecl convention
    /// and SetLastError set; their parameters are raw pointers and fixed-width integers named p0,
    /// p1 and so on, so each caller must pass the exact native layout and argument order.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fflush(_iobuf* p0);

    /// <summary>
    /// Returns the character buffer of an ATL.ie string; DiffersFrom and EqualsText use it to turn
    /// their second string into the char* that CompareText expects.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* StringPointer(ATL.ie* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong fwrite(void* p0, ulong p1, ulong p2, _iobuf* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _localtime64_s(tm* p0, long* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong wcsftime(char* p0, ulong p1, char* p2, tm* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StringLength(ATL.ie* p0);

    /// <summary>
    /// ThrowHResult calls this only for the single out-of-memory code it checks for; every other
    /// code goes to AfxThrowOleException.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowMemoryException();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowOleException(int p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* ConstructString(ATL.ig* p0, char* p1);

    /// <summary>
    /// DeleteString calls this first and only then decides, from its flags, whether to free the
    /// string's own storage.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyString(ATL.ig* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* _wfopen(char* p0, char* p1);

    /// <summary>
    /// GetInstanceID draws from this after reseeding with srand, so the sequence it sees depends
    /// only on the current _time64 second.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int rand();

    /// <summary>
    /// A null argument only returns the time; GetInstanceID, SetCurrentTime and GetTime64 all call
    /// it this way or pass the caller's pointer through.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _time64(long* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void srand(uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wrename(char* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _waccess(char* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wunlink(char* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* malloc(ulong p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wmkdir(char* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wchdir(char* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SHGetFolderPathW(HWND__* p0, int p1, void* p2, uint p3, char* p4);

    /// <summary>
    /// ConstructCharBuffer gets its buffer from here, and DestroyCharBuffer gives it back through
    /// the single-argument DeleteArray, so the two must stay paired.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(ulong p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void free(void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _invalid_parameter_noinfo_noreturn();

    /// <summary>
    /// Declared with MethodImpl only and no DllImport; Allocate, AllocateObjectMemory and the
    /// below-4096 branch of AllocateChars and AllocateBytes all get their memory from it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(ulong p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrDestroy(void* p0);

    /// <summary>
    /// Sized array release; the unsized DeleteArray further down is the one DestroyCharBuffer uses.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0, ulong p1);

    /// <summary>
    /// Sized release; DeleteString calls it with a size of 8 when bit 0 of its flags is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0, ulong p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_destroy(__std_exception_data* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __std_exception_copy(__std_exception_data* p0, __std_exception_data* p1);

    /// <summary>
    /// The uint overload of CreateDialog below turns a numeric template ID into this char* form
    /// before calling it.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreateDialog(CDialog* p0, char* p1, CWnd* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EnableWindow(HWND__* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* AssignString(ATL.ig* p0, ATL.ig* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DDX_Text(CDataExchange* p0, int p1, ATL.ig* p2);

    /// <summary>
    /// Unsized release used by FreeMemory.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* AssignString(ATL.ig* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* ConstructString(ATL.ig* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyDialog(CDialog* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CDialog* ConstructDialog(CDialog* p0, uint p1, CWnd* p2);

    /// <summary>
    /// SendMessage below forwards all four arguments here unchanged.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long SendMessageW(HWND__* p0, uint p1, ulong p2, long p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InitDialog(CDialog* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MODULE_STATE* AfxGetModuleState();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HICON__* LoadIconW(HINSTANCE__* p0, char* p1);

    /// <summary>
    /// LoadAppIcon and LoadBitmapResource pass a resource ID and a numeric resource type here to
    /// find the module holding the resource, then load from that module.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* AfxFindResourceHandle(char* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fputs(sbyte* p0, _iobuf* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* fopen(sbyte* p0, sbyte* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong wcstombs(sbyte* p0, char* p1, ulong p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* ConstructString(ATL.ig* p0, ATL.ig* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long DoModal(CDialog* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RestoreModuleState(AFX_MAINTAIN_STATE2* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MODULE_STATE* AfxGetStaticModuleState();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe AFX_MAINTAIN_STATE2* MaintainModuleState(AFX_MAINTAIN_STATE2* p0, AFX_MODULE_STATE* p1);

    /// <summary>
    /// DestroyApp casts a CPCES_SigCaptApp pointer to CWinApp and ends up here, so that app object
    /// must begin with its CWinApp part.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyWinApp(CWinApp* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CWinApp* ConstructWinApp(CWinApp* p0, char* p1);

    /// <summary>
    /// The FM_ imports all take an _fmxcpt pointer as their last argument, next to the object
    /// pointer and values they work on.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_ExprEnv_UnRegisterScriptStep(QuadChar* p0, short p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_ExprEnv_UnRegisterExternalFunction(QuadChar* p0, short p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Text* FM_Text_Constructor1(_fmxcpt* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Text_Delete(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Text_Assign(void* p0, sbyte* p1, int p2, _fmxcpt* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe QuadChar* FM_QuadChar_Constructor2(sbyte p0, sbyte p1, sbyte p2, sbyte p3, _fmxcpt* p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_QuadChar_Delete(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* TakeSubstring(ATL.ig* p0, ATL.ig* p1, int p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* TrimString(ATL.ig* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FindText(ATL.ig* p0, char* p1, int p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReplaceText(ATL.ig* p0, char* p1, char* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InsertText(ATL.ig* p0, int p1, char* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* AppendText(ATL.ig* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* AppendText(ATL.ig* p0, ATL.ie* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* ConstructString(ATL.ig* p0, byte* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U2)]
    internal static extern unsafe char CharAt(ATL.ie* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int QueryStatusCode(CHttpFile* p0, uint* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroySession(CInternetSession* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SendRequest(CHttpFile* p0, char* p1, uint p2, void* p3, uint p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AddRequestHeaders(CHttpFile* p0, ATL.ig* p1, uint p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CHttpFile* OpenRequest(CHttpConnection* p0, int p1, char* p2, char* p3, ulong p4, char** p5, char* p6, uint p7);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CHttpConnection* GetHttpConnection(CInternetSession* p0, char* p1, ushort p2, char* p3, char* p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CloseSession(CInternetSession* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CInternetSession* ConstructSession(CInternetSession* p0, char* p1, ulong p2, uint p3, char* p4, char* p5, uint p6);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AfxIsValidAddress(void* p0, ulong p1, int p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CFile* ConstructFile(CFile* p0, char* p1, uint p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetAdaptersInfo(_IP_ADAPTER_INFO* p0, uint* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GlobalFree(void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetNetworkParams(FIXED_INFO_W2KSP1* p0, uint* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GlobalAlloc(uint p0, ulong p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetVolumeInformationW(char* p0, char* p1, uint p2, uint* p3, uint* p4, uint* p5, char* p6, uint p7);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void RemoveFile(char* p0, ATL.CAtlTransactionManager* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _gmtime64_s(tm* p0, long* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileStatus(CFile* p0, CFileStatus* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* calloc(ulong p0, ulong p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* _itow(int p0, char* p1, int p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint ReadFromFile(CFile* p0, void* p1, uint p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OpenFile(CFile* p0, char* p1, uint p2, CFileException* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CException* ConstructException(CException* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CFile* ConstructFile(CFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetFileStatus(char* p0, CFileStatus* p1, ATL.CAtlTransactionManager* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileStatus(char* p0, CFileStatus* p1, ATL.CAtlTransactionManager* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void CloseFile(CFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void WriteToFile(CFile* p0, void* p1, uint p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyFile(CFile* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CFile* ConstructFile(CFile* p0, void* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileW(char* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wtoi(char* p0);

    /// <summary>
    /// Returns 0 when the two strings match; DiffersFrom and EqualsText test only whether the
    /// result is 0 or not.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CompareText(ATL.ig* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* AppendText(ATL.ig* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int iswalnum(ushort p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* AssignString(ATL.ig* p0, sbyte* p1);

    /// <summary>
    /// wcschr below is a thin wrapper that forwards to this.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* FindChar(char* p0, [MarshalAs(UnmanagedType.U2)] char p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyLocator(CGopherLocator* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* GetBuffer(ATL.ie* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CompareTextNoCase(ATL.ig* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool IsEmptyString(ATL.ie* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetStockObject(int p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SetTextColor(HDC__* p0, uint p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PostMessageW(HWND__* p0, uint p1, ulong p2, long p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int EndDialog(HWND__* p0, long p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MoveWindow(HWND__* p0, int p1, int p2, int p3, int p4, int p5);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int GetSystemMetrics(int p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ShowWindow(HWND__* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* GetDlgItem(HWND__* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* SetFocus(HWND__* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetDlgItemTextW(HWND__* p0, int p1, char* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetSystemTime(_SYSTEMTIME* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetBkMode(HDC__* p0, int p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HDC__* GetDC(HWND__* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int OffsetRect(tagRECT* p0, int p1, int p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CopyRect(tagRECT* p0, tagRECT* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetWindowRect(HWND__* p0, tagRECT* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* GetDesktopWindow();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HWND__* GetActiveWindow();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int LoadStringW(HINSTANCE__* p0, uint p1, char* p2, int p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void SetAtGrow(CStringArray* p0, long p1, ATL.ig* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyStringArray(CStringArray* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CStringArray* ConstructStringArray(CStringArray* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ig* ConstructString(ATL.ig* p0, sbyte* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void AfxThrowInvalidArgException();

    /// <summary>
    /// CopyChars relies on this, so the source and destination ranges may overlap.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, ulong p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe FixPt* FM_DataVect_AtAsNumber(void* p0, uint p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Text* FM_DataVect_AtAsText(void* p0, uint p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FM_DataVect_Size(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_BinaryData_AddSIZEData(void* p0, short p1, short p2, _fmxcpt* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_BinaryData_AddFNAMData(void* p0, Text* p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe BinaryData* FM_BinaryData_Constructor1(_fmxcpt* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_BinaryData_Delete(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_BinaryData_Add(void* p0, QuadChar* p1, uint p2, void* p3, _fmxcpt* p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_BinaryData_GetData(void* p0, int p1, uint p2, uint p3, void* p4, _fmxcpt* p5);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FM_BinaryData_GetSize(void* p0, int p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Data_SetBinaryData(void* p0, BinaryData* p1, [MarshalAs(UnmanagedType.U1)] bool p2, _fmxcpt* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe short FM_Data_SetAsText(void* p0, Text* p1, Locale* p2, int p3, _fmxcpt* p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Locale* FM_Data_GetLocale(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FM_Text_Find(void* p0, Text* p1, uint p2, _fmxcpt* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Text_DeleteText(void* p0, uint p1, uint p2, _fmxcpt* p3);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Text_GetUnicode(void* p0, ushort* p1, uint p2, uint p3, _fmxcpt* p4);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Text_AssignUnicode(void* p0, ushort* p1, _fmxcpt* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Text_GetBytes(void* p0, sbyte* p1, uint p2, uint p3, uint p4, int p5, _fmxcpt* p6);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint FM_Text_GetSize(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FM_FixPt_AsLong(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe Locale* FM_Locale_Constructor1(int p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FM_Locale_Delete(void* p0, _fmxcpt* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetProperty(CWnd* p0, int p1, ushort p2, void* p3);

    /// <summary>
    /// GetSigPlusClass and GetSigSignClass both return this same runtime class.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CRuntimeClass* GetWndClass();

    /// <summary>
    /// DestroySigPlus and DestroySigSign both release their control through this, after casting to
    /// CWnd.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyWnd(CWnd* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe CWnd* ConstructWnd(CWnd* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreateControl(CWnd* p0, _GUID* p1, char* p2, uint p3, tagRECT* p4, CWnd* p5, uint p6, CFile* p7, int p8, char* p9);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.ie* ConstructSimpleString(ATL.ie* p0, ATL.IAtlStringMgr* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.IAtlStringMgr* AfxGetStringManager();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroySimpleString(ATL.ie* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);

    /// <summary>
    /// InitCriticalSection calls this with zero spin count and zero flags, and treats a zero return
    /// as failure, reading the reason from GetLastError.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InitializeCriticalSectionEx(_RTL_CRITICAL_SECTION* p0, uint p1, uint p2);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ATL.CAtlComModule* ConstructComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyComModule(ATL.CAtlComModule* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void TermComModule(ATL.CAtlComModule* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* GetProcessHeap();

    /// <summary>
    /// TermCriticalSection calls this and then returns 0 with no error check.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnregisterClassW(char* p0, HINSTANCE__* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapDestroy(void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapAlloc(void* p0, uint p1, ulong p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* HeapReAlloc(void* p0, uint p1, void* p2, ulong p3);

    /// <summary>
    /// CopyBstr reads the byte length here so that its copy keeps the exact byte count, including
    /// embedded zero characters.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SysStringByteLen(char* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocStringByteLen(sbyte* p0, uint p1);

    /// <summary>
    /// InitCriticalSection reads this right after a failed InitializeCriticalSectionEx call, before
    /// anything else can change the thread's error value.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// CopyVariant casts an ATL.CComVariant pointer to tagVARIANT and calls this, so the wrapper's
    /// first bytes must be the VARIANT itself.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int VariantCopy(tagVARIANT* p0, tagVARIANT* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe ulong HeapSize(void* p0, uint p1, void* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int HeapFree(void* p0, uint p1, void* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadImageW(HINSTANCE__* p0, char* p1, uint p2, int p3, int p4, uint p5);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteObject(void* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AttachGdiObject(CGdiObject* p0, void* p1);

    /// <summary>
    /// LoadBitmapResource loads the bitmap here and hands the handle straight to AttachGdiObject.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HBITMAP__* LoadBitmapW(HINSTANCE__* p0, char* p1);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteGdiObject(CGdiObject* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int AfxMessageBox(char* p0, uint p1, uint p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern int AfxIsModuleDll();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int InternalDllMain(HINSTANCE__* p0, uint p1, void* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* AfxGetInstanceHandleHelper();

    /// <summary>
    /// PostRawDllMain construction calls this with reason 1 and its destruction, like
    /// NotifyRawDllDetach, calls it with reason 0, always passing null module and reserved
    /// pointers.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RawDllMain(HINSTANCE__* p0, uint p1, void* p2);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception_context();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void** __current_exception();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// RunExitCallback calls this only while cnx is set, and then clears cnx, so a second
    /// RunExitCallback does not repeat it.
    /// </summary>
    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    [DllImport(NativeLibrary, SetLastError = true, CallingConvention = CallingConvention.Cdecl)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void abort();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_wait_v2();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_notify();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_unlock();

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    internal static extern void _Init_thread_lock();

    /// <summary>
    /// Releases the exception object behind an exception_ptr slot; it does not reset the slot
    /// itself.
    /// </summary>
    internal static unsafe void DestroyExceptionPtr(NativeStd.exception_ptr* h) =>
        __ExceptionPtrDestroy(h);

    /// <summary>
    /// Largest value a pointer difference can report for these containers, the full positive long
    /// range.
    /// </summary>
    internal static long MaxDifference() => long.MaxValue;

    /// <summary>
    /// Plain allocation with no size threshold, unlike AllocateChars and AllocateBytes, which send
    /// 4096 bytes and up to cvm.
    /// </summary>
    internal static unsafe void* Allocate(ulong _Bytes) => @new(_Bytes);

    /// <summary>
    /// These container and iterator hooks, OrphanAll, SwapProxyAndIterators and AllocateProxy, have
    /// empty bodies, so no iterator tracking or proxy state is kept anywhere in this class.
    /// </summary>
    internal static unsafe void OrphanAll(NativeStd._Container_base0* h)
    {
    }

    internal static unsafe void SwapProxyAndIterators(NativeStd._Container_base0* h, NativeStd._Container_base0* other)
    {
    }

    internal static unsafe void AllocateProxy(NativeStd._Container_base0* h, NativeStd._Fake_allocator* allocator)
    {
    }

    /// <summary>
    /// Copies only the first 8 bytes of _Right into h and returns h, so the caller can chain the
    /// result like an assignment.
    /// </summary>
    internal static unsafe NativeStd._Iterator_base12* CopyIteratorBase(
        NativeStd._Iterator_base12* h,
        NativeStd._Iterator_base12* _Right)
    {
        *(long*)h = *(long*)_Right;
        return h;
    }

    /// <summary>
    /// Returns h without writing to it; the allocator and container arguments take no part in the
    /// result.
    /// </summary>
    internal static unsafe NativeStd._Fake_proxy_ptr_impl* ConstructFakeProxy(
        NativeStd._Fake_proxy_ptr_impl* h,
        NativeStd._Fake_allocator* allocator,
        NativeStd._Container_base0* container) =>
        h;

    internal static unsafe void ReleaseFakeProxy(NativeStd._Fake_proxy_ptr_impl* h)
    {
    }

    /// <summary>
    /// Gives a number from 0 to 9998 by reseeding rand with the current second and rejecting large
    /// draws; two calls within the same second reseed identically and return the same value.
    /// </summary>
    internal static unsafe int GetInstanceID()
    {
        srand((uint)_time64(null));
        int num;
        // Draws of 29997 and above are thrown away; since 29997 is 3 × 9999, each result k from 0
        // to 9998 comes from exactly three draws (3k, 3k+1, 3k+2), so all results are equally
        // likely; for example a draw of 29996 gives 9998 and a draw of 3 gives 1.
        do {
            num = rand();
        }
        while (29997 <= num);

        return num / 3;
    }

    /// <summary>
    /// Always reports 0 and never writes through path, so a caller must not expect *path to be set
    /// after this call.
    /// </summary>
    internal static unsafe int GetLogFilePath(PluginLogger* h, char** path) => 0;

    internal static unsafe void OrphanStringIterators(NativeStd.fa* h)
    {
    }

    internal static unsafe void ReleaseStringProxy(NativeStd.fe* h)
    {
    }

    /// <summary>
    /// The allocator is taken to sit at offset 0 of the string pair, so the same address is
    /// returned with a new type; GetWideAllocator does the same for the wide form.
    /// </summary>
    internal static unsafe NativeStd.fi* GetAllocator(NativeStd.dq* h) => (NativeStd.fi*)h;

    internal static unsafe NativeStd.fi* GetWideAllocator(NativeStd.dq* h) => (NativeStd.fi*)h;

    internal static unsafe void DestroyBuffer(NativeStd.fe._Bxty* h)
    {
    }

    /// <summary>
    /// Allocators here carry no state, so copying, converting or constructing one just hands back
    /// the target pointer.
    /// </summary>
    internal static unsafe NativeStd.fi* CopyAllocator(NativeStd.fi* h, NativeStd.fi* _Al) => h;

    [SpecialName]
    internal static unsafe NativeStd.fi* ConstructAllocator(NativeStd.fi* h, NativeStd.fi* other) => h;

    /// <summary>
    /// Like GetAllocator, reads the allocator at offset 0 of the value holder by a pointer cast
    /// alone.
    /// </summary>
    internal static unsafe NativeStd.fi* GetValueAllocator(NativeStd.fa* h) => (NativeStd.fi*)h;

    internal static unsafe NativeStd.fi* GetWideValueAllocator(NativeStd.fa* h) => (NativeStd.fi*)h;

    internal static unsafe void CopyAllocatorPair(NativeStd.dq* h, NativeStd.dq* _Right)
    {
    }

    internal static unsafe void ActivateSsoBuffer(NativeStd.fe._Bxty* h)
    {
    }

    internal static unsafe void OrphanStringAll(NativeStd.fe* h)
    {
    }

    /// <summary>
    /// Copies one byte from _Right to _Left; the two may be the same address.
    /// </summary>
    internal static unsafe void AssignChar(sbyte* _Left, sbyte* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Returns the pointer to the larger value, _Left on ties; for values 7 and 7 it returns _Left,
    /// for 3 and 9 it returns _Right.
    /// </summary>
    internal static unsafe ulong* MaxOf(ulong* _Left, ulong* _Right) => *_Left >= *_Right ? _Left : _Right;

    /// <summary>
    /// Returns the pointer to the smaller value, _Left on ties; because a pointer comes back, a
    /// caller can write through the chosen one.
    /// </summary>
    internal static unsafe ulong* MinOf(ulong* _Left, ulong* _Right) => *_Right >= *_Left ? _Left : _Right;

    internal static unsafe NativeStd.fi* ForwardAllocator(NativeStd.fi* _Arg) => _Arg;

    internal static unsafe NativeStd.fe* AddressOfString(NativeStd.fe* _Val) => _Val;

    internal static unsafe void AssignCharPointer(sbyte** _Obj, sbyte** h)
    {
        *_Obj = *h;
    }

    internal static unsafe sbyte* UnfancyPointer(sbyte* _Ptr) => _Ptr;

    internal static unsafe void DestroyCharPointer(sbyte** _Obj)
    {
    }

    [SpecialName]
    internal static unsafe NativeStd.fh* ConvertAllocator(NativeStd.fh* h, NativeStd.fh* other) => h;

    /// <summary>
    /// The string limit is long.MaxValue (2^63 - 1) widened to ulong, half of the ulong.MaxValue
    /// that MaxAllocatorSize reports, so the string limit is the stricter of the two.
    /// </summary>
    internal static unsafe ulong MaxStringSize(NativeStd.dq* h) => long.MaxValue;

    internal static unsafe ulong MaxAllocatorSize(NativeStd.fi* allocator) => ulong.MaxValue;

    internal static unsafe NativeStd.fi* SelectAllocator(NativeStd.fi* _Arg) => _Arg;

    /// <summary>
    /// Asks AllocateChars for one more element than *_Capacity and puts *_Capacity back before
    /// returning, so the caller still sees the capacity it asked for; a capacity of 15 allocates 16
    /// bytes and leaves 15 in place.
    /// </summary>
    internal static unsafe sbyte* AllocateForCapacity(NativeStd.fi* _Al, ulong* _Capacity)
    {
        *_Capacity += 1UL;
        sbyte* result = AllocateChars(_Al, *_Capacity);
        *_Capacity -= 1UL;
        return result;
    }

    internal static unsafe void ConstructCharPointer(sbyte** _Obj, sbyte** h) => *_Obj = *h;

    internal static unsafe sbyte** AddressOfCharPointer(sbyte** _Val) => _Val;

    internal static unsafe sbyte** ForwardCharPointer(sbyte** _Arg) => _Arg;

    /// <summary>
    /// Same allocation path as AllocateChars, with the count read through a pointer.
    /// </summary>
    internal static unsafe sbyte* AllocateCount(NativeStd.fi* _Al, ulong* _Count) => AllocateChars(_Al, *_Count);

    internal static unsafe sbyte** MoveCharPointer(sbyte** _Arg) => _Arg;

    internal static unsafe sbyte* AllocateChars(NativeStd.fi* h, ulong _Count)
    {
        void* result;
        // A zero count returns null instead of a zero-length block, so callers must not treat null
        // as failure when they asked for nothing.
        if (_Count == 0UL) {
            result = null;
        } else if (_Count >= 4096UL) {
            result = cvm(_Count);
        }
        else {
            result = @new(_Count);
        }
        return (sbyte*)result;
    }

    internal static unsafe void* AllocateBytes(ulong _Bytes)
    {
        if (_Bytes == 0UL) {
            return null;
        }
        if (_Bytes >= 4096UL) {
            return cvm(_Bytes);
        }
        return @new(_Bytes);
    }

    internal static ulong GetCount(ulong _Count) => _Count;

    /// <summary>
    /// Placement form: returns _Where and never allocates, so the caller owns the storage and _Size
    /// plays no part.
    /// </summary>
    internal static unsafe void* @new(ulong _Size, void* _Where) => _Where;

    /// <summary>
    /// The time value is kept as a 64-bit second count in the first 8 bytes of the CTime;
    /// GetTimeValue reads it back from the same place.
    /// </summary>
    internal static unsafe ATL.CTime* ConstructTime(ATL.CTime* h, long time)
    {
        *(long*)h = time;
        return h;
    }

    /// <summary>
    /// Stores the current _time64 seconds in the same 8-byte slot that ConstructTime writes.
    /// </summary>
    internal static unsafe ATL.CTime* SetCurrentTime(ATL.CTime* h)
    {
        *(long*)h = _time64(null);
        return h;
    }

    /// <summary>
    /// Converts a failing code into an MFC exception: the one out-of-memory code goes to
    /// AfxThrowMemoryException, and any code that reaches the last line goes to
    /// AfxThrowOleException with the code itself.
    /// </summary>
    internal static void ThrowHResult(int hr)
    {
        if (hr == -2147024882)
        {
            AfxThrowMemoryException();
        }
        AfxThrowOleException(hr);
    }

    /// <summary>
    /// Fixed flags value 3, bits 0 and 1 both set.
    /// </summary>
    internal static uint GetDefaultFlags() => 3U;

    /// <summary>
    /// Passes _Time straight to _time64, so null is allowed and the current time is returned either
    /// way.
    /// </summary>
    internal static unsafe long GetTime64(long* _Time) => _time64(_Time);

    internal static unsafe void* @new(ulong _Size, void* _Where, q.__clr_placement_new_t tag) => _Where;

    /// <summary>
    /// The message map comes only from cvy(); the dialog pointer plays no part in the result.
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetConfigMessageMap(DlgConfig* h) => cvy();

    /// <summary>
    /// Turns a numeric template ID into the pointer form the native CreateDialog expects; only the
    /// low 16 bits survive the ushort cast, so an ID of 0x10065 becomes 0x0065.
    /// </summary>
    internal static unsafe int CreateDialog(CDialog* h, uint nIDTemplate, CWnd* pParentWnd) =>
        CreateDialog(h, (char*)(ushort)nIDTemplate, pParentWnd);

    /// <summary>
    /// DumpObject, AssertValidObject, SerializeObject and DoDataExchange have empty bodies, so
    /// these base hooks do nothing here.
    /// </summary>
    internal static unsafe void DumpObject(CObject* h, CDumpContext* dc)
    {
    }

    internal static unsafe void AssertValidObject(CObject* h)
    {
    }

    internal static unsafe void SerializeObject(CObject* h, CArchive* ar)
    {
    }

    internal static unsafe void DoDataExchange(CWnd* h, CDataExchange* pDX)
    {
    }

    /// <summary>
    /// Unsized release of p through delete; p must have come from a matching new.
    /// </summary>
    internal static unsafe void FreeMemory(void* p) => delete(p);

    /// <summary>
    /// The error dialog's message map comes only from cwn().
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetErrorMessageMap(DlgError* h) => cwn();

    internal static unsafe long SendMessage(HWND__* hWnd, uint Msg, ulong wParam, long lParam) =>
        SendMessageW(hWnd, Msg, wParam, lParam);

    /// <summary>
    /// The icon ID doubles as the resource name in pointer form, as in CreateDialog; the module
    /// that holds it is found first with resource type 14, and LoadIconW is then asked for the same
    /// ID in that module.
    /// </summary>
    internal static unsafe HICON__* LoadAppIcon(CWinApp* h, uint nIDResource)
    {
        char* resourceName = (char*)(ushort)nIDResource;
        return LoadIconW(AfxFindResourceHandle(resourceName, (char*)14), resourceName);
    }

    /// <summary>
    /// The app's message map comes only from cxf().
    /// </summary>
    internal static unsafe AFX_MSGMAP* GetAppMessageMap(CPCES_SigCaptApp* h) => cxf();

    /// <summary>
    /// Treats the app object as its CWinApp base at offset 0 and releases it through DestroyWinApp.
    /// </summary>
    internal static unsafe void DestroyApp(CPCES_SigCaptApp* h) => DestroyWinApp((CWinApp*)h);

    /// <summary>
    /// DestroyQuadCharPtr and DestroyTextPtr reinterpret the holder and pass it to cxy and cxv
    /// respectively.
    /// </summary>
    internal static unsafe void DestroyQuadCharPtr(QuadCharUniquePtr* h) => cxy((NativeStd.NativeToken*)h);

    internal static unsafe void DestroyTextPtr(TextUniquePtr* h) => cxv((NativeStd.NativeSpan*)h);

    /// <summary>
    /// AssemblyResolve-style handler that probes one fixed folder under the user's local
    /// application data for the requested assembly and loads it from there.
    /// </summary>
    internal static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
    {
        // The folder is built by appending a fixed relative path with backslashes, so the lookup
        // only fits Windows path rules.
        var assemblyDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
            + "\\GARNOVIO\\SIGCAPT\\SigPlusNET";

        var assemblyPath = Path.Combine(assemblyDir, new AssemblyName(args.Name).Name + ".dll");

        // Returning null tells the runtime this handler could not resolve the name, letting other
        // handlers or the normal failure take over.
        if (!File.Exists(assemblyPath)) return null;

        // LoadFrom loads by path, so the file found above is the one that binds, whatever its
        // version.
        return Assembly.LoadFrom(assemblyPath);
    }

    /// <summary>
    /// Idle notification with an empty body; the idle level has no effect.
    /// </summary>
    internal static void OnIdle(byte idleLevel)
    {
    }

    /// <summary>
    /// GetText and GetTextPointer both read the Text pointer stored in the first slot of the holder
    /// and do not change ownership.
    /// </summary>
    internal static unsafe Text* GetText(NativeStd.NativeSpan* h) => *(Text**)h;

    internal static unsafe Text* GetTextPointer(NativeStd.NativeSpan* h) => *(Text**)h;

    /// <summary>
    /// Reads the QuadChar pointer from the first slot of the holder, the slot ConstructQuadCharPtr
    /// nulls.
    /// </summary>
    internal static unsafe QuadChar* GetQuadChar(NativeStd.NativeToken* h) => *(QuadChar**)h;

    /// <summary>
    /// Tuple access is a pure pointer cast: the stored element sits at offset 0 of the holder.
    /// </summary>
    internal static unsafe NativeStd.ky* GetQuadCharTuple(NativeStd.kx* h) => (NativeStd.ky*)h;

    internal static unsafe NativeStd.le* GetTextTuple(NativeStd.ld* h) => (NativeStd.le*)h;

    /// <summary>
    /// Sets the owned pointer to null so a new holder owns nothing until ExchangeQuadChar puts
    /// something in.
    /// </summary>
    internal static unsafe NativeStd.NativeToken* ConstructQuadCharPtr(NativeStd.NativeToken* h)
    {
        *(QuadChar**)h = null;
        return h;
    }

    /// <summary>
    /// Same as ConstructQuadCharPtr but for a Text holder.
    /// </summary>
    internal static unsafe NativeStd.NativeSpan* ConstructTextPtr(NativeStd.NativeSpan* h)
    {
        *(Text**)h = null;
        return h;
    }

    /// <summary>
    /// Stores *_New_val into *_Val and returns the old pointer, which the caller now owns;
    /// *_New_val itself is left as it was.
    /// </summary>
    internal static unsafe Text* ExchangeText(Text** _Val, Text** _New_val)
    {
        Text* myptr = *_Val;
        *_Val = *_New_val;
        return myptr;
    }

    /// <summary>
    /// Same exchange as ExchangeText for QuadChar pointers; the old value returned is the caller's
    /// to release.
    /// </summary>
    internal static unsafe QuadChar* ExchangeQuadChar(QuadChar** _Val, QuadChar** _New_val)
    {
        QuadChar* myptr = *_Val;
        *_Val = *_New_val;
        return myptr;
    }

    /// <summary>
    /// Tuple construction writes null into the first slot, matching ConstructTextPtr; the tag
    /// argument only selects the overload.
    /// </summary>
    internal static unsafe NativeStd.ld* ConstructTextTuple(NativeStd.ld* h, NativeStd._Zero_then_variadic_args_t tag)
    {
        *(Text**)h = null;
        return h;
    }

    internal static unsafe NativeStd.kx* ConstructQuadCharTuple(NativeStd.kx* h, NativeStd._Zero_then_variadic_args_t tag)
    {
        *(QuadChar**)h = null;
        return h;
    }

    /// <summary>
    /// Fixed idle delay of 5000; GetNullHandle and GetZeroFlags likewise return fixed null and 0
    /// for any app pointer.
    /// </summary>
    internal static unsafe uint GetIdleDelay(CWinApp* h) => 5000U;

    internal static unsafe void* GetNullHandle(CWinApp* h) => null;

    internal static unsafe uint GetZeroFlags(CWinApp* h) => 0U;

    /// <summary>
    /// Placement delete pairs with the placement new forms that return _Where, so there is nothing
    /// to release.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place, i.__clr_placement_new_t tag)
    {
    }

    /// <summary>
    /// Always reports 0.
    /// </summary>
    internal static int _AfxInitManaged() => 0;

    internal static unsafe void* @new(ulong _Size, void* _Where, i.__clr_placement_new_t tag) => _Where;

    /// <summary>
    /// Rotates x left by n bits; for x = 0x80000001 and n = 1, x &gt;&gt; 31 gives 1 and x &lt;&lt;
    /// 1 gives 0x00000002, so the result is 0x00000003; n is meant to stay within 1 to 31.
    /// </summary>
    internal static unsafe uint RotateLeft(CMD5Checksum* h, uint x, int n) => x >> 32 - n | x << n;

    /// <summary>
    /// One MD5 round-1 step: A becomes B + rotl(A + F(B,C,D) + X + T, S), where F takes bits of C
    /// where B is 1 and bits of D where B is 0; for B = 0xFFFF0000, C = 0x12345678, D = 0x9ABCDEF0,
    /// F gives 0x1234DEF0.
    /// </summary>
    internal static unsafe void TransformF(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        *A += (~B & D | B & C) + X + T;
        // The rotation is done inline with the same shift pair as RotateLeft; S must stay within 1
        // to 31, and the sum above wraps modulo 2^32 as uint arithmetic does.
        uint value = *A;
        *A = (value >> (int)(32 - S) | value << (int)S) + B;
    }

    /// <summary>
    /// MD5 round-2 step: the selector is D, so bits come from B where D is 1 and from C where D is
    /// 0, then the same add, rotate and add-B sequence follows.
    /// </summary>
    internal static unsafe void TransformG(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        *A += (~D & C | B & D) + X + T;
        uint value = *A;
        *A = (value >> (int)(32 - S) | value << (int)S) + B;
    }

    /// <summary>
    /// MD5 round-3 step: the mixing function is the bitwise parity B ^ C ^ D.
    /// </summary>
    internal static unsafe void TransformH(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        *A += (B ^ C ^ D) + X + T;
        uint value = *A;
        *A = (value >> (int)(32 - S) | value << (int)S) + B;
    }

    /// <summary>
    /// MD5 round-4 step: the mixing function is C ^ (B | ~D).
    /// </summary>
    internal static unsafe void TransformI(CMD5Checksum* h, uint* A, uint B, uint C, uint D, uint X, uint S, uint T)
    {
        *A += ((~D | B) ^ C) + X + T;
        uint value = *A;
        *A = (value >> (int)(32 - S) | value << (int)S) + B;
    }

    /// <summary>
    /// True when CompareText reports any nonzero difference; EqualsText below is its exact
    /// negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DiffersFrom(ATL.ig* str1, char* psz2) => CompareText(str1, psz2) != 0;

    /// <summary>
    /// The second CString is first reduced to its character buffer through StringPointer, so both
    /// overloads compare by the same CompareText call.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool DiffersFrom(ATL.ig* str1, ATL.ig* str2) =>
        CompareText(str1, StringPointer((ATL.ie*)str2)) != 0;

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsText(ATL.ig* str1, ATL.ig* str2) =>
        CompareText(str1, StringPointer((ATL.ie*)str2)) == 0;

    /// <summary>
    /// Stores the span as total seconds in a long; 1 day, 2 hours, 3 minutes and 4 seconds gives
    /// ((24 + 2) × 60 + 3) × 60 + 4 = 93784, and the 24L widens the math to long before any product
    /// is formed.
    /// </summary>
    internal static unsafe ATL.CTimeSpan* ConstructTimeSpan(ATL.CTimeSpan* h, int lDays, int nHours, int nMins, int nSecs)
    {
        *(long*)h = ((lDays * 24L + nHours) * 60L + nMins) * 60L + nSecs;
        return h;
    }

    /// <summary>
    /// Reads the raw second count written by the ConstructTimeSpan overloads.
    /// </summary>
    internal static unsafe long GetTimeSpan(ATL.CTimeSpan* h) => *(long*)h;

    /// <summary>
    /// Empty body, so destroying the exception base releases nothing here.
    /// </summary>
    internal static unsafe void DestroyException(CException* h)
    {
    }

    /// <summary>
    /// A default span is zero seconds.
    /// </summary>
    internal static unsafe ATL.CTimeSpan* ConstructTimeSpan(ATL.CTimeSpan* h)
    {
        *(long*)h = 0L;
        return h;
    }

    /// <summary>
    /// Integer division truncates toward zero: 93784 seconds gives 1 day, and -90000 gives -1.
    /// </summary>
    internal static unsafe long GetDays(ATL.CTimeSpan* h) => *(long*)h / 86400L;

    internal static unsafe void delete(void* pointer, void* place, g.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, g.__clr_placement_new_t tag) => _Where;

    /// <summary>
    /// Returns the 64-bit seconds stored by ConstructTime or SetCurrentTime.
    /// </summary>
    internal static unsafe long GetTimeValue(ATL.CTime* h) => *(long*)h;

    /// <summary>
    /// char* form of EqualsText; true only when CompareText returns exactly 0.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqualsText(ATL.ig* str1, char* psz2) => CompareText(str1, psz2) == 0;

    /// <summary>
    /// Truncating division again: 93784 seconds is 1563 whole minutes.
    /// </summary>
    internal static unsafe long GetTotalMinutes(ATL.CTimeSpan* h) => *(long*)h / 60L;

    /// <summary>
    /// Takes a ready-made second count and stores it unchanged.
    /// </summary>
    internal static unsafe ATL.CTimeSpan* ConstructTimeSpan(ATL.CTimeSpan* h, long time)
    {
        *(long*)h = time;
        return h;
    }

    /// <summary>
    /// Forwards to FindChar, so what is returned on a miss is whatever FindChar returns.
    /// </summary>
    internal static unsafe char* wcschr(char* _String, [MarshalAs(UnmanagedType.U2)] char _C) => FindChar(_String, _C);

    /// <summary>
    /// A default time is 0 seconds.
    /// </summary>
    internal static unsafe ATL.CTime* ConstructTime(ATL.CTime* h)
    {
        *(long*)h = 0L;
        return h;
    }

    /// <summary>
    /// Object destruction releases nothing, and ConstructObject returns h without writing to it.
    /// </summary>
    internal static unsafe void DestroyObject(CObject* h)
    {
    }

    internal static unsafe CObject* ConstructObject(CObject* h) => h;

    /// <summary>
    /// Runs the string's destructor, then frees its 8-byte storage only when bit 0 of flags is set;
    /// flags 0 destroys in place, flags 1 destroys and frees, and h is returned in both cases.
    /// </summary>
    internal static unsafe void* DeleteString(ATL.ig* h, uint flags)
    {
        DestroyString(h);
        // Only bit 0 is tested, so flags 2 acts like 0 and flags 3 acts like 1.
        if ((flags & 1U) != 0U)
        {
            delete(h, 8UL);
        }
        return h;
    }

    /// <summary>
    /// DestroyBinaryDataPtr and DestroyLocalePtr reinterpret the holder and pass it to dcl and dcn
    /// respectively.
    /// </summary>
    internal static unsafe void DestroyBinaryDataPtr(BinaryDataUniquePtr* h) => dcl((NativeStd.kb*)h);

    internal static unsafe void DestroyLocalePtr(LocaleUniquePtr* h) => dcn((NativeStd.NativeCursor*)h);

    /// <summary>
    /// Both accessors read the BinaryData pointer from the first slot without changing ownership.
    /// </summary>
    internal static unsafe BinaryData* GetBinaryData(NativeStd.kb* h) => *(BinaryData**)h;

    internal static unsafe BinaryData* GetBinaryDataPointer(NativeStd.kb* h) => *(BinaryData**)h;

    /// <summary>
    /// The character data comes from cua on the same address viewed as a string body.
    /// </summary>
    internal static unsafe sbyte* GetStringData(NativeStd.dq* h) => cua((NativeStd.fe*)h);

    /// <summary>
    /// Assignment between string pairs: returns at once on self-assignment, otherwise runs ctx on
    /// the target and then cty to copy from _Right.
    /// </summary>
    internal static unsafe NativeStd.dq* CopyStringPair(NativeStd.dq* h, NativeStd.dq* _Right)
    {
        // Without this check the ctx step below would work on the target before cty reads from the
        // same object.
        if (h == _Right)
        {
            return h;
        }
        ctx(h);
        cty(h, _Right);
        return h;
    }

    /// <summary>
    /// Tuple access for BinaryData and Locale holders is again a cast to the element at offset 0.
    /// </summary>
    internal static unsafe NativeStd.kq* GetBinaryDataTuple(NativeStd.kp* h) => (NativeStd.kq*)h;

    internal static unsafe NativeStd.lc* GetLocaleTuple(NativeStd.lb* h) => (NativeStd.lc*)h;

    /// <summary>
    /// Copies _Count bytes, not characters of any wider type, and returns the destination.
    /// </summary>
    internal static unsafe sbyte* CopyChars(sbyte* _First1, sbyte* _First2, ulong _Count)
    {
        memmove(_First1, _First2, _Count);
        return _First1;
    }

    /// <summary>
    /// Locale and BinaryData holders start empty with a null pointer, matching their Exchange
    /// methods.
    /// </summary>
    internal static unsafe NativeStd.NativeCursor* ConstructLocalePtr(NativeStd.NativeCursor* h)
    {
        *(Locale**)h = null;
        return h;
    }

    internal static unsafe NativeStd.kb* ConstructBinaryDataPtr(NativeStd.kb* h)
    {
        *(BinaryData**)h = null;
        return h;
    }

    /// <summary>
    /// Same exchange rule as ExchangeText: the old BinaryData pointer comes back to the caller, and
    /// *_New_val is not cleared.
    /// </summary>
    internal static unsafe BinaryData* ExchangeBinaryData(BinaryData** _Val, BinaryData** _New_val)
    {
        BinaryData* myptr = *_Val;
        *_Val = *_New_val;
        return myptr;
    }

    /// <summary>
    /// The old Locale pointer comes back and must be released by the caller.
    /// </summary>
    internal static unsafe Locale* ExchangeLocale(Locale** _Val, Locale** _New_val)
    {
        Locale* myptr = *_Val;
        *_Val = *_New_val;
        return myptr;
    }

    /// <summary>
    /// Identity helper; the length comes back unchanged.
    /// </summary>
    internal static ulong PassLength(ulong _Len) => _Len;

    internal static unsafe NativeStd.dq* AddressOfStringPair(NativeStd.dq* _Val) => _Val;

    /// <summary>
    /// Allocators are stateless, so swapping them does nothing.
    /// </summary>
    internal static unsafe void SwapAllocators(NativeStd.fi* _Left, NativeStd.fi* _Right)
    {
    }

    internal static unsafe NativeStd.fi* ConstructAllocator(NativeStd.fi* h) => h;

    /// <summary>
    /// Writes null through a void** rather than a typed pointer, with the same effect as
    /// ConstructLocalePtr.
    /// </summary>
    internal static unsafe NativeStd.lb* ConstructLocaleTuple(NativeStd.lb* h, NativeStd._Zero_then_variadic_args_t tag)
    {
        *(void**)h = null;
        return h;
    }

    internal static unsafe NativeStd.kp* ConstructBinaryDataTuple(NativeStd.kp* h, NativeStd._Zero_then_variadic_args_t tag)
    {
        *(void**)h = null;
        return h;
    }

    /// <summary>
    /// The stored value already is the total seconds.
    /// </summary>
    internal static unsafe long GetTotalSeconds(ATL.CTimeSpan* h) => *(long*)h;

    /// <summary>
    /// Seconds within the minute, found as s - (s / 60) × 60; 125 gives 125 - 120 = 5.
    /// </summary>
    internal static unsafe int GetSeconds(ATL.CTimeSpan* h)
    {
        long seconds = *(long*)h;
        // Because long division truncates toward zero, a negative span keeps its sign: -125 gives
        // -125 - (-120) = -5.
        return (int)(seconds - seconds / 60L * 60L);
    }

    /// <summary>
    /// Placement delete for the k tag; nothing to release.
    /// </summary>
    internal static unsafe void delete(void* pointer, void* place, k.__clr_placement_new_t tag)
    {
    }

    internal static unsafe void* @new(ulong _Size, void* _Where, k.__clr_placement_new_t tag) => _Where;

    /// <summary>
    /// The control object is treated as its CWnd base and released through DestroyWnd.
    /// </summary>
    internal static unsafe void DestroySigPlus(CSigPlus* h) => DestroyWnd((CWnd*)h);

    internal static unsafe CRuntimeClass* GetSigPlusClass() => GetWndClass();

    /// <summary>
    /// Each SetPropertyN passes dispatch ID N, a type code and the value to dyj on the control's
    /// CWnd base; short properties use code 2, int properties use 3 or 11 and char* properties use
    /// 8, so the code must stay matched to the property when a signature changes.
    /// </summary>
    internal static unsafe void SetProperty1(CSigPlus* h, short value) => dyj((CWnd*)h, 1, 2, value);

    internal static unsafe void SetProperty2(CSigPlus* h, short value) => dyj((CWnd*)h, 2, 2, value);

    internal static unsafe void SetProperty3(CSigPlus* h, short value) => dyj((CWnd*)h, 3, 2, value);

    internal static unsafe void SetProperty4(CSigPlus* h, short value) => dyj((CWnd*)h, 4, 2, value);

    internal static unsafe void SetProperty5(CSigPlus* h, short value) => dyj((CWnd*)h, 5, 2, value);

    internal static unsafe void SetProperty6(CSigPlus* h, short value) => dyj((CWnd*)h, 6, 2, value);

    internal static unsafe void SetProperty7(CSigPlus* h, short value) => dyj((CWnd*)h, 7, 2, value);

    internal static unsafe void SetProperty8(CSigPlus* h, short value) => dyj((CWnd*)h, 8, 2, value);

    internal static unsafe void SetProperty9(CSigPlus* h, short value) => dyj((CWnd*)h, 9, 2, value);

    internal static unsafe void SetProperty10(CSigPlus* h, short value) => dyj((CWnd*)h, 10, 2, value);

    internal static unsafe void SetProperty11(CSigPlus* h, short value) => dyj((CWnd*)h, 11, 2, value);

    internal static unsafe void SetProperty12(CSigPlus* h, short value) => dyj((CWnd*)h, 12, 2, value);

    internal static unsafe void SetProperty13(CSigPlus* h, short value) => dyj((CWnd*)h, 13, 2, value);

    internal static unsafe void SetProperty14(CSigPlus* h, short value) => dyj((CWnd*)h, 14, 2, value);

    /// <summary>
    /// Unlike SetProperty16, this int property is sent with type code 11, not 3; the code, not the
    /// C# parameter type, is what dyj receives.
    /// </summary>
    internal static unsafe void SetProperty15(CSigPlus* h, int value) => dyj((CWnd*)h, 15, 11, value);

    internal static unsafe void SetProperty16(CSigPlus* h, int value) => dyj((CWnd*)h, 16, 3, value);

    internal static unsafe void SetProperty17(CSigPlus* h, short value) => dyj((CWnd*)h, 17, 2, value);

    internal static unsafe void SetProperty18(CSigPlus* h, int value) => dyj((CWnd*)h, 18, 11, value);

    /// <summary>
    /// String properties pass the char* itself with type code 8.
    /// </summary>
    internal static unsafe void SetProperty19(CSigPlus* h, char* value) => dyj((CWnd*)h, 19, 8, value);

    internal static unsafe void SetProperty20(CSigPlus* h, char* value) => dyj((CWnd*)h, 20, 8, value);

    internal static unsafe void SetProperty21(CSigPlus* h, int value) => dyj((CWnd*)h, 21, 11, value);

    internal static unsafe void SetProperty22(CSigPlus* h, int value) => dyj((CWnd*)h, 22, 11, value);

    internal static unsafe void SetProperty23(CSigPlus* h, int value) => dyj((CWnd*)h, 23, 11, value);

    internal static unsafe void SetProperty24(CSigPlus* h, int value) => dyj((CWnd*)h, 24, 11, value);

    internal static unsafe void SetProperty25(CSigPlus* h, int value) => dyj((CWnd*)h, 25, 11, value);

    internal static unsafe void SetProperty26(CSigPlus* h, short value) => dyj((CWnd*)h, 26, 2, value);

    internal static unsafe void SetProperty27(CSigPlus* h, short value) => dyj((CWnd*)h, 27, 2, value);

    internal static unsafe void SetProperty28(CSigPlus* h, short value) => dyj((CWnd*)h, 28, 2, value);

    internal static unsafe void SetProperty29(CSigPlus* h, short value) => dyj((CWnd*)h, 29, 2, value);

    internal static unsafe void SetProperty30(CSigPlus* h, short value) => dyj((CWnd*)h, 30, 2, value);

    internal static unsafe void SetProperty31(CSigPlus* h, short value) => dyj((CWnd*)h, 31, 2, value);

    internal static unsafe void SetProperty32(CSigPlus* h, short value) => dyj((CWnd*)h, 32, 2, value);

    internal static unsafe void SetProperty33(CSigPlus* h, short value) => dyj((CWnd*)h, 33, 2, value);

    internal static unsafe void SetProperty34(CSigPlus* h, short value) => dyj((CWnd*)h, 34, 2, value);

    internal static unsafe void SetProperty35(CSigPlus* h, short value) => dyj((CWnd*)h, 35, 2, value);

    internal static unsafe void SetProperty36(CSigPlus* h, short value) => dyj((CWnd*)h, 36, 2, value);

    /// <summary>
    /// Properties 37, 38, 40, 41 and the others sent with code 3 take int values.
    /// </summary>
    internal static unsafe void SetProperty37(CSigPlus* h, int value) => dyj((CWnd*)h, 37, 3, value);

    internal static unsafe void SetProperty38(CSigPlus* h, int value) => dyj((CWnd*)h, 38, 3, value);

    internal static unsafe void SetProperty39(CSigPlus* h, short value) => dyj((CWnd*)h, 39, 2, value);

    internal static unsafe void SetProperty40(CSigPlus* h, int value) => dyj((CWnd*)h, 40, 3, value);

    internal static unsafe void SetProperty41(CSigPlus* h, int value) => dyj((CWnd*)h, 41, 3, value);

    internal static unsafe void SetProperty42(CSigPlus* h, short value) => dyj((CWnd*)h, 42, 2, value);

    internal static unsafe void SetProperty43(CSigPlus* h, int value) => dyj((CWnd*)h, 43, 3, value);

    internal static unsafe void SetProperty44(CSigPlus* h, int value) => dyj((CWnd*)h, 44, 3, value);

    internal static unsafe void SetProperty45(CSigPlus* h, short value) => dyj((CWnd*)h, 45, 2, value);

    internal static unsafe void SetProperty46(CSigPlus* h, int value) => dyj((CWnd*)h, 46, 3, value);

    internal static unsafe void SetProperty47(CSigPlus* h, int value) => dyj((CWnd*)h, 47, 3, value);

    internal static unsafe void SetProperty48(CSigPlus* h, short value) => dyj((CWnd*)h, 48, 2, value);

    internal static unsafe void SetProperty49(CSigPlus* h, char* value) => dyj((CWnd*)h, 49, 8, value);

    internal static unsafe void SetProperty50(CSigPlus* h, short value) => dyj((CWnd*)h, 50, 2, value);

    /// <summary>
    /// Properties 51 to 56 all take int values sent with code 11.
    /// </summary>
    internal static unsafe void SetProperty51(CSigPlus* h, int value) => dyj((CWnd*)h, 51, 11, value);

    internal static unsafe void SetProperty52(CSigPlus* h, int value) => dyj((CWnd*)h, 52, 11, value);

    internal static unsafe void SetProperty53(CSigPlus* h, int value) => dyj((CWnd*)h, 53, 11, value);

    internal static unsafe void SetProperty54(CSigPlus* h, int value) => dyj((CWnd*)h, 54, 11, value);

    internal static unsafe void SetProperty55(CSigPlus* h, int value) => dyj((CWnd*)h, 55, 11, value);

    internal static unsafe void SetProperty56(CSigPlus* h, int value) => dyj((CWnd*)h, 56, 11, value);

    internal static unsafe void SetProperty57(CSigPlus* h, char* value) => dyj((CWnd*)h, 57, 8, value);

    internal static unsafe void SetProperty58(CSigPlus* h, char* value) => dyj((CWnd*)h, 58, 8, value);

    internal static unsafe void SetProperty59(CSigPlus* h, int value) => dyj((CWnd*)h, 59, 11, value);

    internal static unsafe void SetProperty60(CSigPlus* h, int value) => dyj((CWnd*)h, 60, 3, value);

    internal static unsafe void SetProperty61(CSigPlus* h, int value) => dyj((CWnd*)h, 61, 3, value);

    /// <summary>
    /// Properties 62 to 65 are a run of string properties, all sent with code 8.
    /// </summary>
    internal static unsafe void SetProperty62(CSigPlus* h, char* value) => dyj((CWnd*)h, 62, 8, value);

    internal static unsafe void SetProperty63(CSigPlus* h, char* value) => dyj((CWnd*)h, 63, 8, value);

    internal static unsafe void SetProperty64(CSigPlus* h, char* value) => dyj((CWnd*)h, 64, 8, value);

    internal static unsafe void SetProperty65(CSigPlus* h, char* value) => dyj((CWnd*)h, 65, 8, value);

    internal static unsafe void SetProperty66(CSigPlus* h, int value) => dyj((CWnd*)h, 66, 3, value);

    /// <summary>
    /// Color setters use negative dispatch IDs (-501 here, -513 for the foreground) and pass the
    /// uint color with code 3.
    /// </summary>
    internal static unsafe void SetBackColor(CSigPlus* h, uint value) => dyj((CWnd*)h, -501, 3, value);

    internal static unsafe void SetForeColor(CSigPlus* h, uint value) => dyj((CWnd*)h, -513, 3, value);

    /// <summary>
    /// Each InvokeMethodN calls dispatch ID N through dyi with 1, a result type of 0 and null
    /// result and argument pointers.
    /// </summary>
    internal static unsafe void InvokeMethod67(CSigPlus* h) => dyi((CWnd*)h, 67, 1, 0, null, null);

    internal static unsafe void InvokeMethod80(CSigPlus* h) => dyi((CWnd*)h, 80, 1, 0, null, null);

    internal static unsafe void InvokeMethod86(CSigPlus* h) => dyi((CWnd*)h, 86, 1, 0, null, null);

    internal static unsafe void InvokeMethod88(CSigPlus* h) => dyi((CWnd*)h, 88, 1, 0, null, null);

    internal static unsafe void InvokeMethod108(CSigPlus* h) => dyi((CWnd*)h, 108, 1, 0, null, null);

    internal static unsafe void InvokeMethod119(CSigPlus* h) => dyi((CWnd*)h, 119, 1, 0, null, null);

    internal static unsafe void InvokeMethod122(CSigPlus* h) => dyi((CWnd*)h, 122, 1, 0, null, null);

    internal static unsafe void InvokeMethod125(CSigPlus* h) => dyi((CWnd*)h, 125, 1, 0, null, null);

    /// <summary>
    /// Unlike the other InvokeMethod wrappers, this one passes 12 and the caller's VARIANT buffer
    /// to dyi, then returns that same buffer so the call can be chained.
    /// </summary>
    internal static unsafe tagVARIANT* InvokeMethod136(CSigPlus* h, tagVARIANT* result)
    {
        dyi((CWnd*)h, 136, 1, 12, result, null);
        return result;
    }

    /// <summary>
    /// Uses dispatch ID -552, the same ID SigSignAboutBox sends to its own control.
    /// </summary>
    internal static unsafe void AboutBox(CSigPlus* h) => dyi((CWnd*)h, -552, 1, 0, null, null);

    internal static unsafe void* AllocateObjectMemory(ulong nSize) => @new(nSize);

    /// <summary>
    /// Reaches the SPManager through the GCHandle kept in the wrapper's first slot and asks it for
    /// the mode; GetEncryptionMode works the same way.
    /// </summary>
    internal static unsafe int GetCompressionMode(SigPlusWrapper* h) => GetManager((ManagedHandle*)h).GetCompressionMode();

    internal static unsafe int GetEncryptionMode(SigPlusWrapper* h) => GetManager((ManagedHandle*)h).GetEncryptionMode();

    /// <summary>
    /// Reports true for any wrapper pointer, with no check on the manager.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsAvailable(SigPlusWrapper* h) => true;

    /// <summary>
    /// Hands the buffer to the caller and nulls the slot, so a later DestroyCharBuffer frees
    /// nothing and the caller now owns the buffer.
    /// </summary>
    internal static unsafe sbyte* ReleaseCharBuffer(msclr.interop.details.ou* h)
    {
        sbyte* buffer = *(sbyte**)h;
        *(sbyte**)h = null;
        return buffer;
    }

    /// <summary>
    /// Reads the buffer without changing ownership.
    /// </summary>
    internal static unsafe sbyte* GetCharBuffer(msclr.interop.details.ou* h) => *(sbyte**)h;

    /// <summary>
    /// Frees whatever the slot holds through the unsized DeleteArray; after ReleaseCharBuffer the
    /// slot is null.
    /// </summary>
    internal static unsafe void DestroyCharBuffer(msclr.interop.details.ou* h) => DeleteArray(*(sbyte**)h);

    /// <summary>
    /// Allocates _size bytes through NewArray and stores the pointer in the first slot;
    /// DestroyCharBuffer must be its pair.
    /// </summary>
    internal static unsafe msclr.interop.details.ou* ConstructCharBuffer(msclr.interop.details.ou* h, ulong _size)
    {
        *(sbyte**)h = (sbyte*)NewArray(_size);
        return h;
    }

    /// <summary>
    /// The first 8 bytes of the native struct hold a GCHandle in IntPtr form; converting it back
    /// and reading Target yields the managed SPManager.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SPManager GetManager(ManagedHandle* h)
    {
        // Converting a zero IntPtr to GCHandle throws, so this must not run after
        // FreeManagerHandle has nulled the slot.
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        return (SPManager)gcHandle.Target;
    }

    /// <summary>
    /// Same conversion and cast as GetManager.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SPManager GetManagerTarget(ManagedHandle* h)
    {
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        return (SPManager)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the handle's target, so the slot must already hold a handle from
    /// AllocateManagerHandle; the handle value itself does not change.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ManagedHandle* SetManager(ManagedHandle* h, SPManager t)
    {
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        gcHandle.Target = t;
        return h;
    }

    /// <summary>
    /// Frees the GCHandle and nulls the slot, ending the sequence AllocateManagerHandle,
    /// SetManager, GetManager, FreeManagerHandle; the SPManager can then be collected once nothing
    /// else refers to it.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeManagerHandle(ManagedHandle* h)
    {
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        gcHandle.Free();
        *(void**)h = null;
    }

    /// <summary>
    /// Creates a normal GCHandle with a null target and stores its raw value in the slot;
    /// SetManager fills the target later.
    /// </summary>
    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal static unsafe ManagedHandle* AllocateManagerHandle(ManagedHandle* h)
    {
        var handle = GCHandle.Alloc(null);
        *(void**)h = ((IntPtr)handle).ToPointer();
        return h;
    }

    /// <summary>
    /// Identity forward of the string pair pointer.
    /// </summary>
    internal static unsafe NativeStd.dq* ForwardStringPair(NativeStd.dq* _Val) => _Val;

    /// <summary>
    /// Wide allocators carry no state either, so the swap does nothing.
    /// </summary>
    internal static unsafe void SwapWideAllocators(NativeStd.fi* _Left, NativeStd.fi* _Right)
    {
    }

    /// <summary>
    /// Returns the MFC string manager for callers that build ATL strings.
    /// </summary>
    internal static unsafe ATL.IAtlStringMgr* GetStringManager() => AfxGetStringManager();

    /// <summary>
    /// Placement new for the f tag; returns _Where without allocating.
    /// </summary>
    internal static unsafe void* @new(ulong _Size, void* _Where, f.__clr_placement_new_t tag) => _Where;

    /// <summary>
    /// The signing control is also released through its CWnd base.
    /// </summary>
    internal static unsafe void DestroySigSign(CSigSign* h) => DestroyWnd((CWnd*)h);

    internal static unsafe CRuntimeClass* GetSigSignClass() => GetWndClass();

    /// <summary>
    /// SetSigSignProperty1 to 4 send dispatch IDs 1 to 4 with type code 8 and a char* value, so all
    /// four are string properties.
    /// </summary>
    internal static unsafe void SetSigSignProperty1(CSigSign* h, char* value) => dyj((CWnd*)h, 1, 8, value);

    internal static unsafe void SetSigSignProperty2(CSigSign* h, char* value) => dyj((CWnd*)h, 2, 8, value);

    internal static unsafe void SetSigSignProperty3(CSigSign* h, char* value) => dyj((CWnd*)h, 3, 8, value);

    internal static unsafe void SetSigSignProperty4(CSigSign* h, char* value) => dyj((CWnd*)h, 4, 8, value);

    /// <summary>
    /// Same -552 dispatch ID as AboutBox on the other control.
    /// </summary>
    internal static unsafe void SigSignAboutBox(CSigSign* h) => dyi((CWnd*)h, -552, 1, 0, null, null);

    /// <summary>
    /// Maps a Win32 error code to an HRESULT: values that are zero or negative as int pass through
    /// unchanged, and positive ones keep their low 16 bits under the 0x80070000 prefix.
    /// </summary>
    internal static int HRESULT_FROM_WIN32(uint x)
    {
        uint result;
        // The int cast means codes with the top bit set, already in HRESULT form, count as
        // negative and are returned as they are; 0 stays 0.
        if ((int)x <= 0)
        {
            result = x;
        }
        else
        {
            // For error 5 the result is 0x80070005, which is -2147024891 as an int.
            result = x & 65535U | 2147942400U;
        }
        return (int)result;
    }

    /// <summary>
    /// Multiplies in 64 bits and writes the 32-bit result only when it fits; 65536 × 65536 = 2^32
    /// exceeds uint.MaxValue, so the failure code is returned and *piResult keeps its old value.
    /// </summary>
    internal static unsafe int MultiplyUInt32(uint* piResult, uint iLeft, uint iRight)
    {
        ulong product = (ulong)iLeft * iRight;
        if (product > uint.MaxValue)
        {
            return -2147024362;
        }
        *piResult = (uint)product;
        return 0;
    }

    /// <summary>
    /// Each ConstructEntry overload returns h without writing to it; the name argument takes no
    /// part in the result.
    /// </summary>
    internal static unsafe ATL.oz* ConstructEntry(ATL.oz* h, char* name) => h;

    internal static unsafe ATL.pc* ConstructEntry(ATL.pc* h, char* name) => h;

    internal static unsafe ATL.pf* ConstructEntry(ATL.pf* h, char* name) => h;

    internal static unsafe ATL.ph* ConstructEntry(ATL.ph* h, char* name) => h;

    internal static unsafe ATL.pj* ConstructEntry(ATL.pj* h, char* name) => h;

    internal static unsafe ATL.pm* ConstructEntry(ATL.pm* h, char* name) => h;

    internal static unsafe ATL.po* ConstructEntry(ATL.po* h, char* name) => h;

    internal static unsafe ATL.pq* ConstructEntry(ATL.pq* h, char* name) => h;

    internal static unsafe ATL.ps* ConstructEntry(ATL.ps* h, char* name) => h;

    internal static unsafe ATL.pu* ConstructEntry(ATL.pu* h, char* name) => h;

    internal static unsafe ATL.pw* ConstructEntry(ATL.pw* h, char* name) => h;

    internal static unsafe ATL.py* ConstructEntry(ATL.py* h, char* name) => h;

    internal static unsafe ATL.qa* ConstructEntry(ATL.qa* h, char* name) => h;

    internal static unsafe ATL.qc* ConstructEntry(ATL.qc* h, char* name) => h;

    internal static unsafe ATL.qe* ConstructEntry(ATL.qe* h, char* name) => h;

    internal static unsafe ATL.qg* ConstructEntry(ATL.qg* h, char* name) => h;

    internal static unsafe ATL.qi* ConstructEntry(ATL.qi* h, char* name) => h;

    internal static unsafe ATL.qk* ConstructEntry(ATL.qk* h, char* name) => h;

    internal static unsafe ATL.qm* ConstructEntry(ATL.qm* h, char* name) => h;

    internal static unsafe ATL.qo* ConstructEntry(ATL.qo* h, char* name) => h;

    internal static unsafe ATL.qq* ConstructEntry(ATL.qq* h, char* name) => h;

    internal static unsafe ATL.qs* ConstructEntry(ATL.qs* h, char* name) => h;

    internal static unsafe ATL.qu* ConstructEntry(ATL.qu* h, char* name) => h;

    /// <summary>
    /// Construction does nothing; InitCriticalSection must run before the section is used.
    /// </summary>
    internal static unsafe void ConstructCriticalSection(ATL.CComCriticalSection* h)
    {
    }

    /// <summary>
    /// Returns 0 on success, or the last Win32 error mapped to an HRESULT by the same rule as
    /// HRESULT_FROM_WIN32.
    /// </summary>
    internal static unsafe int InitCriticalSection(ATL.CComCriticalSection* h)
    {
        int result = 0;
        if (InitializeCriticalSectionEx((_RTL_CRITICAL_SECTION*)h, 0U, 0U) == 0)
        {
            uint error = GetLastError();
            uint code;
            // Inline copy of the HRESULT_FROM_WIN32 mapping: nonpositive values pass through, and
            // positive error 8 would become 0x80070008.
            if ((int)error <= 0)
            {
                code = error;
            }
            else
            {
                code = error & 65535U | 2147942400U;
            }
            result = (int)code;
        }
        return result;
    }

    /// <summary>
    /// Deletes the section and reports 0; it must only follow a successful InitCriticalSection.
    /// </summary>
    internal static unsafe int TermCriticalSection(ATL.CComCriticalSection* h)
    {
        DeleteCriticalSection((_RTL_CRITICAL_SECTION*)h);
        return 0;
    }

    /// <summary>
    /// A null BSTR stays null; otherwise a new BSTR is allocated with the same byte length, and the
    /// caller owns the copy.
    /// </summary>
    internal static unsafe char* CopyBstr(ATL.CComBSTR* h)
    {
        char* value = *(char**)h;
        if (value == null)
        {
            return null;
        }
        // The byte-length pair keeps odd byte counts and embedded zeros that a character-based
        // copy would cut off.
        return SysAllocStringByteLen((sbyte*)value, SysStringByteLen(value));
    }

    /// <summary>
    /// Only the stored pointer is tested, so an allocated empty BSTR counts as not null.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsBstrNull(ATL.CComBSTR* h) => *(char**)h == null;

    /// <summary>
    /// The CComVariant is read as the VARIANT at its start; VariantCopy's return code is passed
    /// back unchanged.
    /// </summary>
    internal static unsafe int CopyVariant(ATL.CComVariant* h, tagVARIANT* pSrc) => VariantCopy((tagVARIANT*)h, pSrc);

    /// <summary>
    /// The nil string data keeps its string manager pointer in its first slot.
    /// </summary>
    internal static unsafe void ConstructNilStringData(ATL.CNilStringData* h, ATL.IAtlStringMgr* pMgr)
    {
        *(ATL.IAtlStringMgr**)h = pMgr;
    }

    /// <summary>
    /// Copies the 64-bit span value and returns the target for chaining.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CFileTimeSpan* AssignFileTimeSpan(ATL.CFileTimeSpan* h, ATL.CFileTimeSpan* span)
    {
        *(long*)h = *(long*)span;
        return h;
    }

    /// <summary>
    /// Assignment copies nothing and returns the target.
    /// </summary>
    [SpecialName]
    internal static unsafe CDumpContext* AssignDumpContext(CDumpContext* h, CDumpContext* dcSrc) => h;

    /// <summary>
    /// Moves ownership of a handle: reads the source, nulls it, then writes the target; because the
    /// read comes first, moving a handle onto itself leaves it intact.
    /// </summary>
    [SpecialName]
    internal static unsafe ATL.CHandle* MoveHandle(ATL.CHandle* target, ATL.CHandle* source)
    {
        void* handle = *(void**)source;
        *(void**)source = null;
        *(void**)target = handle;
        return target;
    }

    /// <summary>
    /// Overwrites the slot without closing what it held, so the caller must detach or close any
    /// existing handle first.
    /// </summary>
    internal static unsafe void AttachHandle(ATL.CHandle* target, void* handle)
    {
        *(void**)target = handle;
    }

    /// <summary>
    /// Returns the handle and nulls the slot, so the object no longer owns it.
    /// </summary>
    internal static unsafe void* DetachHandle(ATL.CHandle* h)
    {
        void* handle = *(void**)h;
        *(void**)h = null;
        return handle;
    }

    /// <summary>
    /// Returns h without writing to it.
    /// </summary>
    internal static unsafe ATL.CAtlReleaseManagedClassFactories* ConstructReleaseFactories(ATL.CAtlReleaseManagedClassFactories* h) => h;

    /// <summary>
    /// Registers dru with _atexit_m, so it runs when the exit list built by _initatexit_m is
    /// processed.
    /// </summary>
    internal static unsafe void RegisterReleaseFactories() => _atexit_m((delegate*<void>)(&dru));

    internal static unsafe ATL.IAtlStringMgr* GetStringManagerInterface(ATL.CAtlStringMgr* h) => (ATL.IAtlStringMgr*)h;

    /// <summary>
    /// Constructing the initializer runs dsc, the same step InitializeStringMgr performs directly.
    /// </summary>
    internal static unsafe ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* ConstructStringMgrInitializer(
        ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* h)
    {
        dsc();
        return h;
    }

    /// <summary>
    /// Returns the initializer's own address.
    /// </summary>
    internal static unsafe void* GetStringMgrInitializer(ATL.ATLImplementationDetails.CAtlStringMgrStaticInitializer* h) => h;

    internal static unsafe void InitializeStringMgr() => dsc();

    /// <summary>
    /// Checks the headroom before adding, so the check cannot wrap: for tLeft = ulong.MaxValue - 1
    /// and tRight = 2 the headroom is 1, which is below 2, so the failure code comes back and
    /// *ptResult is not written.
    /// </summary>
    internal static unsafe int AddUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        if (ulong.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Returns 0 with the product on success and the failure code with *ptResult untouched on
    /// overflow.
    /// </summary>
    internal static unsafe int MultiplyUInt64(ulong* ptResult, ulong tLeft, ulong tRight)
    {
        // A zero left operand short-circuits to a zero product, which also keeps the division
        // below from dividing by zero.
        if (tLeft == 0UL)
        {
            *ptResult = 0UL;
            return 0;
        }
        // ulong.MaxValue / tLeft is the largest tRight that still fits; for tLeft = 2^32 that is
        // 2^32 - 1, so tRight = 2^32 fails.
        if (ulong.MaxValue / tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft * tRight;
        return 0;
    }

    /// <summary>
    /// Writes the sum and returns 0 only when it fits in an int; 2147483647 + 1 returns the failure
    /// code and leaves *ptResult as it was.
    /// </summary>
    internal static unsafe int AddInt32(int* ptResult, int tLeft, int tRight)
    {
        // Tests against the headroom on the side that tRight moves towards, so the check itself
        // cannot wrap in either direction.
        if (tRight > 0 ? int.MaxValue - tRight < tLeft : int.MinValue - tRight > tLeft)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Forwards to dst.
    /// </summary>
    internal static unsafe void ReleaseAllocator(ATL.to* h) => dst(h);

    /// <summary>
    /// Rounds n up to a multiple of nAlign, which must be a power of two: n = 13 with nAlign = 8
    /// gives (13 + 7) &amp; ~7 = 16, and n = 16 stays 16.
    /// </summary>
    internal static int AlignUp(int n, uint nAlign) => n + (int)nAlign - 1 & ~((int)nAlign - 1);

    /// <summary>
    /// Same headroom test as AddUInt64 on 32-bit values: uint.MaxValue + 1 fails, 10 + 20 gives 30.
    /// </summary>
    internal static unsafe int AddUInt32(uint* ptResult, uint tLeft, uint tRight)
    {
        if (uint.MaxValue - tLeft < tRight)
        {
            return -2147024362;
        }
        *ptResult = tLeft + tRight;
        return 0;
    }

    /// <summary>
    /// Loads the bitmap by ID from the module found for resource type 2 and attaches it to the
    /// CBitmap; the return value is AttachGdiObject's result.
    /// </summary>
    internal static unsafe int LoadBitmapResource(CBitmap* h, uint nIDResource)
    {
        char* resourceName = (char*)(ushort)nIDResource;
        return AttachGdiObject((CGdiObject*)h, LoadBitmapW(AfxFindResourceHandle(resourceName, (char*)2), resourceName));
    }

    /// <summary>
    /// Constructing this object runs RawDllMain with reason 1 and null module and reserved
    /// pointers.
    /// </summary>
    internal static unsafe PostRawDllMain* ConstructPostRawDllMain(PostRawDllMain* h)
    {
        RawDllMain(null, 1U, null);
        return h;
    }

    /// <summary>
    /// Destruction, and NotifyRawDllDetach as well, runs RawDllMain with reason 0, so the reason 1
    /// call at construction and these reason 0 calls bracket the object's lifetime.
    /// </summary>
    internal static unsafe void DestroyPostRawDllMain(PostRawDllMain* h) => RawDllMain(null, 0U, null);

    internal static unsafe void NotifyRawDllDetach() => RawDllMain(null, 0U, null);

    /// <summary>
    /// Widens the int element count to ulong and forwards to the ulong overload of __ehvec_dtor.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void __ehvec_dtor(void* ptr, ulong size, int count, delegate*<void*, void> destructor) =>
        __ehvec_dtor(ptr, size, (ulong)count, destructor);

    /// <summary>
    /// Used when cleanup after a failed load throws again; the message is fixed, and
    /// nestedException is null when the second failure was not an Exception.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) =>
        throw new b.ModuleLoadExceptionHandlerException(
            "A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n",
            innerException,
            nestedException);

    /// <summary>
    /// Wraps the current load-phase message, with or without the cause, in a ModuleLoadException.
    /// </summary>
    internal static void ThrowModuleLoadException(string errorMessage) =>
        throw new b.ModuleLoadException(errorMessage);

    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) =>
        throw new b.ModuleLoadException(errorMessage, innerException);

    /// <summary>
    /// Adds the handler to the module uninitializer; RegisterUnloadEvents uses it to hook
    /// OnDomainUnload.
    /// </summary>
    internal static void RegisterModuleUninitializer(EventHandler handler) =>
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);

    /// <summary>
    /// Reports false while __scrt_native_dllmain_reason is 0 or 1 and true for any other value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool __scrt_is_safe_for_managed_code()
    {
        return __scrt_native_dllmain_reason switch
        {
            0 or 1 => false,
            _ => true,
        };
    }

    /// <summary>
    /// Keeps a boxed int alive and returns 0 whatever cookie it is given.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int KeepDomainAlive(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// True when dup() holds and cnu is clear, or when duq() holds, coa is clear and native startup
    /// is still uninitialized; &amp;&amp; binds tighter than ||, so the two halves are tested
    /// separately.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsNativeInitialization() =>
        dup() && !cnu || duq() && !coa && __scrt_current_native_startup_state == __scrt_native_startup_state.uninitialized;

    /// <summary>
    /// Returns cns unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldSkipCleanup() => cns;

    /// <summary>
    /// These Reset methods restore the gates and markers declared at the top of the class to their
    /// starting values.
    /// </summary>
    internal static void ResetUnloadRegistered() => unloadRegistered = 0;

    internal static void ResetExitGuard() => exitGuard = 0;

    internal static void ResetInitialized() => isInitialized = false;

    internal static void ResetUnloadProgress() => unloadProgress = b.Progress.NotStarted;

    internal static void ResetInitProgress() => initProgress = b.Progress.NotStarted;

    internal static void ResetExitProgress() => exitProgress = b.Progress.NotStarted;

    internal static void ResetLoadProgress() => loadProgress = b.Progress.NotStarted;

    /// <summary>
    /// Sets the load-error message first, so a failure inside dut is reported with this text by
    /// InitializeLanguageSupport.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe void InitializeDefaultDomain(b.LanguageSupport* h)
    {
        SetHandlerMessage((ManagedMessageHandle*)h, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        dut();
    }

    /// <summary>
    /// Sets the message for the registration phase, then hooks OnDomainUnload through the module
    /// uninitializer.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* h)
    {
        SetHandlerMessage((ManagedMessageHandle*)h, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(OnDomainUnload));
    }

    [SecurityCritical]
    internal static void RunAppExitCallbacks() => _app_exit_callback();

    /// <summary>
    /// Runs _exit_callback, then clears cnu; if native startup had been done (cnx), runs _cexit
    /// once, marks startup uninitialized and clears cnx; finally clears coa and returns 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int RunExitCallback(void* cookie)
    {
        _exit_callback();
        cnu = false;
        // Clearing cnx after _cexit means a second RunExitCallback skips the C runtime teardown.
        if (cnx) {
            _cexit();
            __scrt_current_native_startup_state = __scrt_native_startup_state.uninitialized;
            cnx = false;
        }
        // After this, NeedsNativeInitialization's second half can become true again if duq() holds
        // and startup is uninitialized.
        coa = false;
        return 0;
    }

    /// <summary>
    /// Runs once per domain unload: it needs unloadRegistered set and wins exitGuard, then releases
    /// one cnv count, runs the app exit callbacks and calls dvk only if that count was the last.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    [SecurityCritical]
    internal static void OnDomainUnload(object sender, EventArgs e)
    {
        // The Interlocked.Exchange makes a second concurrent or repeated call see 1 and return
        // without running anything.
        if (unloadRegistered != 0 && Interlocked.Exchange(ref exitGuard, 1) == 0) {
            // The decrement result is taken before the callbacks run, so dvk depends on whether
            // this caller held the last count, not on anything the callbacks change.
            var flag = Interlocked.Decrement(ref cnv) == 0;
            RunAppExitCallbacks();
            if (flag) {
                dvk();
            }
        }
    }

    /// <summary>
    /// Undoes the cnv increment made by InitializeLanguageSupport after a load failure; if the
    /// cleanup itself throws, both the original and the new exception are wrapped in a nested load
    /// exception.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void CleanupAfterFailure(b.LanguageSupport* h, Exception innerException)
    {
        try
        {
            var flag = Interlocked.Decrement(ref cnv) == 0;
            RunAppExitCallbacks();
            if (flag)
            {
                dvk();
            }
        }
        catch (Exception ex)
        {
            // The caught exception becomes the nested one, and the original load failure stays the
            // inner exception.
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            // A non-Exception throw leaves no object to pass, so null stands for the nested
            // exception.
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// Gives the language-support object its message slot by allocating an empty GCHandle in its
    /// first field; DestroyLanguageSupport frees it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* h)
    {
        AllocateHandler((ManagedMessageHandle*)h);
        return h;
    }

    /// <summary>
    /// Frees the message GCHandle and nulls the slot, so GetHandlerMessage must not be called
    /// afterwards.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* h) => FreeHandler((ManagedMessageHandle*)h);

    /// <summary>
    /// Sets the generic load message, counts this load in cnv, then runs dvh; any failure undoes
    /// the count if it was taken and is rethrown as ModuleLoadException carrying whatever phase
    /// message was last set.
    /// </summary>
    [DebuggerStepThrough]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    internal static unsafe void InitializeLanguageSupport(b.LanguageSupport* h)
    {
        var methodExecuted = false;
        // Prepares the constrained region so the increment below cannot be cut off part way by an
        // asynchronous exception.
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetHandlerMessage((ManagedMessageHandle*)h, "The C++ module failed to load.\n");

            RuntimeHelpers.PrepareConstrainedRegions();
            // The work sits in the finally block of an empty try, so the cnv increment and
            // methodExecuted = true happen together or not at all.
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref cnv);
                methodExecuted = true;
            }

            // Later phases such as InitializeDefaultDomain and RegisterUnloadEvents replace the
            // handler message before they start, so the catch below reports the phase that failed.
            dvh(h);
        }
        catch (Exception toWrap)
        {
            // Only undo the count if the increment happened; otherwise CleanupAfterFailure would
            // decrement a count this call never added.
            if (methodExecuted)
            {
                CleanupAfterFailure(h, toWrap);
            }

            // The message is read after the cleanup step; if that cleanup throws, its nested
            // exception leaves this method instead.
            ThrowModuleLoadException(GetHandlerMessage((ManagedMessageHandle*)h), toWrap);
        }
        catch
        {
            if (methodExecuted)
            {
                CleanupAfterFailure(h, null);
            }

            ThrowModuleLoadException(GetHandlerMessage((ManagedMessageHandle*)h), null);
        }
    }

    /// <summary>
    /// Reads the message string stored as the GCHandle target in the first slot; it is null until
    /// SetHandlerMessage runs.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GetHandlerMessage(ManagedMessageHandle* h)
    {
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        return (string)gcHandle.Target;
    }

    /// <summary>
    /// Replaces the string target of the existing handle; the slot must already hold a handle from
    /// AllocateHandler.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ManagedMessageHandle* SetHandlerMessage(ManagedMessageHandle* h, string t)
    {
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        gcHandle.Target = t;
        return h;
    }

    /// <summary>
    /// Frees the message handle and nulls the slot; a GetHandlerMessage after this fails on the
    /// zero handle.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeHandler(ManagedMessageHandle* h)
    {
        var gcHandle = (GCHandle)new IntPtr(*(void**)h);
        gcHandle.Free();
        *(void**)h = null;
    }

    /// <summary>
    /// Creates a GCHandle with a null target and stores its raw value in the first slot, ready for
    /// SetHandlerMessage.
    /// </summary>
    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal static unsafe ManagedMessageHandle* AllocateHandler(ManagedMessageHandle* h)
    {
        var handle = GCHandle.Alloc(null);
        *(void**)h = ((IntPtr)handle).ToPointer();
        return h;
    }

    /// <summary>
    /// Rebuilds the GCHandle from valueHandle and returns it boxed, or null when no handle is
    /// stored.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe ValueType GetLockValue()
    {
        if (valueHandle != null)
        {
            return GCHandle.FromIntPtr(new IntPtr(valueHandle));
        }
        return null;
    }

    /// <summary>
    /// Clears valueHandle and passes the new object to dvw.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void SetLockObject(object value)
    {
        valueHandle = null;
        dvw(value);
    }

    /// <summary>
    /// The lock counts as set up whenever dvx() returns a non-null object.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsLockInitialized() => dvx() != null;

    /// <summary>
    /// Creates the lock object on first use and resets the depth to 0, then counts this reference;
    /// the first call leaves lockDepth at 1 and each further call adds one.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void AddLockReference()
    {
        if (!IsLockInitialized())
        {
            SetLockObject(new object());
            lockDepth = 0;
        }
        ++lockDepth;
    }

    /// <summary>
    /// Drops one reference and calls dvy once the count reaches exactly 0, so each AddLockReference
    /// needs exactly one matching release.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ReleaseLockReference()
    {
        --lockDepth;
        if (lockDepth == 0)
        {
            dvy();
        }
    }

    /// <summary>
    /// Monitor.Enter on the object from dvx(), so the lock must exist first; TryEnterLock checks
    /// that.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void EnterLock() => Monitor.Enter(dvx());

    /// <summary>
    /// Must be called by the thread that entered, on the same object.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static void ExitLock() => Monitor.Exit(dvx());

    /// <summary>
    /// Enters the monitor only when the lock object exists, and returns whether it did, so callers
    /// know whether to exit later.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryEnterLock()
    {
        var result = false;
        if (IsLockInitialized())
        {
            EnterLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Mirror of TryEnterLock: exits only when the lock object exists and reports whether it did.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryExitLock()
    {
        var result = false;
        if (IsLockInitialized())
        {
            ExitLock();
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Adds a reference, creating the lock object if needed, then reports whether the lock now
    /// exists.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool AcquireLockReference()
    {
        AddLockReference();
        return IsLockInitialized();
    }

    /// <summary>
    /// Thin alias for ReleaseLockReference.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static void ReleaseLock() => ReleaseLockReference();

    /// <summary>
    /// Sets up the process-wide exit list: allocates 256 bytes of HGlobal memory, stores the
    /// encoded pointer as both start (cpx) and end (cqb) and records a capacity of 32 entries;
    /// returns 1 only when the lock reference was obtained.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe int _initatexit_m()
    {
        var result = 0;
        if (AcquireLockReference())
        {
            // The end pointer starts equal to the start pointer, so the new list is empty, and
            // both hold the encoded value.
            cpx = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            cqb = cpx;
            cpy = 32UL;
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Same setup as _initatexit_m for the per-domain list, but it returns 1 even when no lock
    /// reference was obtained and the list was not built.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe int _initatexit_app_domain()
    {
        if (AcquireLockReference())
        {
            __onexitbegin_app_domain = (delegate*<void>*)EncodePointer(Marshal.AllocHGlobal(256).ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32UL;
        }
        return 1;
    }

    /// <summary>
    /// Module handle of the module that defines b.ThisModule.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the function pointer value as a metadata method token, resolves it in this module and
    /// returns the method's native entry point as a function pointer.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        // The pointer is narrowed to int, so only its low 32 bits serve as the token.
        var functionPointer = GetThisModuleHandle().ResolveMethodHandle((int)(nint)(void*)methodToken).GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }
}

// Opaque stand-ins for the native types that the plug-in's module (Plugin) passes by pointer: MFC,
// ATL, the C++ library, Windows, the FileMaker plug-in SDK (fmx) and the classes of the module's own
// native half. That native half is not part of this build; these structs only let Module1 compile,
// and those whose memory the managed code reads hold exactly that field.
#pragma warning disable CS0169

namespace fmx
{
    internal struct Text { }
    internal struct QuadChar { }
    internal struct FixPt { }
    internal struct BinaryData { }
    internal struct Locale { }
    internal struct _fmxcpt { }
}

namespace ATL
{
    internal struct CTime { long time; }
    internal struct CTimeSpan { long span; }
    internal struct CFileTimeSpan { long span; }
    internal unsafe struct ig { void* data; }
    internal unsafe struct CComBSTR { void* bstr; }
    internal unsafe struct CHandle { void* handle; }
    internal unsafe struct CNilStringData { void* stringMgr; }
    internal struct ie { }
    internal struct IAtlStringMgr { }
    internal struct CAtlStringMgr { }
    internal struct CAtlComModule { }
    internal struct CAtlReleaseManagedClassFactories { }
    internal struct CAtlTransactionManager { }
    internal struct CComCriticalSection { }
    internal struct CComVariant { }
    internal struct to { }
    internal struct oz { }
    internal struct pc { }
    internal struct pf { }
    internal struct ph { }
    internal struct pj { }
    internal struct pm { }
    internal struct po { }
    internal struct pq { }
    internal struct ps { }
    internal struct pu { }
    internal struct pw { }
    internal struct py { }
    internal struct qa { }
    internal struct qc { }
    internal struct qe { }
    internal struct qg { }
    internal struct qi { }
    internal struct qk { }
    internal struct qm { }
    internal struct qo { }
    internal struct qq { }
    internal struct qs { }
    internal struct qu { }
}

namespace ATL.ATLImplementationDetails
{
    internal struct CAtlStringMgrStaticInitializer { }
}

namespace NativeStd
{
    internal struct _Iterator_base12 { long proxy; }
    internal unsafe struct NativeSpan { void* pointer; }
    internal unsafe struct NativeToken { void* pointer; }
    internal unsafe struct NativeCursor { void* pointer; }
    internal unsafe struct kb { void* pointer; }
    internal unsafe struct ld { void* pointer; }
    internal unsafe struct kx { void* pointer; }
    internal unsafe struct lb { void* pointer; }
    internal unsafe struct kp { void* pointer; }
    internal struct _Container_base0 { }
    internal struct _Fake_allocator { }
    internal struct _Fake_proxy_ptr_impl { }
    internal struct _Zero_then_variadic_args_t { }
    internal struct exception_ptr { }
    internal struct dq { }
    internal struct fa { }
    internal struct fe { internal struct _Bxty { } }
    internal struct fh { }
    internal struct fi { }
    internal struct kq { }
    internal struct ky { }
    internal struct lc { }
    internal struct le { }
}

namespace msclr.interop.details
{
    internal unsafe struct ou { void* buffer; }
}

namespace q { internal struct __clr_placement_new_t { } }
namespace i { internal struct __clr_placement_new_t { } }
namespace g { internal struct __clr_placement_new_t { } }
namespace k { internal struct __clr_placement_new_t { } }
namespace f { internal struct __clr_placement_new_t { } }

internal unsafe struct ManagedHandle { void* handle; }
internal unsafe struct ManagedMessageHandle { void* handle; }
/// <summary>
/// Empty here, unlike the Windows GUID, which is 16 bytes laid out as Data1, Data2, Data3 and
/// Data4.
/// </summary>
internal struct _GUID { }
internal struct _EXCEPTION_POINTERS { }
internal struct AFX_MAINTAIN_STATE2 { }
internal struct AFX_MODULE_STATE { }
internal struct AFX_MSGMAP { }
internal struct CArchive { }
internal struct CBitmap { }
internal struct CDataExchange { }
internal struct CDialog { }
internal struct CDumpContext { }
internal struct CException { }
internal struct CFile { }
internal struct CFileException { }
internal struct CFileStatus { }
internal struct CGdiObject { }
internal struct CGopherLocator { }
internal struct CHttpConnection { }
internal struct CHttpFile { }
internal struct CInternetSession { }
internal struct CObject { }
internal struct CRuntimeClass { }
internal struct CStringArray { }
internal struct CWinApp { }
/// <summary>
/// Empty here, unlike MFC's CWnd, a class with a vtable and the window handle m_hWnd.
/// </summary>
internal struct CWnd { }
internal struct FIXED_INFO_W2KSP1 { }
internal struct HBITMAP__ { }
internal struct HDC__ { }
internal struct HICON__ { }
internal struct HINSTANCE__ { }
internal struct HWND__ { }
internal struct _IP_ADAPTER_INFO { }
internal struct _RTL_CRITICAL_SECTION { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _SYSTEMTIME { }
internal struct __std_exception_data { }
internal struct _iobuf { }
internal struct _s__ThrowInfo { }
/// <summary>
/// Empty here, unlike the Windows RECT, which holds four LONG fields: left, top, right and bottom.
/// </summary>
internal struct tagRECT { }
internal struct tagVARIANT { }
/// <summary>
/// Empty here, unlike the C library's tm, whose int fields hold the broken-down time from tm_sec to
/// tm_isdst.
/// </summary>
internal struct tm { }
internal struct BinaryDataUniquePtr { }
internal struct LocaleUniquePtr { }
internal struct QuadCharUniquePtr { }
internal struct TextUniquePtr { }
internal struct CMD5Checksum { }
internal struct CPCES_SigCaptApp { }
internal struct CSigPlus { }
internal struct CSigSign { }
internal struct DlgConfig { }
internal struct DlgError { }
internal struct PluginLogger { }
internal struct PostRawDllMain { }

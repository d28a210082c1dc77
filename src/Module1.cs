/*
 * Module1 lets managed code drive a native video-device library and keeps the module's own
 * start-up and shutdown state. Extern declarations reach native hardware, camera, RTP packet,
 * debug and C runtime routines, and static fields marked FixedAddressValueType record init
 * progress, a usage count and the app-domain exit list that the init and unload handlers read and
 * reset. Several "root" helper families store a managed object in a native struct by writing a
 * GCHandle's pointer into the struct's first word; the Alloc, Set, Get and Free calls must follow
 * that order. Camera, hardware and stream helpers read fields at fixed offsets of native structs,
 * and the HTTP client helpers build "get?", "set?" and "image?" requests that pass through
 * SendRequest, which writes failure messages into a 1024-byte buffer inside the client struct. The
 * last group walks and clears a circular doubly linked device list whose head is a sentinel node.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using std;
using ModuleSupport;

[assembly: AssemblyVersion("0.0.0.0")]

internal unsafe partial class Module1
{
    /// <summary>
    /// Set to 1 through Interlocked.Exchange in OnDomainUnload, so the unload work runs at most
    /// once even though the handler is registered for two events. ResetDomainUnloadDone puts it
    /// back to 0. FixedAddressValueType keeps this static at one address for its whole lifetime.
    /// </summary>
    [FixedAddressValueType]
    internal static int domainUnloadDone;

    /// <summary>
    /// Progress markers for the start-up stages. In the code shown, the only writes are the Reset
    /// methods, which set each one back to Progress.State.Unknown.
    /// </summary>
    [FixedAddressValueType]
    internal static Progress.State perAppDomainState;

    /// <summary>
    /// Cleared by ResetNativeInitialized. The code shown never sets it to true.
    /// </summary>
    [FixedAddressValueType]
    internal static bool nativeInitialized;

    [FixedAddressValueType]
    internal static Progress.State nativeState;

    /// <summary>
    /// OnDomainUnload does nothing while this is 0, so unload work only runs for a module that
    /// reached initialization. ResetModuleInitialized sets it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int moduleInitialized;

    [FixedAddressValueType]
    internal static Progress.State vtablesState;

    [FixedAddressValueType]
    internal static Progress.State perProcessState;

    /// <summary>
    /// Slot count of the app-domain exit list that _initatexit_app_domain creates. It is set to 32
    /// when the 128-byte block is allocated, which leaves 4 bytes per slot.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Encoded pointer to the start of the app-domain exit list. It comes from _encode_pointer, so
    /// it must go through _decode_pointer before it is dereferenced.
    /// </summary>
    [FixedAddressValueType]
    internal static void* __onexitbegin_app_domain;

    /// <summary>
    /// Encoded end of the used part of the exit list. It starts equal to the begin pointer, which
    /// marks the list as empty.
    /// </summary>
    [FixedAddressValueType]
    internal static void* __onexitend_app_domain;

    /// <summary>
    /// Raw GCHandle value for the default-domain object, or null when none exists.
    /// GetDefaultDomainHandle turns it back into a GCHandle.
    /// </summary>
    [FixedAddressValueType]
    internal static void* defaultDomainHandle;

    /// <summary>
    /// Number of references taken through AddDefaultDomainReference. RemoveDefaultDomainReference
    /// releases the handle when this count falls to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int defaultDomainRefCount;

    /// <summary>
    /// The extern members below are either DllImport bindings, which name the library, entry point
    /// and calling convention, or methods that MethodImplOptions.Unmanaged declares as implemented
    /// in unmanaged code. SuppressUnmanagedCodeSecurity skips the per-call unmanaged-code
    /// permission stack walk.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _getFiberPtrId();

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit(int p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern void Sleep(uint p0);

    /// <summary>
    /// Always throws a FileLoadException with the stage message in p0 and the original failure as
    /// the inner exception, so control never returns to the caller.
    /// </summary>
    public static void ThrowModuleLoadException(string p0, Exception p1)
    {
        throw new FileLoadException(p0, p1);
    }

    /// <summary>
    /// Same as the two-argument overload but without an inner exception. InitializeModule's generic
    /// catch path ends up here when no exception object is available.
    /// </summary>
    public static void ThrowModuleLoadException(string p0)
    {
        throw new FileLoadException(p0);
    }

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern void ThrowModuleInitializationError();

    /// <summary>
    /// p0 is the load failure and becomes the inner exception, and p1 is the cleanup failure whose
    /// message is appended. When p1 is null, the ?. yields null and string concatenation treats it
    /// as empty, so the message ends right after the colon and space.
    /// </summary>
    public static void ThrowNestedModuleLoadException(Exception p0, Exception p1)
    {
        throw new FileLoadException("The C++ module failed to load, and then failed to clean up: " + p1?.Message, p0);
    }

    /// <summary>
    /// Hooks one handler to both DomainUnload and ProcessExit, so it can be called twice for the
    /// same domain. OnDomainUnload guards against that with domainUnloadDone.
    /// </summary>
    public static void RegisterDomainUnloadHandler(EventHandler p0)
    {
        AppDomain.CurrentDomain.DomainUnload += p0;
        AppDomain.CurrentDomain.ProcessExit += p0;
    }

    /// <summary>
    /// Bound to the C runtime's _cexit. OnProcessExit calls it only when crtStartupOwned is set, so
    /// the runtime is torn down only by the code that started it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcr90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_cexit", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern void terminate();

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe ErrorObject* ConstructError(ErrorObject* p0, ErrorObject* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyError(ErrorObject* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "malloc", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);

    /// <summary>
    /// Bound to the C runtime free. DeallocateNode releases list nodes through it, so nodes must
    /// come from a matching malloc-based allocator.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "free", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void delete(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DeleteArray(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe exception* ConstructException(exception* p0, exception* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyException(exception* p0);

    /// <summary>
    /// _initatexit_m and _initatexit_app_domain store their list pointers in encoded form. Code
    /// that reads them must pass them through _decode_pointer.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcr90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_encode_pointer", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encode_pointer(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcr90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "_decode_pointer", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _decode_pointer(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* _encoded_null();

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// The numbered OnCameraReply methods all take the camera, a result code and a uint, and run as
    /// native code. Their numbering distinguishes entry points, not an order of calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply1(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply2(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply3(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply4(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply5(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply6(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply7(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply8(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    /// <summary>
    /// Hands a hardware video frame to the camera. The bool travels as a single byte because of the
    /// U1 marshalling.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT PushVideoFrame(DaldelorCamera* p0, s_QSR_HWVFrame* p1, [MarshalAs(UnmanagedType.U1)] bool p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe s_QSR_HWVFrame* AllocateVideoFrame(DaldelorCamera* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* GetExceptionMessage(exception* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetCameraTime(DaldelorCamera* p0, s_QS_Time* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetCameraRegions(DaldelorCamera* p0, s_QS_WinRect* p1, s_QS_WinRect* p2);

    /// <summary>
    /// Returns the device number that GetSensorNumber remaps for some panoramic models.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), DllImport("qsr"), SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetDeviceNumber(DaldelorDevice* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void QSR_CloseThreadHandle(void* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT ReleaseVideoFrame(DaldelorCamera* p0, s_QSR_HWVFrame* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT QSMEM_CreateBuffer(s_QSMEM_Buffer* p0, uint p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT QS_TimeToString(s_QS_Time* p0, uint p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void QSR_CopyDevAddr(s_QS_DeviceAddress* p0, s_QS_DeviceAddress* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* QSSYS_AllocBasic(uint p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void QSSYS_FreeBasic(void* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool DecodeSequenceParameterSet(byte* p0, uint p1, s_SequenceParameterSet* p2);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxDetectRethrow(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int QSR_GetIntFromIniFile(e_QS_PathType p0, sbyte* p1, sbyte* p2, sbyte* p3, int p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorEventSiteDown* ConstructSiteDownEvent(DaldelorEventSiteDown* p0, DaldelorHardware* p1, s_QS_Time* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* QSSYS_NewBasic(void* p0, uint p1, int p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT GetLocalQS_Time(s_QS_Time* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraStartReply(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2, s_QSD_MoreInfoStartCamera* p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply9(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ApplyVideoRequest(DaldelorCamera* p0, s_QSR_VideoRequest* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply10(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OutputDebugValueFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, ulong p5, s_DebugStream* p6, uint p7, void* p8, sbyte* p9);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnCameraReply11(DaldelorCamera* p0, e_QSR_RESULT p1, uint p2);

    /// <summary>
    /// ClearDevices calls this after clearing the list to signal the event it waited on.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "SetEvent", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int SetEvent(void* p0);

    /// <summary>
    /// ClearDevices treats a return value of 0 as a successful wait. Any other value, such as a
    /// timeout after the 10000 ms it passes, makes ClearDevices leave the list untouched.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "WaitForSingleObject", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint WaitForSingleObject(void* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OutputDebugMessageFunc(sbyte* p0, int p1, sbyte* p2, uint p3, sbyte* p4, s_DebugStream* p5, uint p6, void* p7, sbyte* p8);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseHandle", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CloseHandle(void* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("kernel32", CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateEventA", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* CreateEventA(_SECURITY_ATTRIBUTES* p0, int p1, int p2, sbyte* p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), DllImport("qsr"), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyCamera(DaldelorCamera* p0);

    /// <summary>
    /// Constructs a camera into caller-provided memory p0 and returns a camera pointer.
    /// DestroyCamera is the matching teardown.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), DllImport("qsr"), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorCamera* ConstructCamera(DaldelorCamera* p0, DaldelorHardware* p1, e_QS_ActivityState p2, uint p3, sbyte* p4, s_DebugEntity* p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), DllImport("qsr"), SuppressUnmanagedCodeSecurity]
    public static extern ulong QSR_GetTickCount();

    /// <summary>
    /// Bound to the C runtime memset. SetErrorText zeros the 1024-byte error buffer with it before
    /// copying in a new message.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memset", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memset(void* p0, int p1, uint p2);

    /// <summary>
    /// Bound to the C runtime memcpy. SetVideoRequest and GetVideoRequest copy exactly
    /// sizeof(s_QSR_VideoRequest) bytes through it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memcpy", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* memcpy(void* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ResetPacketsHandler(DaldelorRtpPacketsHandler* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetPacketsTime(DaldelorRtpPacketsHandler* p0, s_QS_Time* p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetPacketsBaseTime(DaldelorRtpPacketsHandler* p0, s_QS_Time* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetPacketsClockRate(DaldelorRtpPacketsHandler* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetPacketsFrameRate(DaldelorRtpPacketsHandler* p0, float p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern int _purecall();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorH264RtpPacket* ConstructH264Packet(DaldelorH264RtpPacket* p0, byte* p1, int p2, byte* p3, uint p4, byte* p5, uint p6);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void AddPacket(DaldelorRtpPacketsHandler* p0, DaldelorRTPPacket* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void MillisecsToQS_Time(ulong p0, s_QS_Time* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe ulong QS_TimeToMillisecs(s_QS_Time* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetPacketTimestamp(DaldelorRTPPacket* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int ResetEvent(void* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT RegisterEventHandler(DaldelorHardware* p0, IEventHandler* p1, void* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetSourceType(DaldelorRTSPClient* p0, DaldelorRTSPClient.SourceType p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetClientCredentials(DaldelorRTSPClient* p0, sbyte* p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetClientUrl(DaldelorRTSPClient* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT RegisterEventHandler(DaldelorHardware* p0, IEventHandler* p1, void* p2, DaldelorHardware.EventHandlerPriorities p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetRepliesHandler(DaldelorRTSPClient* p0, IDaldelorRTSPClientReplies* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetPacketsHandler(DaldelorRTSPClient* p0, IDaldelorRtpPacketsHandler* p1);

    /// <summary>
    /// Bound to the C runtime strcpy_s, which returns 0 on success and an error code otherwise.
    /// CopyName passes that result straight back to its caller.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcr90", CallingConvention = CallingConvention.Cdecl, EntryPoint = "strcpy_s", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int strcpy_s(sbyte* p0, uint p1, sbyte* p2);

    /// <summary>
    /// The three client constructors each build a different RTSP transport (UDP unicast, UDP
    /// multicast, TCP) into caller-supplied memory. Each returns the pointer it was given.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorRTSPClientOverUDPU* ConstructUdpUnicastClient(DaldelorRTSPClientOverUDPU* p0, byte* p1, s_DebugEntity* p2, ushort p3, e_QS_FrameFormat p4, int p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorRTSPClientOverUDPM* ConstructUdpMulticastClient(DaldelorRTSPClientOverUDPM* p0, byte* p1, s_DebugEntity* p2, ushort p3, e_QS_FrameFormat p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorRTSPClientOverTCP* ConstructTcpClient(DaldelorRTSPClientOverTCP* p0, byte* p1, s_DebugEntity* p2, ushort p3, e_QS_FrameFormat p4, [MarshalAs(UnmanagedType.U1)] bool p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyPacketsHandler(DaldelorRtpPacketsHandler* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void QSSYS_DeleteBasic(void* p0, int p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void FlushPacketsHandler(DaldelorRtpPacketsHandler* p0);

    /// <summary>
    /// The four trailing bools are marshalled as single bytes (U1), matching a one-byte native
    /// bool.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorRtpPacketsHandler* ConstructPacketsHandler(DaldelorRtpPacketsHandler* p0, s_DebugEntity* p1, [MarshalAs(UnmanagedType.U1)] bool p2, [MarshalAs(UnmanagedType.U1)] bool p3, e_QS_FrameFormat p4, [MarshalAs(UnmanagedType.U1)] bool p5, [MarshalAs(UnmanagedType.U1)] bool p6);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int vsprintf_s(sbyte* p0, uint p1, sbyte* p2, sbyte* p3);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern void ExitThread(uint p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QS_ActivityState GetActivityState(DaldelorDevice* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void GetStartCameraInfo(DaldelorMsgStartCamera* p0, s_QSD_MoreInfoStartCamera* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetActivityState(DaldelorDevice* p0, e_QS_ActivityState p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe ErrorObject* ConstructError(ErrorObject* p0, sbyte* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool TryGetMessage(DaldelorHardware* p0, DaldelorHardware.Message* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DispatchMessage(DaldelorHardware* p0, DaldelorHardware.Message* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool IsHardwareRunning(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void StartHardware(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    public static extern unsafe bool IsHardwareConnected(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void StopHardware(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetHardwareConnected(DaldelorHardware* p0, [MarshalAs(UnmanagedType.U1)] bool p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetHardwareEvent(DaldelorHardware* p0, void* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ResetHardware(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorDevice* FindDevice(DaldelorHardware* p0, uint p1, e_QS_DeviceType p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorMicrophone* FindMicrophone(DaldelorHardware* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReportFpsRate(DaldelorHardware* p0, uint p1, s_QSD_MoreInfoHWFPSRate* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReportDeviceData(DaldelorHardware* p0, uint p1, void* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReportHardwareData(DaldelorHardware* p0, void* p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReportDeviceBuffer(DaldelorHardware* p0, uint p1, uint p2, void* p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply1(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReportDeviceTypeData(DaldelorHardware* p0, uint p1, uint p2, e_QS_DeviceType p3, void* p4, uint p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void ReportDeviceBlock(DaldelorHardware* p0, uint p1, uint p2, void* p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply2(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply3(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply4(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply5(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply6(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply1(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply2(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceTypeReply(DaldelorHardware* p0, e_QS_DeviceType p1, uint p2, e_QSR_RESULT p3, uint p4, uint p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareReply7(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnAlarmReply(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, e_QS_AlarmType p3, int p4, uint p5, uint p6);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply3(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply4(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply5(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply6(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply7(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceDataReply1(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, void* p4, uint p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply8(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply9(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply10(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceReply11(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceValueReply(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, int p4, uint p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnDeviceDataReply2(DaldelorHardware* p0, uint p1, e_QSR_RESULT p2, uint p3, void* p4, uint p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareStatusReply1(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void OnHardwareStatusReply2(DaldelorHardware* p0, e_QSR_RESULT p1, uint p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT SendDeviceCommand(DaldelorHardware* p0, uint p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT StopDeviceStream(DaldelorHardware* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT SetLedMode(DaldelorHardware* p0, e_QS_DeviceType p1, uint p2, e_QSD_LedMode p3, uint p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT StartDirectDisplay(DaldelorHardware* p0, uint p1, s_QSR_DirectDisplayRequest* p2, uint p3);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT StartDirectDisplayToSurface(DaldelorHardware* p0, uint p1, s_QSR_DirectDisplayRequest* p2, uint p3, uint p4, uint p5);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT PostHardwareMessage(DaldelorHardware* p0, DaldelorHardware.Message* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint GetDeviceId(DaldelorHardware* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT ReleaseAudioFrame(DaldelorHardware* p0, uint p1, s_QSR_HWAFrame* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe s_QSR_HWAFrame* AllocateAudioFrame(DaldelorHardware* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT ReleaseHardwareVideoFrame(DaldelorHardware* p0, uint p1, s_QSR_HWVFrame* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe s_QSR_HWVFrame* AllocateHardwareVideoFrame(DaldelorHardware* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void AddWaitObject(DaldelorHardware* p0, void* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void RemoveWaitObject(DaldelorHardware* p0, void* p1);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Although named _invalid_parameter_noinfo, this binds to the C runtime abort entry point.
    /// Every iterator check below that calls it therefore ends the process instead of throwing.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged), DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "abort", ExactSpelling = false, SetLastError = true), SuppressUnmanagedCodeSecurity]
    public static extern void _invalid_parameter_noinfo();

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void SetHardwareTime(DaldelorHardware* p0, s_QS_Time* p1);

    /// <summary>
    /// GetCamera forwards to this entry point unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), DllImport("qsr"), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorCamera* FindCamera(DaldelorHardware* p0, uint p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QSR_RESULT HandleHardwareMessage(DaldelorHardware* p0, DaldelorHardware.Message* p1);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe e_QS_DeviceType GetDeviceType(DaldelorDevice* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe sbyte* GetDeviceName(DaldelorDevice* p0);

    /// <summary>
    /// TerminateSensorDebugEntities calls this once for each sensor slot in the hardware struct.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), DllImport("qsr"), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void TerminateDebugEntity(s_DebugEntity* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void InitializeDebugEntity(s_DebugStream* p0, s_DebugEntity* p1, uint p2, void* p3, sbyte* p4);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int DebugInitializeOnce(sbyte* p0, sbyte* p1, sbyte* p2);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void DestroyHardware(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe DaldelorHardware* ConstructHardware(DaldelorHardware* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe exception* ConstructException(exception* p0);

    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    public static extern unsafe exception* ConstructException(exception* p0, sbyte** p1);

    /// <summary>
    /// Returns true when __native_dllmain_reason is still uint.MaxValue (never set), or when
    /// __native_vcclrit_reason has been set. Otherwise it returns true only if the DllMain reason
    /// is neither 0 nor 1. Example: with reason 1 and the vcclrit reason still at uint.MaxValue,
    /// the last line gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsNativeStartupSafe()
    {
        if (__native_dllmain_reason == uint.MaxValue)
        {
            return true;
        }
        if (__native_vcclrit_reason != uint.MaxValue)
        {
            return true;
        }
        return __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;
    }

    /// <summary>
    /// Calls GC.KeepAlive on a boxed constant and returns 0.
    /// </summary>
    internal static int KeepAliveCookie(void* cookie)
    {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }

    /// <summary>
    /// Module init is needed when process-attach init has not completed, or when domain-attach init
    /// has not completed and native start-up is still uninitialized. A process already initialized
    /// by another domain therefore skips the first test.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ShouldInitializeModule()
    {
        return (IsInitializedForProcessAttach() && !processInitCompleted) || (IsInitializedForDomainAttach() && !domainInitCompleted && __native_startup_state == __enative_startup_state.uninitialized);
    }

    /// <summary>
    /// Each Reset method puts one start-up marker back to its starting value (0, false or Unknown),
    /// so a later load can run the initialization sequence again.
    /// </summary>
    internal static void ResetModuleInitialized()
    {
        moduleInitialized = 0;
    }

    internal static void ResetDomainUnloadDone()
    {
        domainUnloadDone = 0;
    }

    internal static void ResetNativeInitialized()
    {
        nativeInitialized = false;
    }

    internal static void ResetVtablesState()
    {
        vtablesState = Progress.State.Unknown;
    }

    internal static void ResetNativeState()
    {
        nativeState = Progress.State.Unknown;
    }

    internal static void ResetPerProcessState()
    {
        perProcessState = Progress.State.Unknown;
    }

    internal static void ResetPerAppDomainState()
    {
        perAppDomainState = Progress.State.Unknown;
    }

    /// <summary>
    /// The stage message goes into the handle's string root before the work starts. If
    /// InitializeDefaultDomainCore throws, code that reads GetStringRoot for this handle gets a
    /// message naming this stage.
    /// </summary>
    internal unsafe static void InitializeDefaultDomain(LanguageSupport* handle)
    {
        SetStringRoot((StringRoot*)handle, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        InitializeDefaultDomainCore();
    }

    /// <summary>
    /// Stores its stage message first, as InitializeDefaultDomain does. The handler it registers
    /// runs on both domain unload and process exit.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void InitializeUnloadHandler(LanguageSupport* handle)
    {
        SetStringRoot((StringRoot*)handle, "The C++ module failed to load during registration for the unload events.\n");
        RegisterDomainUnloadHandler(new EventHandler(OnDomainUnload));
    }

    internal static void InvokeAppExitCallback()
    {
        _app_exit_callback();
    }

    /// <summary>
    /// Runs the exit callbacks and clears processInitCompleted first. It tears down the C runtime
    /// and resets the native start-up state only if this module owns that start-up, so a later
    /// ShouldInitializeModule can again see uninitialized. It clears domainInitCompleted last and
    /// returns 0.
    /// </summary>
    internal unsafe static int OnProcessExit(void* cookie)
    {
        _exit_callback();
        processInitCompleted = false;
        if (crtStartupOwned)
        {
            _cexit();
            __native_startup_state = __enative_startup_state.uninitialized;
            crtStartupOwned = false;
        }
        domainInitCompleted = false;
        return 0;
    }

    /// <summary>
    /// Does nothing until moduleInitialized is non-zero. The Interlocked.Exchange lets only the
    /// first of the two registered events through. The usage count is decremented before the app
    /// exit callback, but ReleaseModule runs only for the last user. Example: with two domains
    /// using the module, the first unload takes the count from 2 to 1 and skips the release.
    /// </summary>
    [PrePrepareMethod]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    internal static void OnDomainUnload(object source, EventArgs arguments)
    {
        if (moduleInitialized != 0 && Interlocked.Exchange(ref domainUnloadDone, 1) == 0)
        {
            bool lastUser = Interlocked.Decrement(ref moduleUsageCount) == 0;
            _app_exit_callback();
            if (lastUser)
            {
                ReleaseModule();
            }
        }
    }

    /// <summary>
    /// Undoes one usage count the same way OnDomainUnload does. Any exception from the callbacks or
    /// the release is turned into a FileLoadException that carries both the original load failure
    /// and the cleanup failure.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), DebuggerStepThrough]
    internal unsafe static void CleanupModule(LanguageSupport* handle, Exception innerException)
    {
        try
        {
            bool lastUser = Interlocked.Decrement(ref moduleUsageCount) == 0;
            InvokeAppExitCallback();
            if (lastUser)
            {
                ReleaseModule();
            }
        }
        catch (Exception ex)
        {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch
        {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }

    /// <summary>
    /// The usage count is incremented inside the finally block of a constrained region, where a
    /// thread abort cannot split the increment from setting usageCounted. On failure, CleanupModule
    /// runs only if the count was taken, and the thrown FileLoadException uses whatever stage
    /// message was last stored in the handle. If CleanupModule itself throws, its nested exception
    /// replaces the ThrowModuleLoadException call.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), DebuggerStepThrough]
    internal unsafe static void InitializeModule(LanguageSupport* handle)
    {
        bool usageCounted = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try
        {
            SetStringRoot((StringRoot*)handle, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
            }
            finally
            {
                Interlocked.Increment(ref moduleUsageCount);
                usageCounted = true;
            }
            InitializeModuleCore(handle);
        }
        catch (Exception ex)
        {
            if (usageCounted)
            {
                CleanupModule(handle, ex);
            }
            ThrowModuleLoadException(GetStringRoot((StringRoot*)handle), ex);
        }
        catch
        {
            if (usageCounted)
            {
                CleanupModule(handle, null);
            }
            ThrowModuleLoadException(GetStringRoot((StringRoot*)handle), null);
        }
    }

    /// <summary>
    /// Gives the handle a fresh string root and returns the same pointer, so the handle can be
    /// passed on to SetStringRoot right away. DestroyStringRoot is the matching release.
    /// </summary>
    internal unsafe static LanguageSupport* CreateStringRoot(LanguageSupport* pNewHandle)
    {
        AllocStringRoot((StringRoot*)pNewHandle);
        return pNewHandle;
    }

    internal unsafe static void DestroyStringRoot(LanguageSupport* pOldHandle)
    {
        FreeStringRoot((StringRoot*)pOldHandle);
    }

    /// <summary>
    /// Allocates a normal GCHandle with no target and writes its pointer into the first word of the
    /// struct. SetStringRoot and GetStringRoot can only be used after this call, and FreeStringRoot
    /// must be called once to release the handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static StringRoot* AllocStringRoot(StringRoot* first)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(void**)first = intPtr.ToPointer();
        return first;
    }

    /// <summary>
    /// Reads the handle back from the first 32-bit word, frees it and zeros that word. Calling it
    /// twice would convert a zero word to a GCHandle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void FreeStringRoot(StringRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        ((int*)first)[0] = 0;
    }

    /// <summary>
    /// Replaces the handle's target with text. The previous string becomes collectable unless
    /// something else holds it.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static StringRoot* SetStringRoot(StringRoot* first, string text)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = text;
        return first;
    }

    /// <summary>
    /// Returns null when no text has been stored since the root was allocated, because the handle
    /// starts with a null target.
    /// </summary>
    internal unsafe static string GetStringRoot(StringRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (string)gCHandle.Target;
    }

    /// <summary>
    /// Boxes the GCHandle rebuilt from the stored pointer, or returns null when no default-domain
    /// handle is stored.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static ValueType GetDefaultDomainHandle()
    {
        if (defaultDomainHandle != null)
        {
            IntPtr intPtr = new IntPtr(defaultDomainHandle);
            return (ValueType)GCHandle.FromIntPtr(intPtr);
        }
        return null;
    }

    /// <summary>
    /// True whenever GetDefaultDomain returns a non-null value.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasDefaultDomain()
    {
        return GetDefaultDomain() != null;
    }

    /// <summary>
    /// On the first call no default domain exists yet, so it clears the handle pointer, stores a
    /// new object and restarts the count at 0. The increment at the end then makes the count 1.
    /// Later calls only increment.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static void AddDefaultDomainReference()
    {
        if (!HasDefaultDomain())
        {
            object value = new object();
            defaultDomainHandle = null;
            StoreDefaultDomain(value);
            defaultDomainRefCount = 0;
        }
        defaultDomainRefCount = defaultDomainRefCount + 1;
    }

    /// <summary>
    /// Takes a reference before testing, so each successful call must be balanced by a
    /// RemoveDefaultDomainReference.
    /// </summary>
    [DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnsureDefaultDomain()
    {
        AddDefaultDomainReference();
        return HasDefaultDomain();
    }

    /// <summary>
    /// The handle is released only on the transition to exactly 0. Example: counts 2 then 1 keep
    /// it, and the next call releases it.
    /// </summary>
    [DebuggerStepThrough]
    internal static void RemoveDefaultDomainReference()
    {
        defaultDomainRefCount = defaultDomainRefCount - 1;
        if (defaultDomainRefCount == 0)
        {
            ReleaseDefaultDomainHandle();
        }
    }

    /// <summary>
    /// Allocates 128 bytes for 32 four-byte slots and stores the start in encoded form. The end
    /// pointer is set equal to the start, so the list begins empty. Returns 1 only if a default
    /// domain could be ensured, otherwise 0 with nothing allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static int _initatexit_m()
    {
        int num = 0;
        if (EnsureDefaultDomain() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            onExitListBegin = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            onExitListEnd = onExitListBegin;
            onExitListSize = 32u;
            num = 1;
        }
        return num;
    }

    /// <summary>
    /// Builds the app-domain exit list the same way as _initatexit_m. It returns 1 even when
    /// EnsureDefaultDomain fails and no list was allocated.
    /// </summary>
    [DebuggerStepThrough]
    internal static int _initatexit_app_domain()
    {
        if (EnsureDefaultDomain() == true)
        {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)_encode_pointer(intPtr.ToPointer());
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32u;
        }
        return 1;
    }

    /// <summary>
    /// Uses the module that contains ThisModule, so method tokens are resolved against this
    /// assembly's metadata.
    /// </summary>
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle()
    {
        return typeof(ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the pointer's value as a metadata method token, resolves it in this module and
    /// returns the native entry point of the resolved method. The pointer passed in must therefore
    /// hold a valid token, not an address.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken)
    {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle val = moduleHandle.ResolveMethodHandle((int)(void*)methodToken);
        IntPtr functionPointer = val.GetFunctionPointer();
        return (delegate*<void*>)functionPointer.ToPointer();
    }

    /// <summary>
    /// Reads the frame format as the int at index 6 of the hardware struct, which is byte offset
    /// 24.
    /// </summary>
    internal unsafe static e_QS_FrameFormat GetFrameFormat(DaldelorHardware* pHardware)
    {
        return (e_QS_FrameFormat)((int*)pHardware)[6];
    }

    /// <summary>
    /// This method and the seven that follow do not read the camera or their other arguments. Each
    /// returns e_QSR_RESULT_OperationIsValid.
    /// </summary>
    internal unsafe static e_QSR_RESULT StopCameraOperation(DaldelorGarnelioCamera* pCamera, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT StartCameraDirectDisplayToSurface(DaldelorGarnelioCamera* pCamera, s_QSR_DirectDisplayRequest* pRequest, uint SurfaceAddress, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT StartCameraDirectDisplay(DaldelorGarnelioCamera* pCamera, s_QSR_DirectDisplayRequest* pRequest, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetSensitivity(DaldelorGarnelioCamera* pCamera, s_QSR_Sensitivity* pSensitivity, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetDurationSeconds(DaldelorGarnelioCamera* pCamera, int nSeconds, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT ActivateAlarm(DaldelorGarnelioCamera* pCamera, e_QS_AlarmType eAlarmType, int bActivate, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetBlockmap(DaldelorGarnelioCamera* pCamera, byte* aBlockmap, uint nBMSize, uint nMinimumNumberOfBlocks, int nSensitivityPercent, e_QSD_BlockmapType eBMType, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT RefreshCamera(DaldelorGarnelioCamera* pCamera, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    /// <summary>
    /// Snaps both horizontal edges to multiples of the step stored at int index 189 of the camera,
    /// rounding to the nearest multiple with exact halves going up. A left edge below one step
    /// becomes 0 or exactly one step. Example with step 16: left 5 gives 0, left 10 gives 16, and
    /// left 37 (remainder 5, less than 8) gives 32. A step of 0 makes Math.DivRem throw
    /// DivideByZeroException.
    /// </summary>
    internal unsafe static void AlignHorizontalEdges(DaldelorGarnelioCamera* pCamera, int* nLeft, int* nRight)
    {
        int num = Math.DivRem(*nLeft, ((int*)pCamera)[189], out int result);
        if (result != 0)
        {
            if (*nLeft < ((int*)pCamera)[189])
            {
                // A negative left edge also lands here, because it is below the step and below
                // half of it, so it becomes 0.
                if (*nLeft < ((int*)pCamera)[189] / 2)
                {
                    *nLeft = 0;
                }
                else
                {
                    *nLeft = ((int*)pCamera)[189];
                }
            }
            else if (result < ((int*)pCamera)[189] / 2)
            {
                *nLeft = num * ((int*)pCamera)[189];
            }
            else
            {
                *nLeft = (num + 1) * ((int*)pCamera)[189];
            }
        }
        // The right edge has no below-one-step case: right 5 with step 16 rounds down to 0, and
        // right 44 (remainder 12, at least 8) rounds up to 48. A negative right edge gives a
        // negative remainder, which takes the first branch and truncates toward zero.
        num = Math.DivRem(*nRight, ((int*)pCamera)[189], out result);
        if (result != 0)
        {
            if (result < ((int*)pCamera)[189] / 2)
            {
                *nRight = num * ((int*)pCamera)[189];
            }
            else
            {
                *nRight = (num + 1) * ((int*)pCamera)[189];
            }
        }
    }

    /// <summary>
    /// Same rounding as AlignHorizontalEdges, using the step at int index 190. Example with step 8:
    /// top 3 gives 0, top 5 gives 8, and top 21 (remainder 5, at least 4) gives 24.
    /// </summary>
    internal unsafe static void AlignVerticalEdges(DaldelorGarnelioCamera* pCamera, int* nTop, int* nBottom)
    {
        int num = Math.DivRem(*nTop, ((int*)pCamera)[190], out int result);
        if (result != 0)
        {
            if (*nTop < ((int*)pCamera)[190])
            {
                if (*nTop < ((int*)pCamera)[190] / 2)
                {
                    *nTop = 0;
                }
                else
                {
                    *nTop = ((int*)pCamera)[190];
                }
            }
            else if (result < ((int*)pCamera)[190] / 2)
            {
                *nTop = num * ((int*)pCamera)[190];
            }
            else
            {
                *nTop = (num + 1) * ((int*)pCamera)[190];
            }
        }
        // The bottom edge rounds to the nearest multiple of the step like the right edge, with no
        // special handling for values under one step.
        num = Math.DivRem(*nBottom, ((int*)pCamera)[190], out result);
        if (result != 0)
        {
            if (result < ((int*)pCamera)[190] / 2)
            {
                *nBottom = num * ((int*)pCamera)[190];
            }
            else
            {
                *nBottom = (num + 1) * ((int*)pCamera)[190];
            }
        }
    }

    /// <summary>
    /// With no video state the result is 16. Otherwise the byte at offset 10 picks 16 or 28, and 6
    /// is added when the ushort at offset 8 is not 96. Example: byte 129 with ushort 96 gives 28,
    /// and the same byte with ushort 100 gives 34.
    /// </summary>
    internal unsafe static int GetQualityValue(DaldelorGarnelioCamera* pCamera, s_QSR_VideoState* pVideoState)
    {
        int num = 0;
        int num2;
        if (pVideoState == null)
        {
            num2 = 16;
        }
        else
        {
            byte b = ((byte*)pVideoState)[10];
            switch (b)
            {
            case 128:
                num = 16;
                break;
            case 129:
                num = 28;
                break;
            case 130:
                num = 16;
                break;
            default:
                num = 28;
                break;
            }
            // The test reads the ushort at byte offset 8 of the video state. GetFrameRateValue and
            // GetProfileIndex make the same comparison.
            num2 = ((*(ushort*)((byte*)pVideoState + 8) != 96) ? (num + 6) : num);
        }
        return num2;
    }

    /// <summary>
    /// With no video state the result is 20. Otherwise the byte at offset 10 picks 20, 15 or 21,
    /// and 3 is subtracted when the ushort at offset 8 is not 96. Example: byte 130 with ushort 96
    /// gives 21, and with any other ushort it gives 18.
    /// </summary>
    internal unsafe static int GetFrameRateValue(DaldelorGarnelioCamera* pCamera, s_QSR_VideoState* pVideoState)
    {
        int num = 0;
        int num2;
        if (pVideoState == null)
        {
            num2 = 20;
        }
        else
        {
            byte b = ((byte*)pVideoState)[10];
            switch (b)
            {
            case 128:
                num = 20;
                break;
            case 129:
                num = 15;
                break;
            case 130:
                num = 21;
                break;
            default:
                num = 15;
                break;
            }
            num2 = ((*(ushort*)((byte*)pVideoState + 8) != 96) ? (num - 3) : num);
        }
        return num2;
    }

    /// <summary>
    /// Only the byte at offset 10 matters here: 128 and 129 give FULL_RES, and every other value
    /// gives HALF_RES. A null video state also gives FULL_RES.
    /// </summary>
    internal unsafe static IMAGE_RESOLUTION GetImageResolution(DaldelorGarnelioCamera* pCamera, s_QSR_VideoState* pVideoState)
    {
        IMAGE_RESOLUTION result;
        if (pVideoState == null)
        {
            result = IMAGE_RESOLUTION.FULL_RES;
        }
        else
        {
            byte b = ((byte*)pVideoState)[10];
            switch (b)
            {
            case 128:
                result = IMAGE_RESOLUTION.FULL_RES;
                break;
            case 129:
                result = IMAGE_RESOLUTION.FULL_RES;
                break;
            case 130:
                result = IMAGE_RESOLUTION.HALF_RES;
                break;
            default:
                result = IMAGE_RESOLUTION.HALF_RES;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// A null video state gives 5. Otherwise the byte at offset 10 picks an odd base of 1, 3, 5 or
    /// 7, and the index moves to the following even number when the ushort at offset 8 is not 96,
    /// so results run from 1 to 8. Example: byte 129 with ushort 96 gives 3, and with ushort 0 it
    /// gives 4.
    /// </summary>
    internal unsafe static int GetProfileIndex(DaldelorGarnelioCamera* pCamera, s_QSR_VideoState* pVideoState)
    {
        int num;
        int result;
        if (pVideoState == null)
        {
            result = 5;
        }
        else
        {
            byte b = ((byte*)pVideoState)[10];
            switch (b)
            {
            case 128:
                num = 1;
                break;
            case 129:
                num = 3;
                break;
            case 130:
                num = 5;
                break;
            default:
                num = 7;
                break;
            }
            if (*(ushort*)((byte*)pVideoState + 8) != 96)
            {
                num++;
            }
            result = num;
        }
        return result;
    }

    /// <summary>
    /// Clamps the int at byte offset 4 of the settings to the range -49 to 49. Example: 80 becomes
    /// 49, -60 becomes -49, and 12 stays 12. The panoramic flag is not read.
    /// </summary>
    internal unsafe static int NormalizeBrightness(s_QS_PictureSettings* pPictureSettings, [MarshalAs(UnmanagedType.U1)] bool bNormalaizeForPanoramic)
    {
        int value = *(int*)((byte*)pPictureSettings + 4);
        return (value <= 49) ? ((value < -49) ? (-49) : value) : 49;
    }

    /// <summary>
    /// Shifts the int at offset 12 by 128 and maps it to buckets: 0–50 gives 0, 51–75 gives 1,
    /// 76–100 gives 2, 101–125 gives 3, 126–150 gives 4, 151–200 gives 5, and anything else gives
    /// 6. Each shared boundary goes to the lower bucket. Example: 0 becomes 128 and gives 4. Values
    /// below -128 wrap to large unsigned numbers and give 6.
    /// </summary>
    internal unsafe static int NormalizeSharpness(s_QS_PictureSettings* pPictureSettings, [MarshalAs(UnmanagedType.U1)] bool bNormalaizeForPanoramic)
    {
        uint num = 0u;
        num = (uint)(*(int*)((byte*)pPictureSettings + 12) + 128);
        int result;
        if (num < 0 || num > 50)
        {
            if (num < 50 || num > 75)
            {
                if (num < 75 || num > 100)
                {
                    if (num < 100 || num > 125)
                    {
                        if (num < 125 || num > 150)
                        {
                            result = ((num < 150 || num > 200) ? 6 : 5);
                        }
                        else
                        {
                            result = 4;
                        }
                    }
                    else
                    {
                        result = 3;
                    }
                }
                else
                {
                    result = 2;
                }
            }
            else
            {
                result = 1;
            }
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Shifts the int at offset 8 by 128 and maps it to buckets: 0–51 gives 0, 52–102 gives 1,
    /// 103–153 gives 2, 154–204 gives 3, and anything above gives 4. Example: 0 becomes 128 and
    /// gives 2, and 100 becomes 228 and gives 4. Values below -128 wrap and give 4.
    /// </summary>
    internal unsafe static int NormalizeSaturation(s_QS_PictureSettings* pPictureSettings, [MarshalAs(UnmanagedType.U1)] bool bNormalaizeForPanoramic)
    {
        uint num = 0u;
        num = (uint)(*(int*)((byte*)pPictureSettings + 8) + 128);
        int result;
        if (num < 0 || num > 51)
        {
            if (num < 51 || num > 102)
            {
                if (num < 102 || num > 153)
                {
                    result = ((num < 153 || num > 204) ? 4 : 3);
                }
                else
                {
                    result = 2;
                }
            }
            else
            {
                result = 1;
            }
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal unsafe static void ReleaseCamera(DaldelorGarnelioCamera* pCamera)
    {
        ReleaseCameraCore(pCamera);
    }

    /// <summary>
    /// Copies the ints at indexes 151 and 152 into the two shorts of the size, truncating to 16
    /// bits. Both are halved when the int at index 148 equals 1.
    /// </summary>
    internal unsafe static void GetSupportedSize(DaldelorGarnelioCamera* pCamera, s_QSR_Size* pSupportedSize)
    {
        ((short*)pSupportedSize)[0] = (short)((int*)pCamera)[151];
        ((short*)pSupportedSize)[1] = (short)((int*)pCamera)[152];
        // Halving reads the shorts as unsigned values. Example: 1920 and 1080 become 960 and 540.
        if (((int*)pCamera)[148] == 1)
        {
            ((short*)pSupportedSize)[0] = (short)(((ushort*)pSupportedSize)[0] / 2);
            ((short*)pSupportedSize)[1] = (short)(((ushort*)pSupportedSize)[1] / 2);
        }
    }

    /// <summary>
    /// True for exactly the six model numbers listed and false for every other value.
    /// GetSensorNumber, GetSensorCount and IsSingleSensorModel all depend on this list.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsPanoramicModel(uint nCameraModel)
    {
        switch (nCameraModel)
        {
        case 8180u:
        case 8185u:
        case 8360u:
        case 8365u:
        case 20180u:
        case 20185u:
            return true;
        default:
            return false;
        }
    }

    /// <summary>
    /// Looks at the last decimal digit of the model number. Example: 8185 gives true, 8180 gives
    /// false, and 5 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModelEndingInFive(uint nCameraModel)
    {
        string text = nCameraModel.ToString();
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }
        return text[text.Length - 1] == '5';
    }

    /// <summary>
    /// Returns true for every model number.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsModelSupported(uint nCameraModel)
    {
        return true;
    }

    /// <summary>
    /// True when the model is not in the panoramic list and is at least 2000. The camera pointer is
    /// not read. Example: 8185 gives false, 1500 gives false, and 3000 gives true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsSingleSensorModel(DaldelorGarnelioCamera* pCamera, uint nModel)
    {
        return !IsPanoramicModel(nModel) && nModel >= 2000;
    }

    /// <summary>
    /// A non-zero int at index 161 of the camera counts as an active session.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasActiveSession(DaldelorGarnelioCamera* pCamera)
    {
        return ((int*)pCamera)[161] != 0;
    }

    /// <summary>
    /// Copies the whole request into the camera starting at byte 312. GetVideoRequest reads back
    /// the same bytes, so both must agree on sizeof(s_QSR_VideoRequest).
    /// </summary>
    internal unsafe static void SetVideoRequest(DaldelorGarnelioCamera* pCamera, s_QSR_VideoRequest* pRequest)
    {
        memcpy((byte*)pCamera + 312, pRequest, (uint)sizeof(s_QSR_VideoRequest));
    }

    internal unsafe static void GetVideoRequest(DaldelorGarnelioCamera* pCamera, s_QSR_VideoRequest* pRequest)
    {
        memcpy(pRequest, (byte*)pCamera + 312, (uint)sizeof(s_QSR_VideoRequest));
    }

    /// <summary>
    /// The model is read from int index 153. Models outside the panoramic list, and the two listed
    /// models 8360 and 8365, use the device number as it is. The remaining panoramic models remap
    /// it, with the rotation byte at 673 (written by SetRotated) choosing the table.
    /// </summary>
    internal unsafe static uint GetSensorNumber(DaldelorGarnelioCamera* pCamera)
    {
        uint result;
        if (!IsPanoramicModel((uint)((int*)pCamera)[153]))
        {
            result = GetDeviceNumber((DaldelorDevice*)pCamera);
        }
        else if (((int*)pCamera)[153] == 8365 || ((int*)pCamera)[153] == 8360)
        {
            result = GetDeviceNumber((DaldelorDevice*)pCamera);
        }
        else
        {
            // Without rotation 1, 2, 3 and anything else map to 1, 4, 2 and 3. With rotation they
            // map to 3, 2, 4 and 1. Example: device 2 without rotation gives sensor 4. The default
            // branch also catches 0 and numbers above 4.
            bool rotated = ((byte*)pCamera)[673] != 0;
            switch (GetDeviceNumber((DaldelorDevice*)pCamera))
            {
            case 1u:
                result = rotated ? 3u : 1u;
                break;
            case 2u:
                result = rotated ? 2u : 4u;
                break;
            case 3u:
                result = rotated ? 4u : 2u;
                break;
            default:
                result = rotated ? 1u : 3u;
                break;
            }
        }
        return result;
    }

    internal unsafe static void CloseCamera(DaldelorGarnelioCamera* pCamera)
    {
        CloseCameraCore(pCamera);
    }

    /// <summary>
    /// Unlike the other Alloc*Root helpers, the handle is created already targeting client.
    /// FreeClientRoot must release it, or the client stays reachable.
    /// </summary>
    internal unsafe static ClientRoot* AllocClientRoot(ClientRoot* first, DaldelorGarnelioClient client)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(client);
        *(void**)first = intPtr.ToPointer();
        return first;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeClientRoot(ClientRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        ((int*)first)[0] = 0;
    }

    /// <summary>
    /// Reads the RTSP state as the int at index 1096 of the client struct.
    /// </summary>
    internal unsafe static eRTSP_Client_State GetRtspState(DaldelorRTSPClient* pClient)
    {
        return (eRTSP_Client_State)((int*)pClient)[1096];
    }

    /// <summary>
    /// Returns a pointer into the hardware struct itself, so writes through it change the struct.
    /// The user name starts at byte 288 and the password at byte 544, 256 bytes further on.
    /// </summary>
    internal unsafe static sbyte* GetUserNameBuffer(DaldelorHardware* pHardware)
    {
        return (sbyte*)pHardware + 288;
    }

    internal unsafe static sbyte* GetPasswordBuffer(DaldelorHardware* pHardware)
    {
        return (sbyte*)pHardware + 544;
    }

    /// <summary>
    /// This method and the next two have empty bodies, so calling them has no effect on the camera
    /// or the event handle.
    /// </summary>
    internal unsafe static void OnStartResult(DaldelorGarnelioH264Camera* pCamera, e_QSR_RESULT eResult)
    {
    }

    internal unsafe static void OnStopResult(DaldelorGarnelioH264Camera* pCamera, e_QSR_RESULT eResult)
    {
    }

    internal unsafe static void SetStopEvent(DaldelorGarnelioH264Camera* pCamera, void* hEvent)
    {
    }

    internal unsafe static void ReleaseH264Camera(DaldelorGarnelioH264Camera* pCamera)
    {
        ReleaseH264CameraCore(pCamera);
    }

    /// <summary>
    /// The stream state is the int at index 267. States 1 and 3 count as valid. State 2 is valid
    /// only while fewer than 5000 ticks have passed since the stamp at byte 656. Any other state is
    /// valid when byte 1042 is 0. Example: stamp 10000 with tick count 14000 gives true, and with
    /// 16000 gives false.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsStreamValid(DaldelorGarnelioH264Camera* pCamera)
    {
        bool result;
        switch (((int*)pCamera)[267])
        {
        case 1:
        case 3:
            result = true;
            break;
        case 2:
            // The subtraction is unsigned, so a stamp later than the current tick count wraps to a
            // huge value and the state counts as not valid.
            result = QSR_GetTickCount() - *(ulong*)((byte*)pCamera + 656) < 5000;
            break;
        default:
            result = ((byte*)pCamera)[1042] == 0;
            break;
        }
        return result;
    }

    /// <summary>
    /// State 2 counts as pending, and so does state 0 while byte 1042 is non-zero. In state 0, this
    /// result is therefore always the opposite of IsStreamValid.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsStreamPending(DaldelorGarnelioH264Camera* pCamera)
    {
        return ((int*)pCamera)[267] == 2 || (((int*)pCamera)[267] == 0 && ((byte*)pCamera)[1042] != 0);
    }

    /// <summary>
    /// Allocates an empty handle in the first word, as AllocStringRoot does. SetUdpClientRoot later
    /// points it at a client, and FreeUdpClientRoot must release it.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static UdpClientRoot* AllocUdpClientRoot(UdpClientRoot* first)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(void**)first = intPtr.ToPointer();
        return first;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeUdpClientRoot(UdpClientRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        ((int*)first)[0] = 0;
    }

    /// <summary>
    /// Replaces the stored client. Passing null drops the reference without freeing the handle.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static UdpClientRoot* SetUdpClientRoot(UdpClientRoot* first, UdpClient udpClient)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = udpClient;
        return first;
    }

    /// <summary>
    /// Returns null until SetUdpClientRoot has stored a client.
    /// </summary>
    internal unsafe static UdpClient GetUdpClientRoot(UdpClientRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (UdpClient)gCHandle.Target;
    }

    /// <summary>
    /// Same handle pattern for an IPAddress: allocate empty here, then fill with SetAddressRoot and
    /// release with FreeAddressRoot.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static AddressRoot* AllocAddressRoot(AddressRoot* first)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(void**)first = intPtr.ToPointer();
        return first;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeAddressRoot(AddressRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        ((int*)first)[0] = 0;
    }

    [DebuggerStepThrough]
    internal unsafe static AddressRoot* SetAddressRoot(AddressRoot* first, IPAddress ipAddress)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = ipAddress;
        return first;
    }

    internal unsafe static IPAddress GetAddressRoot(AddressRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (IPAddress)gCHandle.Target;
    }

    /// <summary>
    /// Sends "get?model" with a 7500 ms request timeout. A transport failure returns 0 and leaves
    /// the error text that SendRequest set. An empty body returns 0 without touching the error
    /// text. A body without "model=" is stored as the error text.
    /// </summary>
    internal unsafe static uint GetModel(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "get?model");
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return 0u;
        }
        if (response == "")
        {
            return 0u;
        }
        if (response.Contains("model="))
        {
            return ParseModelNumber(pClient, response);
        }
        SetErrorText(pClient, response);
        return 0u;
    }

    /// <summary>
    /// Keeps every digit character anywhere in the string, in order, and converts the result.
    /// Example: "model=8185" gives 8185, but any other digits later in the body would be appended
    /// too. No digits gives a FormatException, and more than uint.MaxValue gives an
    /// OverflowException; both store the exception message and return 0.
    /// </summary>
    internal unsafe static uint ParseModelNumber(DaldelorGarnelioHttpClient* pClient, string sModel)
    {
        string text = "";
        if (string.IsNullOrEmpty(sModel))
        {
            return 0u;
        }
        for (int num = 0; num < sModel.Length; num++)
        {
            if (char.IsDigit(sModel[num]))
            {
                text = string.Concat(text, sModel[num]);
            }
        }
        try
        {
            return Convert.ToUInt32(text);
        }
        catch (Exception ex)
        {
            SetErrorText(pClient, ex.Message);
            return 0u;
        }
    }

    /// <summary>
    /// Follows the GetModel pattern but parses only the text after the prefix. Remove drops the
    /// first characters of the body whatever they are, so the prefix must sit at the very start.
    /// Example: "fwversion=1234" gives 1234. A parse failure stores the exception message and
    /// returns 0.
    /// </summary>
    internal unsafe static uint GetFirmwareVersion(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "get?fwversion");
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return 0u;
        }
        if (response == "")
        {
            return 0u;
        }
        string text6 = "fwversion=";
        if (!response.Contains(text6))
        {
            SetErrorText(pClient, response);
            return 0u;
        }
        text6 = response.Remove(0, text6.Length);
        try
        {
            return Convert.ToUInt32(text6);
        }
        catch (Exception ex)
        {
            SetErrorText(pClient, ex.Message);
            return 0u;
        }
    }

    /// <summary>
    /// The remainder after the prefix must equal "180" exactly. Unlike the other getters, a body
    /// without the prefix returns false without setting error text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsRotated(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "get?rotate");
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return false;
        }
        if (response == "")
        {
            return false;
        }
        string text5 = "rotate=";
        if (!response.Contains(text5))
        {
            return false;
        }
        text5 = response.Remove(0, text5.Length);
        return text5.Equals("180");
    }

    /// <summary>
    /// Same steps as GetFirmwareVersion with the "imgwidth=" prefix. A return of 0 always means the
    /// width could not be read.
    /// </summary>
    internal unsafe static uint GetImageWidth(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "get?imgwidth");
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return 0u;
        }
        if (response == "")
        {
            return 0u;
        }
        string text6 = "imgwidth=";
        if (!response.Contains(text6))
        {
            SetErrorText(pClient, response);
            return 0u;
        }
        text6 = response.Remove(0, text6.Length);
        try
        {
            return Convert.ToUInt32(text6);
        }
        catch (Exception ex)
        {
            SetErrorText(pClient, ex.Message);
            return 0u;
        }
    }

    /// <summary>
    /// Same steps as GetImageWidth with the "imgheight=" prefix.
    /// </summary>
    internal unsafe static uint GetImageHeight(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "get?imgheight");
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return 0u;
        }
        if (response == "")
        {
            return 0u;
        }
        string text6 = "imgheight=";
        if (!response.Contains(text6))
        {
            SetErrorText(pClient, response);
            return 0u;
        }
        text6 = response.Remove(0, text6.Length);
        try
        {
            return Convert.ToUInt32(text6);
        }
        catch (Exception ex)
        {
            SetErrorText(pClient, ex.Message);
            return 0u;
        }
    }

    /// <summary>
    /// Any failure inside GetModel, including a body whose digits parse to 0, counts as
    /// unreachable. The error text GetModel leaves behind is kept.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsReachable(DaldelorGarnelioHttpClient* pClient)
    {
        if (GetModel(pClient) == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// After a successful request, every "netopt=" in the body is removed, the rest is parsed as an
    /// int and bit 0x40 is tested. Example: "netopt=65" gives true because 65 &amp; 64 is 64, and
    /// "netopt=1" gives false. A parse failure returns false without setting error text.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IsNetOptionEnabled(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "get?netopt";
        string response = null;
        string headerContent = null;
        string contentType = null;
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return false;
        }
        // response is not null here, because SendRequest sets it to "" before doing anything else.
        response = response.Replace("netopt=", "");
        if (!int.TryParse(response, out var result))
        {
            return false;
        }
        return (result & 0x40) != 0;
    }

    /// <summary>
    /// Returns the body with every "streamip=" removed, without checking its contents. A transport
    /// failure returns "".
    /// </summary>
    internal unsafe static string GetStreamIp(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "get?streamip";
        string response = null;
        string headerContent = null;
        string contentType = null;
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return "";
        }
        response = response.Replace("streamip=", "");
        return response;
    }

    /// <summary>
    /// Returns the raw body of "stream.sdp", or "" on a transport failure.
    /// </summary>
    internal unsafe static string GetStreamSdp(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "stream.sdp";
        string result = null;
        string headerContent = null;
        string contentType = null;
        if (SendRequest(pClient, text, ref result, ref headerContent, ref contentType, 7500u) != 0)
        {
            return "";
        }
        return result;
    }

    /// <summary>
    /// Returns 0 on a transport failure. int.TryParse also leaves result at 0 when the rest of the
    /// body is not an integer.
    /// </summary>
    internal unsafe static int GetRtpPort(DaldelorGarnelioHttpClient* pClient)
    {
        string text = "get?rtpport";
        string response = null;
        string headerContent = null;
        string contentType = null;
        int result = 0;
        if (SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u) != 0)
        {
            return 0;
        }
        response = response.Replace("rtpport=", "");
        int.TryParse(response, out result);
        return result;
    }

    /// <summary>
    /// Builds "set?brightness=N" and returns only the transport result; the response body is
    /// ignored. Example: N = -10 gives "set?brightness=-10".
    /// </summary>
    internal unsafe static e_QSR_RESULT SetBrightness(DaldelorGarnelioHttpClient* pClient, int nValue)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "set?brightness=" + nValue.ToString());
        return SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u);
    }

    /// <summary>
    /// Puts the sensor number after "set". Example: sensor 3 and value 20 give
    /// "set3?brightness=20".
    /// </summary>
    internal unsafe static e_QSR_RESULT SetBrightness(DaldelorGarnelioHttpClient* pClient, int nValue, int nSensorNumber)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Format("set{0}?brightness={1}", nSensorNumber, nValue);
        return SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u);
    }

    /// <summary>
    /// Saturation and sharpness use the same request shape as brightness: the plain "set?" form, or
    /// "set" followed by the sensor number.
    /// </summary>
    internal unsafe static e_QSR_RESULT SetSaturation(DaldelorGarnelioHttpClient* pClient, int nValue)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "set?saturation=" + nValue.ToString());
        return SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u);
    }

    internal unsafe static e_QSR_RESULT SetSaturation(DaldelorGarnelioHttpClient* pClient, int nValue, int nSensorNumber)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Format("set{0}?saturation={1}", nSensorNumber, nValue.ToString());
        return SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u);
    }

    internal unsafe static e_QSR_RESULT SetSharpness(DaldelorGarnelioHttpClient* pClient, int nValue)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Concat(text, "set?sharpness=" + nValue.ToString());
        return SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u);
    }

    internal unsafe static e_QSR_RESULT SetSharpness(DaldelorGarnelioHttpClient* pClient, int nValue, int nSensorNumber)
    {
        string text = "";
        string response = "";
        string headerContent = "";
        string contentType = "";
        text = string.Format("set{0}?sharpness={1}", nSensorNumber, nValue.ToString());
        return SendRequest(pClient, text, ref response, ref headerContent, ref contentType, 7500u);
    }

    /// <summary>
    /// Builds a query string only; the caller still has to send it. x1 and y1 are the left and top
    /// plus the width and height, and any resolution other than HALF_RES is sent as full. Example:
    /// HALF_RES, quality 28, left 16, top 8, width 320, height 240 give
    /// "image?res=half&amp;x0=16&amp;y0=8&amp;x1=336&amp;y1=248&amp;quality=28&amp;doublescan=0".
    /// </summary>
    internal unsafe static string BuildImageRequest(DaldelorGarnelioHttpClient* pClient, IMAGE_RESOLUTION res, int nQuality, int nLeft, int nTop, int nWidth, int nHeight)
    {
        string text = "";
        text = text + "image?";
        text = text + "res=";
        if (res == IMAGE_RESOLUTION.HALF_RES)
        {
            text = text + "half";
        }
        else
        {
            text = text + "full";
        }
        text = text + "&";
        text = text + "x0=" + nLeft.ToString();
        text = text + "&";
        text = text + "y0=" + nTop.ToString();
        text = text + "&";
        text = text + "x1=" + (nLeft + nWidth).ToString();
        text = text + "&";
        text = text + "y1=" + (nTop + nHeight).ToString();
        text = text + "&";
        text = text + "quality=" + nQuality.ToString();
        text = text + "&";
        return text + "doublescan=0";
    }

    /// <summary>
    /// Reads two NUL-terminated byte strings from the client struct, the user name at byte 20 and
    /// the password at byte 276. Both must be non-empty for SendRequest to add the header.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasCredentials(DaldelorGarnelioHttpClient* pClient)
    {
        string user = new string((sbyte*)&((byte*)pClient)[20]);
        string password = new string((sbyte*)&((byte*)pClient)[276]);
        if (user != "" && password != "")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Joins the user name and password with a colon, encodes them with Encoding.Default and then
    /// Base64. The result is a full "Name: value" line, the form that
    /// WebHeaderCollection.Add(string) accepts. Example: "a" and "b" give "Basic YTpi".
    /// </summary>
    internal unsafe static string GetAuthorizationHeader(DaldelorGarnelioHttpClient* pClient)
    {
        string credentials = new string((sbyte*)&((byte*)pClient)[20]) + ":" + new string((sbyte*)&((byte*)pClient)[276]);
        return "Authorization: Basic " + Convert.ToBase64String(Encoding.Default.GetBytes(credentials));
    }

    /// <summary>
    /// Convenience overload for callers that do not need the ETag or content type; those two values
    /// are read and discarded.
    /// </summary>
    internal unsafe static e_QSR_RESULT SendRequest(DaldelorGarnelioHttpClient* pClient, string strRequest, ref string strResponse, uint nTimeOut)
    {
        string value = "";
        string value2 = "";
        return SendRequest(pClient, strRequest, ref strResponse, ref value, ref value2, nTimeOut);
    }

    internal unsafe static e_QSR_RESULT SendRequest(DaldelorGarnelioHttpClient* pClient, string strRequest, ref string strResponse, ref string strHeaderContent, ref string strContentType, uint nTimeOut)
    {
        WebRequestRoot* requestRoot = (WebRequestRoot*)((byte*)pClient + 1560);
        HttpWebResponse httpWebResponse = null;
        Stream stream = null;
        StreamReader streamReader = null;
        string text = "Http://" + new string((sbyte*)((byte*)pClient + 4)) + "/" + strRequest;
        // All three outputs are cleared first, so on a FunctionFailed return callers see empty
        // strings rather than values from an earlier call.
        strResponse = "";
        strHeaderContent = "";
        strContentType = "";
        HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(text);
        // The request is published through the root while it is in flight, so other code holding
        // the client can reach it with GetWebRequestRoot. Each exit path below sets the root back
        // to null.
        SetWebRequestRoot(requestRoot, httpWebRequest);
        httpWebRequest.Method = "GET";
        // HttpWebRequest.Timeout is in milliseconds and covers getting the response. Reading the
        // body uses the separate ReadTimeout below.
        httpWebRequest.Timeout = (int)nTimeOut;
        if (HasCredentials(pClient))
        {
            string value = GetAuthorizationHeader(pClient);
            httpWebRequest.Headers.Add(value);
        }
        try
        {
            // HttpWebRequest throws WebException for error status codes as well as for network
            // failures, so an answer such as 401 also takes the failure path, with its message
            // stored as the error text.
            httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
        }
        catch (Exception ex)
        {
            SetWebRequestRoot(requestRoot, null);
            SetErrorText(pClient, ex.Message);
            (ex as WebException)?.Response?.Close();
            (httpWebRequest as IDisposable)?.Dispose();
            return e_QSR_RESULT.e_QSR_RESULT_FunctionFailed;
        }
        try
        {
            stream = httpWebResponse.GetResponseStream();
        }
        catch (Exception ex2)
        {
            SetErrorText(pClient, ex2.Message);
            httpWebResponse.Close();
            ((IDisposable)httpWebResponse).Dispose();
            (httpWebRequest as IDisposable)?.Dispose();
            SetWebRequestRoot(requestRoot, null);
            return e_QSR_RESULT.e_QSR_RESULT_FunctionFailed;
        }
        if (stream == null)
        {
            httpWebResponse.Close();
            ((IDisposable)httpWebResponse).Dispose();
            (httpWebRequest as IDisposable)?.Dispose();
            SetWebRequestRoot(requestRoot, null);
            return e_QSR_RESULT.e_QSR_RESULT_FunctionFailed;
        }
        // The read timeout for the body comes from the int at index 133 of the client, not from
        // nTimeOut.
        stream.ReadTimeout = ((int*)pClient)[133];
        try
        {
            streamReader = new StreamReader(stream, Encoding.Default);
        }
        catch (Exception ex3)
        {
            SetErrorText(pClient, ex3.Message);
            stream.Close();
            httpWebResponse.Close();
            streamReader?.Dispose();
            stream.Dispose();
            ((IDisposable)httpWebResponse).Dispose();
            (httpWebRequest as IDisposable)?.Dispose();
            SetWebRequestRoot(requestRoot, null);
            return e_QSR_RESULT.e_QSR_RESULT_FunctionFailed;
        }
        try
        {
            strResponse = streamReader.ReadToEnd();
        }
        catch (Exception ex4)
        {
            SetErrorText(pClient, ex4.Message);
            stream.Close();
            httpWebResponse.Close();
            streamReader.Dispose();
            stream.Dispose();
            ((IDisposable)httpWebResponse).Dispose();
            (httpWebRequest as IDisposable)?.Dispose();
            SetWebRequestRoot(requestRoot, null);
            return e_QSR_RESULT.e_QSR_RESULT_FunctionFailed;
        }
        // Only the content type and the ETag header are returned to the caller; other headers are
        // dropped.
        strContentType = httpWebResponse.ContentType;
        string responseHeader = httpWebResponse.GetResponseHeader("ETag");
        strHeaderContent = responseHeader;
        streamReader.Close();
        stream.Close();
        httpWebResponse.Close();
        streamReader.Dispose();
        stream.Dispose();
        ((IDisposable)httpWebResponse).Dispose();
        (httpWebRequest as IDisposable)?.Dispose();
        SetWebRequestRoot(requestRoot, null);
        return e_QSR_RESULT.e_QSR_RESULT_OK;
    }

    /// <summary>
    /// The buffer at byte 536 is zeroed first, so a null message or one of 1024 characters or more
    /// leaves it empty instead of holding stale text. Shorter messages are converted to ANSI in a
    /// temporary HGlobal block, copied with strcpy_s and then freed.
    /// </summary>
    internal unsafe static void SetErrorText(DaldelorGarnelioHttpClient* pClient, string strError)
    {
        memset((byte*)pClient + 536, 0, 1024u);
        if (strError != null && strError.Length < 1024)
        {
            IntPtr intPtr = Marshal.StringToHGlobalAnsi(strError);
            strcpy_s((sbyte*)&((byte*)pClient)[536], 1024u, (sbyte*)(void*)intPtr);
            Marshal.FreeHGlobal(intPtr);
        }
    }

    /// <summary>
    /// Returns a pointer into the client struct, so the text changes when the next failure calls
    /// SetErrorText.
    /// </summary>
    internal unsafe static sbyte* GetErrorText(DaldelorGarnelioHttpClient* pClient)
    {
        return (sbyte*)pClient + 536;
    }

    /// <summary>
    /// Creates the handle already targeting the request. SendRequest then switches the target with
    /// SetWebRequestRoot and sets it back to null after each call.
    /// </summary>
    internal unsafe static WebRequestRoot* AllocWebRequestRoot(WebRequestRoot* first, HttpWebRequest httpWebRequest)
    {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(httpWebRequest);
        *(void**)first = intPtr.ToPointer();
        return first;
    }

    [DebuggerStepThrough]
    internal unsafe static void FreeWebRequestRoot(WebRequestRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Free();
        ((int*)first)[0] = 0;
    }

    /// <summary>
    /// Only changes the handle's target; the handle itself stays allocated until
    /// FreeWebRequestRoot.
    /// </summary>
    [DebuggerStepThrough]
    internal unsafe static WebRequestRoot* SetWebRequestRoot(WebRequestRoot* first, HttpWebRequest httpWebRequest)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        gCHandle.Target = httpWebRequest;
        return first;
    }

    internal unsafe static HttpWebRequest GetWebRequestRoot(WebRequestRoot* first)
    {
        IntPtr intPtr = new IntPtr(((int*)first)[0]);
        GCHandle gCHandle = (GCHandle)intPtr;
        return (HttpWebRequest)gCHandle.Target;
    }

    /// <summary>
    /// Writes the result code as an int at byte 40 of the message.
    /// </summary>
    internal unsafe static void SetMessageResult(DaldelorHardware.Message* pMessage, e_QSR_RESULT eResult)
    {
        *(int*)((byte*)pMessage + 40) = (int)eResult;
    }

    /// <summary>
    /// Accepts every request; neither argument is read.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CanHandleVideoRequest(DaldelorGarnelioPanoramicServer* pServer, s_QSR_VideoRequest* pVideoRequest)
    {
        return true;
    }

    /// <summary>
    /// Placement form: returns _Where unchanged and allocates nothing, so the construct helpers at
    /// the end build values in memory the caller already owns. The size argument is ignored.
    /// </summary>
    internal unsafe static void* @new(uint _Size, void* _Where)
    {
        void* result = _Where;
        return result;
    }

    /// <summary>
    /// Returns the pointer stored in the first word of pa.
    /// </summary>
    internal unsafe static _Container_base_aux* GetContainer(_Aux_cont* pa)
    {
        return *(_Container_base_aux**)pa;
    }

    /// <summary>
    /// The first word of an iterator base holds its container link. Setting it to null marks the
    /// iterator as unattached, which HasContainer then reports.
    /// </summary>
    internal unsafe static _Iterator_base_aux* ResetIterator(_Iterator_base_aux* x)
    {
        ((void**)x)[0] = null;
        return x;
    }

    /// <summary>
    /// Copies the container's first word, not the container's address. SameContainer therefore
    /// matches iterators that were attached through the same container value.
    /// </summary>
    internal unsafe static void AttachIterator(_Iterator_base_aux* x, _Container_base_aux* _Pcont)
    {
        ((void**)x)[0] = ((void**)_Pcont)[0];
    }

    /// <summary>
    /// Compares only the stored container links of the two iterators.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool SameContainer(_Iterator_base_aux* x, _Iterator_base_aux* _Other)
    {
        return ((void**)x)[0] == ((void**)_Other)[0];
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool HasContainer(_Iterator_base_aux* x)
    {
        return ((void**)x)[0] != null;
    }

    /// <summary>
    /// This method and the twelve after it return e_QSR_RESULT_OperationIsValid without reading the
    /// hardware or any other argument.
    /// </summary>
    internal unsafe static e_QSR_RESULT ResetCameraSettings(DaldelorBravoDex* pHardware, uint nCameraNumber, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT RestartCamera(DaldelorBravoDex* pHardware, uint nCameraNumber, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT StartMicrophone(DaldelorBravoDex* pHardware, uint nMicrophoneNumber, s_QSR_AudioRequest* pRequest, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT StopMicrophone(DaldelorBravoDex* pHardware, uint nMicrophoneNumber, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetCameraSensitivity(DaldelorBravoDex* pHardware, uint nCameraNumber, s_QSR_Sensitivity* pSensitivity, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetCameraDuration(DaldelorBravoDex* pHardware, uint nCameraNumber, int nSeconds, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT StartSensor(DaldelorBravoDex* pHardware, uint nSensorNumber, int bStart, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT ActivateCameraAlarm(DaldelorBravoDex* pHardware, uint nCameraNumber, e_QS_AlarmType eAlarmType, int bActivate, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT ChangeTime(DaldelorBravoDex* pHardware, s_QS_Time* pNewTime, s_QS_Time* pTimeBeforeChange, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetCameraBlockmap(DaldelorBravoDex* pHardware, uint nCameraNumber, byte* aBlockmap, uint nBMSize, uint nMinimumNumberOfBlocks, int nSensitivityPercent, e_QSD_BlockmapType eBMType, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetRelay(DaldelorBravoDex* pHardware, uint nRelayNumber, e_QS_RelayAction eRelayAction, uint nMomentaryTime, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetOutputMapping(DaldelorBravoDex* pHardware, uint nNumOfOutputs, uint* aInputIDsForOutput, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    internal unsafe static e_QSR_RESULT SetFpsDevices(DaldelorBravoDex* pHardware, int bEnableFPS, uint nNumOfDevices, s_QS_FPSDevice* aFpsDevice, uint nContextID)
    {
        e_QSR_RESULT result = e_QSR_RESULT.e_QSR_RESULT_OperationIsValid;
        return result;
    }

    /// <summary>
    /// Stores the flag as 1 or 0 in byte 673, which GetSensorNumber reads to choose its mapping.
    /// </summary>
    internal unsafe static void SetRotated(DaldelorGarnelioCamera* pCamera, [MarshalAs(UnmanagedType.U1)] bool bRotated)
    {
        ((byte*)pCamera)[673] = (bRotated ? ((byte)1) : ((byte)0));
    }

    /// <summary>
    /// The debug entities form an array of s_DebugEntity starting at byte 1160 of the hardware
    /// struct, one per sensor. GetSensorCount is evaluated again on each pass, so 4 or 1 entities
    /// are terminated depending on the model.
    /// </summary>
    internal unsafe static void TerminateSensorDebugEntities(DaldelorBravoDex* pHardware)
    {
        for (int num = 0; num < GetSensorCount(pHardware); num++)
        {
            TerminateDebugEntity((s_DebugEntity*)((byte*)pHardware + 1160 + num * sizeof(s_DebugEntity)));
        }
    }

    internal unsafe static DaldelorCamera* GetCamera(DaldelorBravoDex* pHardware, uint nDeviceID)
    {
        DaldelorCamera* result = FindCamera((DaldelorHardware*)pHardware, nDeviceID);
        return result;
    }

    /// <summary>
    /// The model number is the int at index 322 of the hardware struct. Example: 8180 gives 4
    /// sensors, and 3000 gives 1.
    /// </summary>
    internal unsafe static int GetSensorCount(DaldelorBravoDex* pHardware)
    {
        int result;
        if (IsPanoramicModel((uint)((int*)pHardware)[322]))
        {
            result = 4;
        }
        else
        {
            result = 1;
        }
        return result;
    }

    /// <summary>
    /// Waits up to 10000 ms on the event handle stored at byte 32 of the holder and returns false
    /// without touching the list if the wait does not return 0. Otherwise it clears the list at
    /// byte 4 and signals the event again. The wait and SetEvent bracket the Clear for any other
    /// code that uses the same event around this list.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool ClearDevices(DeviceListHolder* pHolder)
    {
        bool result;
        if (WaitForSingleObject(*(void**)((byte*)pHolder + 32), 10000u) != 0)
        {
            result = false;
        }
        else
        {
            Clear((DeviceList*)((byte*)pHolder + 4));
            SetEvent(*(void**)((byte*)pHolder + 32));
            result = true;
        }
        return result;
    }

    /// <summary>
    /// The list keeps a pointer to its head sentinel at pointer index 5, and the first real node is
    /// the head's next. For an empty list the head points to itself, so Begin and End hold the same
    /// node.
    /// </summary>
    internal unsafe static DeviceList.Iterator* Begin(DeviceList* this_, DeviceList.Iterator* _Ans)
    {
        InitIterator(_Ans, *NextNode(((DeviceListValue._Node**)this_)[5]), this_);
        DeviceList.Iterator* result = _Ans;
        return result;
    }

    /// <summary>
    /// End is an iterator positioned on the head sentinel itself. ConstDereference and
    /// IncrementConst call the abort-bound check when asked to step past it.
    /// </summary>
    internal unsafe static DeviceList.Iterator* End(DeviceList* this_, DeviceList.Iterator* _Ans)
    {
        InitIterator(_Ans, ((DeviceListValue._Node**)this_)[5], this_);
        DeviceList.Iterator* result = _Ans;
        return result;
    }

    /// <summary>
    /// Leaves the iterator with no container and no node, so using it before assigning a position
    /// ends in the abort-bound checks.
    /// </summary>
    internal unsafe static DeviceList.Iterator* InitIterator(DeviceList.Iterator* first)
    {
        InitConstIterator((DeviceList.ConstIterator*)first);
        return first;
    }

    internal unsafe static DaldelorDevice** Dereference(DeviceList.Iterator* this_)
    {
        DaldelorDevice** result = ConstDereference((DeviceList.ConstIterator*)this_);
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool NotEqual(DeviceList.ConstIterator* x, DeviceList.ConstIterator* _Right)
    {
        return !IteratorsEqual(x, _Right);
    }

    /// <summary>
    /// A node is laid out as next pointer, previous pointer and then the stored value. The next
    /// link sits at offset 0, so the node pointer itself is the address of that link.
    /// </summary>
    internal unsafe static DeviceListValue._Node** NextNode(DeviceListValue._Node* _Pnode)
    {
        DeviceListValue._Node** result = (DeviceListValue._Node**)_Pnode;
        return result;
    }

    /// <summary>
    /// Detaches every node first: the head is made to point to itself in both directions and the
    /// count at byte 24 is set to 0. Then the old chain is walked, freeing each node until the walk
    /// reaches the head again. Example: head→A→B→head frees A, then B, then stops at head.
    /// </summary>
    internal unsafe static void Clear(DeviceList* this_)
    {
        DeviceListValue._Node* head = ((DeviceListValue._Node**)this_)[5];
        DeviceListValue._Node* ptr = *NextNode(head);
        *NextNode(head) = head;
        *PreviousNode(head) = head;
        *(int*)((byte*)this_ + 24) = 0;
        while (ptr != ((DeviceListValue._Node**)this_)[5])
        {
            // The next pointer must be read before the node is freed, because freeing releases the
            // memory it lives in.
            DeviceListValue._Node* ptr2 = *NextNode(ptr);
            // DestroyNodeObject has an empty body, so the devices pointed to by the nodes are not
            // released here; the list only frees its own nodes.
            DestroyNode((NodeAllocator*)((byte*)this_ + 8), ptr);
            DeallocateNode((NodeAllocator*)((byte*)this_ + 8), ptr, 1u);
            ptr = ptr2;
        }
    }

    internal unsafe static DeviceList.Iterator* InitIterator(DeviceList.Iterator* first, DeviceListValue._Node* _Pnode, DeviceList* _Plist)
    {
        InitConstIterator((DeviceList.ConstIterator*)first, _Pnode, _Plist);
        return first;
    }

    /// <summary>
    /// Moves this iterator in place and returns the same pointer, so calls can be chained.
    /// </summary>
    internal unsafe static DeviceList.Iterator* Increment(DeviceList.Iterator* this_)
    {
        IncrementConst((DeviceList.ConstIterator*)this_);
        return this_;
    }

    /// <summary>
    /// Resets the container link and sets the node pointer in the second word to null.
    /// </summary>
    internal unsafe static DeviceList.ConstIterator* InitConstIterator(DeviceList.ConstIterator* first)
    {
        InitListIteratorBase((ListIteratorBase*)first);
        ((void**)first)[1] = null;
        return first;
    }

    /// <summary>
    /// Calls the abort-bound check if the iterator has no container, or if it sits on the
    /// container's head sentinel. Otherwise it returns a pointer to the value slot two pointers
    /// into the node.
    /// </summary>
    internal unsafe static DaldelorDevice** ConstDereference(DeviceList.ConstIterator* this_)
    {
        if (!HasContainer((_Iterator_base_aux*)this_))
        {
            _invalid_parameter_noinfo();
        }
        if (((void**)this_)[1] == ((void**)GetIteratorContainer((_Iterator_base_aux*)this_))[5])
        {
            _invalid_parameter_noinfo();
        }
        DaldelorDevice** result = NodeValue(((DeviceListValue._Node**)this_)[1]);
        return result;
    }

    /// <summary>
    /// Comparing iterators that are unattached, or attached to different containers, calls the
    /// abort-bound check. Otherwise only the node pointers are compared.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool IteratorsEqual(DeviceList.ConstIterator* this_, DeviceList.ConstIterator* _Right)
    {
        if (!HasContainer((_Iterator_base_aux*)this_) || !SameContainer((_Iterator_base_aux*)this_, (_Iterator_base_aux*)_Right))
        {
            _invalid_parameter_noinfo();
        }
        return ((void**)this_)[1] == ((void**)_Right)[1];
    }

    internal unsafe static ListIteratorBase* InitListIteratorBase(ListIteratorBase* first)
    {
        InitIteratorBase((IteratorBase*)first);
        return first;
    }

    internal unsafe static IteratorBase* InitIteratorBase(IteratorBase* first)
    {
        ResetIterator((_Iterator_base_aux*)first);
        return first;
    }

    /// <summary>
    /// The previous link is the second pointer-sized field of the node.
    /// </summary>
    internal unsafe static DeviceListValue._Node** PreviousNode(DeviceListValue._Node* _Pnode)
    {
        DeviceListValue._Node** result = (DeviceListValue._Node**)((byte*)_Pnode + sizeof(void*));
        return result;
    }

    /// <summary>
    /// The stored device pointer starts two pointers into the node, after the next and previous
    /// links.
    /// </summary>
    internal unsafe static DaldelorDevice** NodeValue(DeviceListValue._Node* _Pnode)
    {
        DaldelorDevice** result = (DaldelorDevice**)((byte*)_Pnode + 2 * sizeof(void*));
        return result;
    }

    /// <summary>
    /// Frees the node with the C runtime free and ignores the count.
    /// </summary>
    internal unsafe static void DeallocateNode(NodeAllocator* this_, DeviceListValue._Node* _Ptr, uint _Count)
    {
        delete(_Ptr);
    }

    internal unsafe static void DestroyNode(NodeAllocator* this_, DeviceListValue._Node* _Ptr)
    {
        DestroyNodeObject(_Ptr);
    }

    /// <summary>
    /// The node pointer is stored before the list is checked, and a null list then calls the
    /// abort-bound check instead of attaching.
    /// </summary>
    internal unsafe static DeviceList.ConstIterator* InitConstIterator(DeviceList.ConstIterator* first, DeviceListValue._Node* _Pnode, DeviceList* _Plist)
    {
        InitListIteratorBase((ListIteratorBase*)first);
        ((DeviceListValue._Node**)first)[1] = _Pnode;
        if (_Plist == null)
        {
            _invalid_parameter_noinfo();
        }
        AttachIterator((_Iterator_base_aux*)first, (_Container_base_aux*)_Plist);
        return first;
    }

    /// <summary>
    /// Uses the same two checks as ConstDereference, then moves to the next node. Stepping from the
    /// last real node lands on the head sentinel, which equals End.
    /// </summary>
    internal unsafe static DeviceList.ConstIterator* IncrementConst(DeviceList.ConstIterator* this_)
    {
        if (!HasContainer((_Iterator_base_aux*)this_))
        {
            _invalid_parameter_noinfo();
        }
        if (((void**)this_)[1] == ((void**)GetIteratorContainer((_Iterator_base_aux*)this_))[5])
        {
            _invalid_parameter_noinfo();
        }
        ((DeviceListValue._Node**)this_)[1] = *NextNode(((DeviceListValue._Node**)this_)[1]);
        DeviceList.ConstIterator* result = this_;
        return result;
    }

    internal unsafe static void DestroyNodePointer(NodePointerAllocator* this_, DeviceListValue._Node** _Ptr)
    {
        DestroyNodePointerObject(_Ptr);
    }

    internal unsafe static DeviceListValue._Node* GetNode(DeviceList.ConstIterator* this_)
    {
        DeviceListValue._Node* result = ((DeviceListValue._Node**)this_)[1];
        return result;
    }

    /// <summary>
    /// The allocator sits at byte 16 of the list, and its limit does not depend on the list's
    /// contents.
    /// </summary>
    internal unsafe static uint MaxSize(DeviceList* this_)
    {
        uint result = AllocatorMaxSize((DeviceAllocator*)((byte*)this_ + 16));
        return result;
    }

    internal unsafe static void ConstructValue(DeviceAllocator* _Al, DaldelorDevice** _Ptr, DaldelorDevice** _Val)
    {
        ConstructDeviceSlot(_Ptr, _Val);
    }

    internal unsafe static DeviceListValue._Node* AllocateNode(NodeAllocator* this_, uint _Count)
    {
        DeviceListValue._Node* result = AllocateNodes(_Count, 0);
        return result;
    }

    internal unsafe static void ConstructNodePointer(NodePointerAllocator* this_, DeviceListValue._Node** _Ptr, DeviceListValue._Node** _Val)
    {
        ConstructNodeSlot(_Ptr, _Val);
    }

    /// <summary>
    /// The limit is the constant 1073741823, which is 2^30 − 1. The comparison with 0 always takes
    /// the first branch for this constant, so the result is that value.
    /// </summary>
    internal unsafe static uint AllocatorMaxSize(DeviceAllocator* _Al)
    {
        uint num = 1073741823u;
        uint result;
        if (0u < num)
        {
            result = num;
        }
        else
        {
            result = 1u;
        }
        return result;
    }

    /// <summary>
    /// The destination size passed to strcpy_s is the size of the whole name buffer. The function's
    /// return value is passed straight back, 0 on success and non-zero when the copy fails.
    /// </summary>
    internal unsafe static int CopyName(NativeTypes.NameBuffer* _Dest, sbyte* _Source)
    {
        int result = strcpy_s((sbyte*)_Dest, (uint)sizeof(NativeTypes.NameBuffer), _Source);
        return result;
    }

    internal unsafe static void DestroyNodeObject(DeviceListValue._Node* _Ptr)
    {
    }

    internal unsafe static void DestroyNodePointerObject(DeviceListValue._Node** _Ptr)
    {
    }

    internal unsafe static void ConstructDeviceSlot(DaldelorDevice** _Ptr, DaldelorDevice** _Val)
    {
        DaldelorDevice** slot = (DaldelorDevice**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }

    /// <summary>
    /// Same in-place construction as ConstructDeviceSlot, for a node pointer slot.
    /// </summary>
    internal unsafe static void ConstructNodeSlot(DeviceListValue._Node** _Ptr, DeviceListValue._Node** _Val)
    {
        DeviceListValue._Node** slot = (DeviceListValue._Node**)@new(4u, (void*)_Ptr);
        if (slot != null)
        {
            *slot = *_Val;
        }
    }
}

using System.Runtime.InteropServices;

// The native types that Module1 names. Most are only pointed to, and stay empty; a type carries a
// size where a reader needs one, and a field by name where code or a test sets what Module1 reads
// at that offset.

namespace ModuleSupport
{
    internal static class Progress
    {
        internal enum State
        {
            /// <summary>
            /// Unknown is 0, so a state not yet assigned reads as Unknown.
            /// </summary>
            Unknown,
            Started,
            Completed
        }
    }

    internal enum __enative_startup_state
    {
        /// <summary>
        /// uninitialized is 0 and is the field's default.
        /// </summary>
        uninitialized,
        initializing,
        initialized
    }

    internal unsafe struct StringRoot
    {
        internal void* Handle;
    }

    internal struct LanguageSupport
    {
        internal StringRoot Root;
    }

    internal static class ThisModule
    {
    }
}

namespace std
{
    internal struct exception { }
    internal struct _Aux_cont { }
    internal struct _Container_base_aux { }
    internal struct _Iterator_base_aux { }
    internal struct IteratorBase { }
    internal struct ListIteratorBase { }
    internal struct NodeAllocator { }
    internal struct NodePointerAllocator { }
    internal struct DeviceAllocator { }

    internal struct DeviceList
    {
        /// <summary>
        /// Same fields in the same order as Iterator; the example casts an Iterator to this.
        /// </summary>
        internal unsafe struct ConstIterator
        {
            internal void* Container;
            internal void* Node;
        }

        internal unsafe struct Iterator
        {
            internal void* Container;
            internal void* Node;
        }
    }

    internal struct DeviceListValue
    {
        internal unsafe struct _Node
        {
            internal _Node* Next;
            internal _Node* Prev;
            internal DaldelorDevice* Value;
        }
    }
}

/// <summary>
/// 28 bytes each; DaldelorBravoDex holds four of them and ConstructGarnelioCamera steps through
/// them by this size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct s_DebugEntity { }

/// <summary>
/// The list sits at +4 and the event handle at +32, inside these 52 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 52)]
internal struct DeviceListHolder { }

/// <summary>
/// The named fields end at 536; the web request root fills the last 8 bytes, from +1560.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1568)]
internal unsafe struct DaldelorGarnelioHttpClient
{
    [FieldOffset(4)] internal fixed sbyte Address[16];
    [FieldOffset(20)] internal fixed sbyte User[256];
    [FieldOffset(276)] internal fixed sbyte Password[256];
    [FieldOffset(532)] internal int ReadTimeout;
}

[StructLayout(LayoutKind.Explicit, Size = 764)]
internal struct DaldelorGarnelioCamera
{
    [FieldOffset(592)] internal IMAGE_RESOLUTION Resolution;
    [FieldOffset(604)] internal int ImageWidth;
    [FieldOffset(608)] internal int ImageHeight;
    [FieldOffset(612)] internal int Model;
    [FieldOffset(644)] internal int ActiveSession;
    [FieldOffset(756)] internal int BlockWidth;
    [FieldOffset(760)] internal int BlockHeight;
}

[StructLayout(LayoutKind.Explicit, Size = 1072)]
internal struct DaldelorGarnelioH264Camera
{
    [FieldOffset(656)] internal ulong LastStreamTick;
    [FieldOffset(1042)] internal byte Pending;
    [FieldOffset(1068)] internal int StreamState;
}

[StructLayout(LayoutKind.Explicit, Size = 1292)]
internal unsafe struct DaldelorBravoDex
{
    /// <summary>
    /// Four 28-byte entities, bytes 1160 to 1271.
    /// </summary>
    [FieldOffset(1160)] internal fixed byte DebugEntities[4 * 28];
    [FieldOffset(1288)] internal int Model;
}

internal struct DaldelorHardware
{
    [StructLayout(LayoutKind.Explicit, Size = 44)]
    internal struct Message
    {
        [FieldOffset(40)] internal e_QSR_RESULT Result;
    }

    internal enum EventHandlerPriorities { }
}

internal struct DaldelorRTSPClient
{
    internal enum SourceType { }
}

internal static class NativeTypes
{
    [StructLayout(LayoutKind.Sequential, Size = 256)]
    internal struct NameBuffer { }
}

[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct s_QSR_VideoState
{
    /// <summary>
    /// The first 8 bytes have no named field.
    /// </summary>
    [FieldOffset(8)] internal ushort PayloadType;
    [FieldOffset(10)] internal byte QualityLevel;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct s_QS_PictureSettings
{
    [FieldOffset(4)] internal int Brightness;
    [FieldOffset(8)] internal int Saturation;
    [FieldOffset(12)] internal int Sharpness;
}

internal struct s_QSR_Size
{
    /// <summary>
    /// Sequential shorts: a width or height above 32767 does not fit.
    /// </summary>
    internal short Width;
    internal short Height;
}

/// <summary>
/// The video request test copies all 84 bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 84)]
internal struct s_QSR_VideoRequest { }

internal unsafe struct ClientRoot { internal void* Handle; }
internal unsafe struct UdpClientRoot { internal void* Handle; }
internal unsafe struct AddressRoot { internal void* Handle; }
internal unsafe struct WebRequestRoot { internal void* Handle; }

internal enum e_QSR_RESULT
{
    /// <summary>
    /// OK is 0.
    /// </summary>
    e_QSR_RESULT_OK,
    e_QSR_RESULT_FunctionFailed,
    e_QSR_RESULT_OperationIsValid
}

internal enum IMAGE_RESOLUTION
{
    /// <summary>
    /// FULL_RES is 0, so a zeroed camera starts at full resolution; HALF_RES halves its size, 1600
    /// by 1200 becoming 800 by 600 in the tests.
    /// </summary>
    FULL_RES,
    HALF_RES
}

internal enum e_QS_ActivityState { }
internal enum e_QS_AlarmType { }
internal enum e_QS_DeviceType { }
internal enum e_QS_FrameFormat { }
internal enum e_QS_PathType { }
internal enum e_QS_RelayAction { }
internal enum e_QSD_BlockmapType { }
internal enum e_QSD_LedMode { }
internal enum eRTSP_Client_State { }

internal struct DaldelorCamera { }
internal struct DaldelorDevice { }
internal struct DaldelorEventSiteDown { }
internal struct DaldelorGarnelioPanoramicServer { }
internal struct DaldelorH264RtpPacket { }
internal struct DaldelorMicrophone { }
internal struct DaldelorMsgStartCamera { }
internal struct DaldelorRTPPacket { }
internal struct DaldelorRTSPClientOverTCP { }
internal struct DaldelorRTSPClientOverUDPM { }
internal struct DaldelorRTSPClientOverUDPU { }
internal struct DaldelorRtpPacketsHandler { }
internal struct IDaldelorRTSPClientReplies { }
internal struct IDaldelorRtpPacketsHandler { }
internal struct IEventHandler { }
internal struct ErrorObject { }
internal struct _EXCEPTION_POINTERS { }
internal struct _SECURITY_ATTRIBUTES { }
internal struct _s__ThrowInfo { }
internal struct s_DebugStream { }
internal struct s_QSD_MoreInfoHWFPSRate { }
internal struct s_QSD_MoreInfoStartCamera { }
internal struct s_QSMEM_Buffer { }
internal struct s_QSR_AudioRequest { }
internal struct s_QSR_DirectDisplayRequest { }
internal struct s_QSR_HWAFrame { }
internal struct s_QSR_HWVFrame { }
internal struct s_QSR_Sensitivity { }
internal struct s_QS_DeviceAddress { }
internal struct s_QS_FPSDevice { }
internal struct s_QS_Time { }
internal struct s_QS_WinRect { }
internal struct s_SequenceParameterSet { }

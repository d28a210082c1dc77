using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using std;
using ModuleSupport;

internal unsafe partial class Module1
{
    [FixedAddressValueType]
    internal static uint __native_dllmain_reason = uint.MaxValue;

    /// <summary>
    /// Stays uint.MaxValue unless the vcclrit entry sets it; both attach checks below look only at
    /// this value.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __native_vcclrit_reason = uint.MaxValue;

    [FixedAddressValueType]
    internal static bool processInitCompleted;

    [FixedAddressValueType]
    internal static bool domainInitCompleted;

    [FixedAddressValueType]
    internal static bool crtStartupOwned;

    [FixedAddressValueType]
    internal static __enative_startup_state __native_startup_state;

    [FixedAddressValueType]
    internal static int moduleUsageCount;

    /// <summary>
    /// Begin and end are kept encoded; RunExitList decodes them.
    /// </summary>
    [FixedAddressValueType]
    internal static void* onExitListBegin;

    [FixedAddressValueType]
    internal static void* onExitListEnd;

    [FixedAddressValueType]
    internal static uint onExitListSize;

    // The module's constructor: the first use of Module1 starts the module.
    static Module1()
    {
        LanguageSupport languageSupport = default;
        // The root carries the text naming the failing stage; it is destroyed in finally whether
        // or not initialization throws.
        CreateStringRoot(&languageSupport);
        try
        {
            InitializeModule(&languageSupport);
        }
        finally
        {
            DestroyStringRoot(&languageSupport);
        }
    }

    internal unsafe static void InitializeModuleCore(LanguageSupport* handle)
    {
        InitializeDefaultDomain(handle);
        // Each stage first sets its own failure text, so an error while it runs names that stage.
        SetStringRoot((StringRoot*)handle, "The C++ module failed to load during vtable initialization.\n");
        vtablesState = Progress.State.Started;
        vtablesState = Progress.State.Completed;
        SetStringRoot((StringRoot*)handle, "The C++ module failed to load during native initialization.\n");
        nativeState = Progress.State.Started;
        // Native startup runs only when both checks pass; crtStartupOwned then records that this
        // module did it.
        if (ShouldInitializeModule() && IsNativeStartupSafe())
        {
            __native_startup_state = __enative_startup_state.initializing;
            nativeInitialized = true;
            __native_startup_state = __enative_startup_state.initialized;
            crtStartupOwned = true;
        }
        nativeState = Progress.State.Completed;
        SetStringRoot((StringRoot*)handle, "The C++ module failed to load during process initialization.\n");
        perProcessState = Progress.State.Started;
        // processInitCompleted keeps the process exit list from being set up twice, while the
        // appdomain part below runs on every call of this method.
        if (!processInitCompleted)
        {
            _initatexit_m();
            processInitCompleted = true;
        }
        perProcessState = Progress.State.Completed;
        SetStringRoot((StringRoot*)handle, "The C++ module failed to load during appdomain initialization.\n");
        perAppDomainState = Progress.State.Started;
        _initatexit_app_domain();
        domainInitCompleted = true;
        perAppDomainState = Progress.State.Completed;
        InitializeUnloadHandler(handle);
        // Set last, after the unload handler, so it is 1 only when every stage has finished.
        moduleInitialized = 1;
    }

    internal static void InitializeDefaultDomainCore()
    {
        AddDefaultDomainReference();
    }

    // A module started by the loader attaches for the process; one started through the vcclrit
    // entry attaches for an appdomain.
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializedForProcessAttach()
    {
        return __native_vcclrit_reason == uint.MaxValue;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInitializedForDomainAttach()
    {
        return __native_vcclrit_reason != uint.MaxValue;
    }

    internal static void _app_exit_callback()
    {
        if (__onexitbegin_app_domain != null)
        {
            RunExitList(__onexitbegin_app_domain, __onexitend_app_domain);
            // Nulled after running so a second callback neither runs nor frees the list again.
            __onexitbegin_app_domain = null;
            __onexitend_app_domain = null;
            __exit_list_size_app_domain = 0;
        }
    }

    internal static void _exit_callback()
    {
        if (onExitListBegin != null)
        {
            RunExitList(onExitListBegin, onExitListEnd);
            // Cleared as in _app_exit_callback, so the list runs and is freed once.
            onExitListBegin = null;
            onExitListEnd = null;
            onExitListSize = 0;
        }
    }

    // Runs an exit list's functions from the last registered to the first, frees the list and drops
    // the default-domain reference that _initatexit_m or _initatexit_app_domain took for it. The
    // list is typed void** here: Mono's JIT stops at a pointer to a function pointer.
    internal unsafe static void RunExitList(void* begin, void* end)
    {
        void** first = (void**)_decode_pointer(begin);
        void** last = (void**)_decode_pointer(end);
        // Walks from end - 1 down to begin; when begin equals end nothing runs.
        while (--last >= first)
        {
            delegate*<void> function = (delegate*<void>)_decode_pointer(*last);
            // Slots that decode to null are skipped.
            if (function != null)
            {
                function();
            }
        }
        // The list must come from Marshal.AllocHGlobal for this free to match.
        Marshal.FreeHGlobal((IntPtr)first);
        RemoveDefaultDomainReference();
    }

    internal unsafe static void ReleaseModule()
    {
        OnProcessExit(null);
        RemoveDefaultDomainReference();
    }

    internal static object GetDefaultDomain()
    {
        ValueType handle = GetDefaultDomainHandle();
        return handle == null ? null : ((GCHandle)handle).Target;
    }

    internal unsafe static void StoreDefaultDomain(object value)
    {
        // A normal GCHandle keeps value alive until ReleaseDefaultDomainHandle frees it.
        defaultDomainHandle = GCHandle.ToIntPtr(GCHandle.Alloc(value)).ToPointer();
    }

    internal unsafe static void ReleaseDefaultDomainHandle()
    {
        if (defaultDomainHandle != null)
        {
            ((GCHandle)GetDefaultDomainHandle()).Free();
            // Nulled so a second call does nothing.
            defaultDomainHandle = null;
        }
    }

    // The address may carry ":port"; the read timeout is in milliseconds and must be above 0.
    internal unsafe static DaldelorGarnelioHttpClient* ConstructHttpClient(DaldelorGarnelioHttpClient* first, sbyte* szAddress, sbyte* szUser, sbyte* szPassword, uint nReadTimeout)
    {
        // Zeroed first so the bytes not copied below, and the root at +1560, start at 0.
        memset(first, 0, (uint)sizeof(DaldelorGarnelioHttpClient));
        // The limits match the field sizes in Types.cs: 16 bytes for Address and 256 for User and
        // Password, each counting the terminator.
        strcpy_s(first->Address, 16u, szAddress);
        strcpy_s(first->User, 256u, szUser);
        strcpy_s(first->Password, 256u, szPassword);
        // A timeout above int.MaxValue turns negative in this cast.
        first->ReadTimeout = (int)nReadTimeout;
        AllocWebRequestRoot((WebRequestRoot*)((byte*)first + 1560), null);
        return first;
    }

    internal unsafe static void DestroyHttpClient(DaldelorGarnelioHttpClient* pClient)
    {
        // Only the root is freed; the client's own memory stays with the caller.
        FreeWebRequestRoot((WebRequestRoot*)((byte*)pClient + 1560));
    }

    // The holder keeps its list at +4 and the list's lock, an event that is signalled while the list
    // is free, at +32.
    internal unsafe static DeviceListHolder* ConstructDeviceListHolder(DeviceListHolder* first)
    {
        memset(first, 0, (uint)sizeof(DeviceListHolder));
        DeviceList* list = (DeviceList*)((byte*)first + 4);
        // The list's first word points to this proxy, and the proxy's word points back to the
        // list; GetIteratorContainer follows it from an iterator.
        _Aux_cont* proxy = (_Aux_cont*)@new((uint)sizeof(void*));
        *(DeviceList**)proxy = list;
        *(_Aux_cont**)list = proxy;
        DeviceListValue._Node* head = AllocateNode((NodeAllocator*)((byte*)list + 8), 1u);
        // The head node's next and previous both point at itself, which is how an empty list
        // looks.
        ConstructNodePointer(null, NextNode(head), &head);
        ConstructNodePointer(null, PreviousNode(head), &head);
        ((DeviceListValue._Node**)list)[5] = head;
        *(int*)((byte*)list + 24) = 0;
        *(void**)((byte*)first + 32) = CreateEventA(null, 0, 1, null);
        return first;
    }

    // Adds the device at the list's end.
    internal unsafe static void InsertDevice(DeviceList* this_, DaldelorDevice* pDevice)
    {
        int size = *(int*)((byte*)this_ + 24);
        // Checked before any allocation, so the throw leaves the list unchanged.
        if (MaxSize(this_) - 1u <= (uint)size)
        {
            throw new InvalidOperationException("The device list is too long.");
        }
        DeviceListValue._Node* head = ((DeviceListValue._Node**)this_)[5];
        DeviceListValue._Node* last = *PreviousNode(head);
        DeviceListValue._Node* node = AllocateNode((NodeAllocator*)((byte*)this_ + 8), 1u);
        // The new node points forward to the head and back to the old last node; in an empty list
        // both are the head, and the writes below make the node the head's next and previous.
        ConstructNodePointer(null, NextNode(node), &head);
        ConstructNodePointer(null, PreviousNode(node), &last);
        ConstructValue((DeviceAllocator*)((byte*)this_ + 16), NodeValue(node), &pDevice);
        *(int*)((byte*)this_ + 24) = size + 1;
        *PreviousNode(head) = node;
        *NextNode(last) = node;
    }

    internal unsafe static void DestroyDeviceListHolder(DeviceListHolder* pHolder)
    {
        DeviceList* list = (DeviceList*)((byte*)pHolder + 4);
        // Clear runs first because it walks the nodes from the head, which is freed next.
        Clear(list);
        DeallocateNode((NodeAllocator*)((byte*)list + 8), ((DeviceListValue._Node**)list)[5], 1u);
        delete(*(_Aux_cont**)list);
        CloseHandle(*(void**)((byte*)pHolder + 32));
    }

    internal unsafe static _Container_base_aux* GetIteratorContainer(_Iterator_base_aux* x)
    {
        return GetContainer(*(_Aux_cont**)x);
    }

    internal unsafe static DeviceListValue._Node* AllocateNodes(uint _Count, int _Hint)
    {
        return (DeviceListValue._Node*)@new(_Count * (uint)sizeof(DeviceListValue._Node));
    }

    // Reads the camera's model into the hardware, and makes one camera for each of its sensors,
    // numbered from 1, each taking that model.
    internal unsafe static void ConstructCameras(DaldelorBravoDex* pHardware, DaldelorGarnelioHttpClient* pClient)
    {
        pHardware->Model = (int)GetModel(pClient);
        // The sensor count follows Model (the tests make 4 cameras for 8180 and 1 for 3130), so
        // Model is set before the loop.
        for (uint nNumber = 1u; nNumber <= GetSensorCount(pHardware); nNumber++)
        {
            ConstructGarnelioCamera(pHardware, nNumber, pClient);
        }
    }

    // The host records the camera as the hardware's device nNumber; ReleaseCamera undoes this.
    internal unsafe static DaldelorGarnelioCamera* ConstructGarnelioCamera(DaldelorBravoDex* pHardware, uint nNumber, DaldelorGarnelioHttpClient* pClient)
    {
        DaldelorGarnelioCamera* pCamera = (DaldelorGarnelioCamera*)@new((uint)sizeof(DaldelorGarnelioCamera));
        memset(pCamera, 0, (uint)sizeof(DaldelorGarnelioCamera));
        // Camera n takes the (n - 1)th 28-byte debug entity; camera 3 uses bytes 56 to 83 of
        // DebugEntities.
        ConstructCamera((DaldelorCamera*)pCamera, (DaldelorHardware*)pHardware, default(e_QS_ActivityState), nNumber, null, (s_DebugEntity*)(pHardware->DebugEntities + (nNumber - 1) * sizeof(s_DebugEntity)));
        pCamera->Model = pHardware->Model;
        pCamera->ImageWidth = (int)GetImageWidth(pClient);
        pCamera->ImageHeight = (int)GetImageHeight(pClient);
        SetRotated(pCamera, IsRotated(pClient));
        // Image windows are aligned to the 16 by 16 pixel blocks of the coded picture.
        pCamera->BlockWidth = 16;
        pCamera->BlockHeight = 16;
        return pCamera;
    }

    internal unsafe static void CloseCameraCore(DaldelorGarnelioCamera* pCamera)
    {
        // Only the session is cleared; the camera stays allocated until ReleaseCamera.
        pCamera->ActiveSession = 0;
    }

    internal unsafe static void ReleaseCameraCore(DaldelorGarnelioCamera* pCamera)
    {
        // DestroyCamera must run before delete frees the memory it works on.
        DestroyCamera((DaldelorCamera*)pCamera);
        delete(pCamera);
    }

    internal unsafe static void ReleaseH264CameraCore(DaldelorGarnelioH264Camera* pCamera)
    {
        ReleaseCameraCore((DaldelorGarnelioCamera*)pCamera);
    }
}

/*
 * Connects a native extension object and its command objects to managed code: native memory holds
 * GCHandle values as 32-bit integers at fixed byte offsets, and each method turns those integers
 * back into handles to reach managed strings, commands and FireFoxClientProxy instances. Module
 * start-up raises the shared count bi under a constrained region, and unload lowers it again,
 * calling em only when it reaches zero. A lock object is created lazily and kept alive by
 * lockRefCount, and the exit-list set-up uses that lock. On the extension, CreateClient must run
 * before Connect, GetSupportsJsLogging and Disconnect, because all of them read the proxy handle
 * at offset 16. Failures are stored as text in the handle at offset 12, and GetLastErrorMessage
 * reads them from there.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Diagnostics;
using System.Threading;
using System.Runtime.ConstrainedExecution;
using ArtOfTest.WebAii.Messaging.Process;
using ArtOfTest.WebAii.BrowserSpecialized.Firefox;

internal unsafe partial class Module1
{
  /// <summary>
  /// Set once from 0 to 1 by Interlocked.Exchange in OnDomainUnload, so only the first unload
  /// notification does any work. FixedAddressValueType keeps this static at one address for its
  /// lifetime, which lets native code hold a pointer to it.
  /// </summary>
  [FixedAddressValueType]
  internal static int unloadHandled;

  [FixedAddressValueType]
  internal static b.Progress.State vtablesState;

  [FixedAddressValueType]
  internal static bool moduleEntered;

  [FixedAddressValueType]
  internal static b.Progress.State nativeState;

  /// <summary>
  /// While this is 0, OnDomainUnload returns at once without touching unloadHandled or bi.
  /// </summary>
  [FixedAddressValueType]
  internal static int domainInitialized;

  [FixedAddressValueType]
  internal static b.Progress.State perProcessState;

  [FixedAddressValueType]
  internal static b.Progress.State perAppDomainState;

  /// <summary>
  /// The capacity of the app-domain exit list, counted in entries. _initatexit_app_domain sets it
  /// to 32.
  /// </summary>
  [FixedAddressValueType]
  internal static uint __exit_list_size_app_domain;

  /// <summary>
  /// These begin and end pointers are stored encoded through _encode_pointer. Right after
  /// _initatexit_app_domain they are equal, which marks an empty list.
  /// </summary>
  [FixedAddressValueType]
  internal static delegate*<void>* __onexitbegin_app_domain;

  [FixedAddressValueType]
  internal static delegate*<void>* __onexitend_app_domain;

  /// <summary>
  /// Holds a raw GCHandle value. GetLockHandle treats null as "no lock" and otherwise rebuilds the
  /// handle with GCHandle.FromIntPtr.
  /// </summary>
  [FixedAddressValueType]
  internal static void* lockHandle;

  /// <summary>
  /// Counts the users of the lock. AddLockReference resets it to 0 when it creates the lock and
  /// then adds 1, and the two release methods call fa when it falls back to 0.
  /// </summary>
  [FixedAddressValueType]
  internal static int lockRefCount;

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _getFiberPtrId();

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"_amsg_exit", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _amsg_exit([In]int exitCode);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __security_init_cookie();

    [DllImport(
        @"C:\Program Files (x86)\Microsoft SDKs\Windows\v6.0A\Lib\kernel32.lib",
        CallingConvention = CallingConvention.StdCall, EntryPoint = @"Sleep", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void Sleep([In]uint milliseconds);

    /// <summary>
    /// Both ReportLoadFailure overloads bind the same record_progress entry point. This one
    /// marshals the message as a wide string and also passes the exception; the next one passes
    /// only a narrow string.
    /// </summary>
    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"record_progress", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReportLoadFailure([MarshalAs(UnmanagedType.LPWStr)][In]string message, [In]Exception exceptionObject);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"record_progress", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReportLoadFailure([MarshalAs(UnmanagedType.LPStr)][In]string message);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__managed_appdomain_cleanup", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void CleanupManagedAppDomain();

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__report_multiple_unload_exceptions", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ReportUnloadExceptions([In]Exception pInnerException, [In]Exception pOuterException);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"register_cleanup_helper", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void RegisterCleanupHandler([In]EventHandler handler);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"_cexit", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void _cexit();

    /// <summary>
    /// The EncodePointer and DecodePointer Windows functions, which encode a pointer value and
    /// restore it. The exit-list pointers are stored in encoded form.
    /// </summary>
    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"EncodePointer", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _encode_pointer([In]void* pointer);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"DecodePointer", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _decode_pointer([In]void* pointer);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"_encoded_null", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* _encoded_null();

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__FrameUnwindFilter", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __FrameUnwindFilter([In]_EXCEPTION_POINTERS* exceptionPointers);

    /// <summary>
    /// The native delete and new operators under their decorated names. Release, ReleaseCommand and
    /// the Destroy methods use delete to free objects.
    /// </summary>
    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"??3@YAXPAX@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void delete([In]void* pointer);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"??2@YAPAXI@Z", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void* @new([In]uint size);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_StringContainerFinish", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void NS_StringContainerFinish([In]nsStringContainer* container);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_StringContainerInit", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_StringContainerInit([In]nsStringContainer* container);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__CxxUnregisterExceptionObject", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void __CxxUnregisterExceptionObject([In]void* exceptionObject, [In]int rethrow);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__CxxQueryExceptionSize", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxQueryExceptionSize();

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__CxxDetectRethrow", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxDetectRethrow([In]void* exceptionPointers);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__CxxRegisterExceptionObject", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxRegisterExceptionObject([In]void* exceptionPointers, [In]void* storage);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"__CxxExceptionFilter", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern int __CxxExceptionFilter([In]void* exceptionPointers, [In]void* type, [In]int adjectives, [In]void* buffer);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_NewGenericModule2([In]nsModuleInfo* moduleInfo, [In, Out]nsIModule** result);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_StringCopy", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_StringCopy([In]nsAString* destination, [In]nsAString* source);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_CStringContainerInit", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_CStringContainerInit([In]nsCStringContainer* container);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    [SuppressUnmanagedCodeSecurity]
    public static extern void ClearComPointer([In]nsCOMPtr_base* value);

    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_CStringCopy", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_CStringCopy([In]nsACString* destination, [In]nsACString* source);

    /// <summary>
    /// Returns the buffer and length of an XPCOM string through the out pointers, and returns a
    /// status code.
    /// </summary>
    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_StringGetData", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_StringGetData([In]nsAString* str, [In, Out]char** value, [In, Out]int* len);

    /// <summary>
    /// Stores length characters from value into str. The callers here free value right after the
    /// call, so the buffer only lives for the length of the call.
    /// </summary>
    [DllImport(
        @"",
        CallingConvention = CallingConvention.Cdecl, EntryPoint = @"NS_StringSetData", SetLastError = true)]
    [MethodImpl(MethodImplOptions.Unmanaged)]
    [SuppressUnmanagedCodeSecurity]
    public static extern uint NS_StringSetData([In]nsAString* str, [In]char* value, [In]uint length);

  /// <summary>
  /// A reason of uint.MaxValue means the module is not inside DllMain. A reason of 1 is read as
  /// process attach and 0 as process detach by the two methods that follow.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInDllMain() => __native_dllmain_reason != uint.MaxValue;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInProcessAttach() => __native_dllmain_reason == 1u;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInProcessDetach() => __native_dllmain_reason == 0u;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsInVcclrit() => __native_vcclrit_reason != uint.MaxValue;

  /// <summary>
  /// True unless the code is inside DllMain during attach or detach while vcclrit is inactive. For
  /// example, a dllmain reason of 1 with a vcclrit reason of uint.MaxValue gives false, while a
  /// dllmain reason of 2 gives true.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsSafeForManagedCode() => __native_dllmain_reason == uint.MaxValue || __native_vcclrit_reason != uint.MaxValue || __native_dllmain_reason != 1u && __native_dllmain_reason != 0u;

  /// <summary>
  /// Ignores the cookie and always returns 0. The KeepAlive call on a boxed constant does not
  /// change the result.
  /// </summary>
  internal static unsafe int DoNothing(void* cookie)
  {
    GC.KeepAlive(int.MaxValue);
    return 0;
  }

  /// <summary>
  /// True when dr() holds and bf is clear, or when ds() holds, bh is clear and the native start-up
  /// state is still uninitialized.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool NeedsInitialization() => dr() && !bf || ds() && !bh && __native_startup_state == __enative_startup_state.__uninitialized;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool NeedsUninitialization() => bg;

  /// <summary>
  /// These reset methods put each flag or state back to 0, false or NotStarted, so the start-up
  /// checks see a fresh module.
  /// </summary>
  internal static void ResetDomainInitialized() => domainInitialized = 0;

  internal static void ResetUnloadHandled() => unloadHandled = 0;

  internal static void ResetModuleEntered() => moduleEntered = false;

  internal static void ResetPerProcessState() => perProcessState = b.Progress.State.NotStarted;

  internal static void ResetNativeState() => nativeState = b.Progress.State.NotStarted;

  internal static void ResetPerAppDomainState() => perAppDomainState = b.Progress.State.NotStarted;

  internal static void ResetVtablesState() => vtablesState = b.Progress.State.NotStarted;

  /// <summary>
  /// Stores a stage-specific failure text in the string root before calling dv. If a failure is
  /// reported from that root afterwards, it names this stage.
  /// </summary>
  internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* t)
  {
    Module1.SetStringRoot((e*) t, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
    Module1.dv();
  }

  /// <summary>
  /// Stores the unload-registration failure text in the string root, then has OnDomainUnload called
  /// at clean-up through RegisterCleanupHandler.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void RegisterUnloadEvents(b.LanguageSupport* t)
  {
    Module1.SetStringRoot((e*) t, "The C++ module failed to load during registration for the unload events.\n");
    Module1.RegisterCleanupHandler(new EventHandler(Module1.OnDomainUnload));
  }

  internal static void RunAppExitCallback() => _app_exit_callback();

  /// <summary>
  /// Runs _exit_callback and clears bf. If bq is set, it also runs _cexit, marks native start-up as
  /// uninitialized and clears bq, so the next start-up can run again. It then clears bh and always
  /// returns 0, ignoring the cookie.
  /// </summary>
  internal static unsafe int UninitializeDefaultDomain(void* cookie)
  {
    _exit_callback();
    Module1.bf = false;
    if (Module1.bq)
    {
      _cexit();
      __native_startup_state = __enative_startup_state.__uninitialized;
      Module1.bq = false;
    }
    Module1.bh = false;
    return 0;
  }

  /// <summary>
  /// Runs once per module, however many unload notifications arrive. It always calls the app exit
  /// callback, and calls em only when this decrement takes bi to zero.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [PrePrepareMethod]
  internal static void OnDomainUnload(object source, EventArgs arguments)
  {
    if (Module1.domainInitialized == 0 || Interlocked.Exchange(ref Module1.unloadHandled, 1) != 0)
      return;
    // Decrement before the callback so the zero test reflects this module's own release. For
    // example, bi going from 2 to 1 means another user remains and em is skipped.
    int isLastReference = Interlocked.Decrement(ref Module1.bi) == 0 ? 1 : 0;
    _app_exit_callback();
    if (isLastReference == 0)
      return;
    Module1.em();
  }

  /// <summary>
  /// Undoes the increment made by Initialize. Any exception raised while doing so is reported
  /// together with innerException, the failure that led here, rather than thrown, as the
  /// reliability contract requires.
  /// </summary>
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  [DebuggerStepThrough]
  internal static unsafe void Cleanup(b.LanguageSupport* t, Exception innerException)
  {
    try
    {
      int isLastReference = Interlocked.Decrement(ref Module1.bi) == 0 ? 1 : 0;
      Module1.RunAppExitCallback();
      if (isLastReference == 0)
        return;
      Module1.em();
    }
    catch (Exception ex)
    {
      Exception pOuterException = ex;
      Module1.ReportUnloadExceptions(innerException, pOuterException);
    }
    catch
    {
      Module1.ReportUnloadExceptions(innerException, null);
    }
  }

  /// <summary>
  /// Raises bi and then calls ej. On any failure it undoes the increment if it happened, and
  /// reports the failure text held in the string root at that moment together with the exception.
  /// </summary>
  [DebuggerStepThrough]
  [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
  internal static unsafe void Initialize(b.LanguageSupport* t)
  {
    // Tells the catch blocks whether bi was raised, so Cleanup never decrements a count that was
    // not incremented.
    bool countRaised = false;
    RuntimeHelpers.PrepareConstrainedRegions();
    try
    {
      Module1.SetStringRoot((e*) t, "The C++ module failed to load.\n");
      // An empty try with the work in finally makes the increment and the flag assignment run
      // together, without a thread abort splitting them.
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
      }
      finally
      {
        Interlocked.Increment(ref Module1.bi);
        countRaised = true;
      }
      Module1.ej(t);
    }
    catch (Exception ex)
    {
      if (countRaised)
        Module1.Cleanup(t, ex);
      Module1.ReportLoadFailure(Module1.GetStringRoot((e*) t), ex);
    }
    catch
    {
      if (countRaised)
        Module1.Cleanup(t, null);
      Module1.ReportLoadFailure(Module1.GetStringRoot((e*) t), null);
    }
  }

  /// <summary>
  /// Sets up the string root that the load stages write their failure texts into.
  /// DestroyLanguageSupport frees it again.
  /// </summary>
  internal static unsafe b.LanguageSupport* ConstructLanguageSupport(b.LanguageSupport* t)
  {
    Module1.AllocateStringRoot((e*) t);
    return t;
  }

  internal static unsafe void DestroyLanguageSupport(b.LanguageSupport* t) => Module1.FreeStringRoot((e*) t);

  /// <summary>
  /// Allocates a GCHandle with a null target and stores its value as an int in the first 4 bytes of
  /// t. SetStringRoot and GetStringRoot depend on this slot, so it must run first.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe e* AllocateStringRoot(e* t)
  {
    *(int*) t = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return t;
  }

  /// <summary>
  /// Frees the handle and zeroes the slot. After this, the Set and Get methods must not be called
  /// on t again.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void FreeStringRoot(e* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    handle.Free();
    *(int*) t = 0;
  }

  /// <summary>
  /// Replaces the target of the existing handle instead of allocating a new one, so the slot value
  /// stays the same.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe e* SetStringRoot(e* t, string target)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    handle.Target = target;
    return t;
  }

  internal static unsafe string GetStringRoot(e* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    return (string) handle.Target;
  }

  /// <summary>
  /// Returns the handle boxed as a ValueType, or null when lockHandle is null.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe ValueType GetLockHandle()
  {
    if (Module1.lockHandle != (void*) null)
    {
      GCHandle handle = GCHandle.FromIntPtr(new IntPtr((void*) Module1.lockHandle));
      return (ValueType) handle;
    }
    return (ValueType) null;
  }

  /// <summary>
  /// Clears lockHandle before passing value to ey.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void SetLockObject(object value)
  {
    Module1.lockHandle = (void*) 0;
    Module1.ey(value);
  }

  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsLockCreated() => Module1.ez() != null;

  /// <summary>
  /// Creates the lock on first use and resets the count, so the first caller leaves lockRefCount at
  /// 1. Later calls only add 1.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe void AddLockReference()
  {
    if (!Module1.IsLockCreated())
    {
      object lockObject = new object();
      Module1.lockHandle = (void*) 0;
      Module1.ey(lockObject);
      Module1.lockRefCount = 0;
    }
    Module1.lockRefCount = Module1.lockRefCount + 1;
  }

  /// <summary>
  /// Lowers the count and calls fa only when it reaches exactly 0. DereferenceLock does the same.
  /// </summary>
  [DebuggerStepThrough]
  internal static void RemoveLockReference()
  {
    Module1.lockRefCount = Module1.lockRefCount - 1;
    if (Module1.lockRefCount != 0)
      return;
    Module1.fa();
  }

  [DebuggerStepThrough]
  internal static void EnterLock() => Monitor.Enter(Module1.ez());

  [DebuggerStepThrough]
  internal static void ExitLock() => Monitor.Exit(Module1.ez());

  /// <summary>
  /// Enters the monitor only if IsLockCreated reports a lock, and returns whether it entered.
  /// TryExitLock follows the same rule for leaving.
  /// </summary>
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryEnterLock()
  {
    bool entered = false;
    if (Module1.IsLockCreated())
    {
      Monitor.Enter(Module1.ez());
      entered = true;
    }
    return entered;
  }

  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool TryExitLock()
  {
    bool exited = false;
    if (Module1.IsLockCreated())
    {
      Monitor.Exit(Module1.ez());
      exited = true;
    }
    return exited;
  }

  /// <summary>
  /// Always adds a reference, then reports whether a lock exists afterwards.
  /// </summary>
  [DebuggerStepThrough]
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool ReferenceLock()
  {
    Module1.AddLockReference();
    return Module1.IsLockCreated();
  }

  [DebuggerStepThrough]
  internal static void DereferenceLock()
  {
    Module1.lockRefCount = Module1.lockRefCount - 1;
    if (Module1.lockRefCount != 0)
      return;
    Module1.fa();
  }

  /// <summary>
  /// Returns 1 only when ReferenceLock reports a lock, after setting up the list. Otherwise it
  /// returns 0 and leaves bv, bw and bu unchanged.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe int _initatexit_m()
  {
    int listCreated = 0;
    if (Module1.ReferenceLock() == true)
    {
      // 128 bytes counted as 32 entries gives 4 bytes per entry. bw is set equal to the encoded
      // bv, and bu to 32.
      IntPtr exitList = Marshal.AllocHGlobal(128);
      Module1.bv = (delegate*<void>*) Module1._encode_pointer(exitList.ToPointer());
      Module1.bw = Module1.bv;
      Module1.bu = 32U;
      listCreated = 1;
    }
    return listCreated;
  }

  /// <summary>
  /// Same set-up as _initatexit_m but for the app-domain fields. It returns 1 whether or not
  /// ReferenceLock reported a lock.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe int _initatexit_app_domain()
  {
    if (Module1.ReferenceLock() == true)
    {
      IntPtr exitList = Marshal.AllocHGlobal(128);
      Module1.__onexitbegin_app_domain = (delegate*<void>*) Module1._encode_pointer(exitList.ToPointer());
      Module1.__onexitend_app_domain = Module1.__onexitbegin_app_domain;
      Module1.__exit_list_size_app_domain = 32U;
    }
    return 1;
  }

  [DebuggerStepThrough]
  internal static ModuleHandle GetModuleHandle() => typeof (b.ThisModule).Module.ModuleHandle;

  /// <summary>
  /// Treats the pointer's value as a metadata token, resolves it as a method in the module holding
  /// b.ThisModule, and returns that method's native function pointer.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe delegate*<void*> ResolveFunctionPointer(delegate*<void*> methodToken)
  {
    ModuleHandle moduleHandle = Module1.GetModuleHandle();
    RuntimeMethodHandle runtimeMethodHandle = moduleHandle.ResolveMethodHandle((int) (void*) methodToken);
    IntPtr functionPointer = runtimeMethodHandle.GetFunctionPointer();
    return (delegate*<void*>) functionPointer.ToPointer();
  }

  internal static unsafe IArtOfTestFireFoxExt* AsExtensionInterface(IArtOfTestFireFoxExt* t) => t;

  internal static unsafe nsISupports* AsSupports(nsISupports* t) => t;

		/// <summary>
		/// Does work only when the proxy handle at offset 16 has a target. It then disconnects the
		/// proxy, disposes it if it is IDisposable, and disposes the target of the handle at offset
		/// 4 if that is IDisposable. It always returns 0.
		/// </summary>
		internal static unsafe uint Disconnect(ArtOfTestFireFoxExt* t)
		{
			GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)((byte*)t + 16));
			if (gcHandle.Target != null)
			{
				((FireFoxClientProxy)((GCHandle)new IntPtr(*(int*)((byte*)t + 16)))
					.Target).Disconnect();
				if (((GCHandle)new IntPtr(*(int*)((byte*)t + 16)))
					.Target is IDisposable disposable)
				{
					disposable.Dispose();
				}
				if (((GCHandle)new IntPtr(*(int*)((byte*)t + 4)))
					.Target is IDisposable disposable2)
				{
					disposable2.Dispose();
				}
			}
			return 0u;
		}

  /// <summary>
  /// If BrowserRemoteClient.SupportAutomation is null or empty, _retval is left untouched.
  /// Otherwise the text is copied into an unmanaged UTF-16 buffer, its character count is passed as
  /// the length, and the buffer is freed straight after. The result is always 0.
  /// </summary>
  internal static unsafe uint GetSupportAutomation(ArtOfTestFireFoxExt* t, nsAString* _retval)
		{
			string supportAutomation = BrowserRemoteClient.SupportAutomation;
			if (!string.IsNullOrEmpty(supportAutomation))
			{
				char* chars;
				IntPtr buffer = Marshal.StringToHGlobalUni(supportAutomation);
				chars = (char*)buffer.ToPointer();
				NS_StringSetData(_retval, chars, (uint)supportAutomation.Length);
				Marshal.FreeHGlobal(buffer);
			}
			return 0u;
		}

  /// <summary>
  /// Builds a new FireFoxClientProxy from the URL string and stores it in the proxy handle at
  /// offset 16, replacing any earlier target. It then returns the proxy's ClientId through _retval.
  /// </summary>
  internal static unsafe uint CreateClient(ArtOfTestFireFoxExt* t, nsAString* curl, nsAString* _retval)
  {
    try
    {
      Module1.SetProxyRoot((l*) ((byte*) t + 16), new FireFoxClientProxy(Module1.iw(curl)));
      // If ClientId is empty, SetResult("") is called, and SetResult writes nothing for an empty
      // string, so _retval keeps its previous contents.
      if (!string.IsNullOrEmpty(Module1.GetProxy((l*) ((byte*) t + 16))
				.ClientId))
				Module1.SetResult(Module1.GetProxy((l*) ((byte*) t + 16))
					.ClientId, _retval);
      else
        Module1.SetResult("", _retval);
      return 0;
    }
    catch (Exception ex)
    {
      // The full exception text goes into the handle at offset 12, where GetLastErrorMessage reads
      // it. A nonzero code is returned instead of 0.
      string target = ex.ToString();
      GCHandle gcHandle = (GCHandle) new IntPtr(*(int*) ((byte*) t + 12));
      gcHandle.Target = target;
      return 2147500037U;
    }
  }

		/// <summary>
		/// Needs the proxy created by CreateClient. The int window handle is widened to IntPtr.
		/// Failures are stored and reported the same way as in CreateClient.
		/// </summary>
		internal static unsafe uint Connect(ArtOfTestFireFoxExt* t, nsAString* Version, int Hwnd)
		{
			try
			{
				Module1.GetProxy((l*)((byte*)t + 16))
					.Connect(Module1.iw(Version), new IntPtr(Hwnd));
				return 0u;
			}
			catch (Exception ex)
			{
				string target = ex.ToString();
				GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)((byte*)t + 12));
				gcHandle.Target = target;
				return 2147500037u;
			}
		}

		/// <summary>
		/// Writes 1 if the proxy reports JS logging support and 0 otherwise, then returns 0. It
		/// reads the proxy at offset 16 directly, so CreateClient must have run first.
		/// </summary>
		internal static unsafe uint GetSupportsJsLogging(ArtOfTestFireFoxExt* t, int* _retval)
		{
			*_retval = ((((FireFoxClientProxy)((GCHandle)new IntPtr(*(int*)((byte*)t + 16)))
				.Target).SupportsJsLogging() == true) ? 1 : 0);
			return 0u;
		}

		/// <summary>
		/// Returns the text stored by a failed CreateClient or Connect. When nothing is stored, or
		/// the stored text is empty, it returns "&lt;None&gt;" instead. The stored text is not
		/// cleared after reading.
		/// </summary>
		internal static unsafe uint GetLastErrorMessage(ArtOfTestFireFoxExt* t, nsAString* _retval)
		{
			if (string.IsNullOrEmpty((string)((GCHandle)new IntPtr(*(int*)((byte*)t + 12)))
				.Target))
			{
				string message = "<None>";
				if (!string.IsNullOrEmpty(message))
				{
					char* chars;
					IntPtr buffer = Marshal.StringToHGlobalUni(message);
					chars = (char*)buffer.ToPointer();
					NS_StringSetData(_retval, chars, (uint)message.Length);
					Marshal.FreeHGlobal(buffer);
				}
			}
			else
			{
				string message = (string)((GCHandle)new IntPtr(*(int*)((byte*)t + 12)))
					.Target;
				if (!string.IsNullOrEmpty(message))
				{
					char* chars;
					IntPtr buffer = Marshal.StringToHGlobalUni(message);
					chars = (char*)buffer.ToPointer();
					NS_StringSetData(_retval, chars, (uint)message.Length);
					Marshal.FreeHGlobal(buffer);
				}
			}
			return 0u;
		}

  /// <summary>
  /// These command-root methods follow the same handle-slot scheme as the string roots, but hold a
  /// BrowserCommand.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe k* AllocateCommandRoot(k* t)
  {
    *(int*) t = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return t;
  }

  [DebuggerStepThrough]
  internal static unsafe void FreeCommandRoot(k* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    handle.Free();
    *(int*) t = 0;
  }

  [DebuggerStepThrough]
  internal static unsafe k* SetCommandRoot(k* t, BrowserCommand target)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    handle.Target = target;
    return t;
  }

  internal static unsafe BrowserCommand GetCommandRoot(k* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    return (BrowserCommand) handle.Target;
  }

  /// <summary>
  /// Proxy roots use the same slot scheme and hold a FireFoxClientProxy. CreateClient fills the
  /// slot at offset 16 of the extension through SetProxyRoot.
  /// </summary>
  [DebuggerStepThrough]
  internal static unsafe l* AllocateProxyRoot(l* t)
  {
    *(int*) t = ((IntPtr) GCHandle.Alloc(null)).ToInt32();
    return t;
  }

  [DebuggerStepThrough]
  internal static unsafe void FreeProxyRoot(l* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    handle.Free();
    *(int*) t = 0;
  }

  [DebuggerStepThrough]
  internal static unsafe l* SetProxyRoot(l* t, FireFoxClientProxy target)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    handle.Target = target;
    return t;
  }

  internal static unsafe FireFoxClientProxy GetProxyRoot(l* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    return (FireFoxClientProxy) handle.Target;
  }

  /// <summary>
  /// Same result as GetProxyRoot: the cast fails if the target is not a FireFoxClientProxy, and
  /// null is returned if the slot's target is empty.
  /// </summary>
  internal static unsafe FireFoxClientProxy GetProxy(l* t)
  {
    GCHandle handle = (GCHandle) new IntPtr(*(int*) t);
    return (FireFoxClientProxy) handle.Target;
  }

  internal static unsafe void FinishString(nsString_external* t) => Module1.NS_StringContainerFinish((nsStringContainer*) t);

  internal static unsafe nsStringContainer* AsStringContainer(nsStringContainer* t) => t;

  internal static unsafe void DestroyAString(nsAString* t)
  {
  }

  internal static unsafe void DestroyStringContainer(nsStringContainer* t)
  {
  }

  /// <summary>
  /// Sets up the container through NS_StringContainerInit. FinishString is the matching release
  /// through NS_StringContainerFinish. The status code is discarded.
  /// </summary>
  internal static unsafe nsString_external* InitializeString(nsString_external* t)
  {
    Module1.NS_StringContainerInit((nsStringContainer*) t);
    return t;
  }

  internal static unsafe nsAutoRefCnt* InitializeRefCount(nsAutoRefCnt* t)
  {
    *(int*) t = 0;
    return t;
  }

  /// <summary>
  /// The reference count is the int at offset 20. AddRef returns the value after the increment, for
  /// example 1 to 2 returns 2.
  /// </summary>
  internal static unsafe uint AddRef(ArtOfTestFireFoxExt* t) => (uint) (*(int*) ((byte*) t + 20) += 1);

  /// <summary>
  /// When the decrement reaches 0, the count is set to 1 before gs runs and the memory is freed. A
  /// nested AddRef and Release during tear-down then goes from 1 to 2 and back to 1, instead of
  /// reaching 0 a second time.
  /// </summary>
  internal static unsafe uint Release(ArtOfTestFireFoxExt* t)
  {
    uint refCount;
    if ((refCount = (uint) (*(int*) ((byte*) t + 20) += -1)) == 0U)
    {
      *(int*) ((byte*) t + 20) = 1;
      Module1.gs(t);
      Module1.delete((void*) t);
      return 0U;
    }
    return refCount;
  }

  /// <summary>
  /// Always runs gs. Bit 0 of flags decides whether the memory is also freed: flags 1 frees it,
  /// flags 0 does not. Either way the original pointer is returned.
  /// </summary>
  internal static unsafe void* DestroyExtension(ArtOfTestFireFoxExt* t, uint flags)
  {
    Module1.gs(t);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) t);
    return (void*) t;
  }

  /// <summary>
  /// Commands keep their reference count at offset 128. ReleaseCommand and DestroyCommand follow
  /// the same pattern as Release and DestroyExtension, using hk.
  /// </summary>
  internal static unsafe uint AddRefCommand(MzCommand* t) => (uint) (*(int*) ((byte*) t + 128) += 1);

  internal static unsafe uint ReleaseCommand(MzCommand* t)
  {
    uint refCount;
    if ((refCount = (uint) (*(int*) ((byte*) t + 128) += -1)) == 0U)
    {
      *(int*) ((byte*) t + 128) = 1;
      Module1.hk(t);
      Module1.delete((void*) t);
      return 0U;
    }
    return refCount;
  }

  internal static unsafe void* DestroyCommand(MzCommand* t, uint flags)
  {
    Module1.hk(t);
    if (((int) flags & 1) != 0)
      Module1.delete((void*) t);
    return (void*) t;
  }

  /// <summary>
  /// Compares the 16-byte IDs as four ints at offsets 0, 4, 8 and 12. It returns 1 only if all four
  /// match, and 0 as soon as one differs.
  /// </summary>
  internal static unsafe int EqualsId(nsID* t, nsID* other) => *(int*) t != *(int*) other || *(int*) ((byte*) t + 4) != *(int*) ((byte*) other + 4) || *(int*) ((byte*) t + 8) != *(int*) ((byte*) other + 8) || *(int*) ((byte*) t + 12) != *(int*) ((byte*) other + 12) ? 0 : 1;

  /// <summary>
  /// The nsAutoRefCnt helpers treat t as a bare int. Decrement and increment return the new value,
  /// converted to uint.
  /// </summary>
  internal static unsafe uint SetRefCount(nsAutoRefCnt* t, uint aValue)
  {
    *(int*) t = (int) aValue;
    return aValue;
  }

  internal static unsafe uint DecrementRefCount(nsAutoRefCnt* t) => (uint) (*(int*) t += -1);

  internal static unsafe uint GetRefCount(nsAutoRefCnt* t) => (uint) *(int*) t;

  internal static unsafe uint IncrementRefCount(nsAutoRefCnt* t) => (uint) (*(int*) t += 1);

  internal static unsafe IMzCommand* AsCommandInterface(IMzCommand* t) => t;

  /// <summary>
  /// The int fields of a command lie at these offsets: 4 command type, 8 action type, 12
  /// information type, 80 occurrence index, 84 in-error, 104 has-frames and 124 frame index. Each
  /// getter and setter always returns 0.
  /// </summary>
  internal static unsafe uint GetCommandType(MzCommand* t, int* aCommandType)
  {
    *aCommandType = *(int*) ((byte*) t + 4);
    return 0;
  }

  internal static unsafe uint SetCommandType(MzCommand* t, int aCommandType)
  {
    *(int*) ((byte*) t + 4) = aCommandType;
    return 0;
  }

  internal static unsafe uint GetActionType(MzCommand* t, int* aActionType)
  {
    *aActionType = *(int*) ((byte*) t + 8);
    return 0;
  }

  internal static unsafe uint SetActionType(MzCommand* t, int aActionType)
  {
    *(int*) ((byte*) t + 8) = aActionType;
    return 0;
  }

  internal static unsafe uint GetInformationType(MzCommand* t, int* aInformationType)
  {
    *aInformationType = *(int*) ((byte*) t + 12);
    return 0;
  }

  internal static unsafe uint SetInformationType(MzCommand* t, int aInformationType)
  {
    *(int*) ((byte*) t + 12) = aInformationType;
    return 0;
  }

  /// <summary>
  /// String fields are 16-byte containers at offsets 16, 32, 48, 64, 88 and 108. Getters copy from
  /// the field into the caller's string, setters copy the other way, and the NS_StringCopy status
  /// is ignored.
  /// </summary>
  internal static unsafe uint GetResponse(MzCommand* t, nsAString* aResponse)
  {
    Module1.NS_StringCopy(aResponse, (nsAString*) ((byte*) t + 16));
    return 0;
  }

  internal static unsafe uint SetResponse(MzCommand* t, nsAString* aResponse)
  {
    Module1.NS_StringCopy((nsAString*) ((byte*) t + 16), aResponse);
    return 0;
  }

  internal static unsafe uint GetData(MzCommand* t, nsAString* aData)
  {
    Module1.NS_StringCopy(aData, (nsAString*) ((byte*) t + 32));
    return 0;
  }

  internal static unsafe uint SetData(MzCommand* t, nsAString* aData)
  {
    Module1.NS_StringCopy((nsAString*) ((byte*) t + 32), aData);
    return 0;
  }

  internal static unsafe uint GetCurrentDocumentMarkup(MzCommand* t, nsAString* aCurrentDocumentMarkup)
  {
    Module1.NS_StringCopy(aCurrentDocumentMarkup, (nsAString*) ((byte*) t + 48));
    return 0;
  }

  internal static unsafe uint SetCurrentDocumentMarkup(MzCommand* t, nsAString* aCurrentDocumentMarkup)
  {
    Module1.NS_StringCopy((nsAString*) ((byte*) t + 48), aCurrentDocumentMarkup);
    return 0;
  }

  internal static unsafe uint GetTargetTagName(MzCommand* t, nsAString* aTargetTagName)
  {
    Module1.NS_StringCopy(aTargetTagName, (nsAString*) ((byte*) t + 64));
    return 0;
  }

  internal static unsafe uint SetTargetTagName(MzCommand* t, nsAString* aTargetTagName)
  {
    Module1.NS_StringCopy((nsAString*) ((byte*) t + 64), aTargetTagName);
    return 0;
  }

  internal static unsafe uint GetTargetOccurenceIndex(MzCommand* t, int* aTargetOccurenceIndex)
  {
    *aTargetOccurenceIndex = *(int*) ((byte*) t + 80);
    return 0;
  }

  internal static unsafe uint SetTargetOccurenceIndex(MzCommand* t, int aTargetOccurenceIndex)
  {
    *(int*) ((byte*) t + 80) = aTargetOccurenceIndex;
    return 0;
  }

  internal static unsafe uint GetInError(MzCommand* t, int* aInError)
  {
    *aInError = *(int*) ((byte*) t + 84);
    return 0;
  }

  internal static unsafe uint SetInError(MzCommand* t, int aInError)
  {
    *(int*) ((byte*) t + 84) = aInError;
    return 0;
  }

  internal static unsafe uint GetHasFrames(MzCommand* t, int* aHasFrames)
  {
    *aHasFrames = *(int*) ((byte*) t + 104);
    return 0;
  }

  internal static unsafe uint SetHasFrames(MzCommand* t, int aHasFrames)
  {
    *(int*) ((byte*) t + 104) = aHasFrames;
    return 0;
  }

  internal static unsafe uint GetTargetFrameIndex(MzCommand* t, int* aTargetFrameIndex)
  {
    *aTargetFrameIndex = *(int*) ((byte*) t + 124);
    return 0;
  }

  internal static unsafe uint SetTargetFrameIndex(MzCommand* t, int aTargetFrameIndex)
  {
    *(int*) ((byte*) t + 124) = aTargetFrameIndex;
    return 0;
  }

  internal static unsafe uint GetFramesInfo(MzCommand* t, nsAString* aFramesInfo)
  {
    Module1.NS_StringCopy(aFramesInfo, (nsAString*) ((byte*) t + 108));
    return 0;
  }

  internal static unsafe uint SetFramesInfo(MzCommand* t, nsAString* aFramesInfo)
  {
    Module1.NS_StringCopy((nsAString*) ((byte*) t + 108), aFramesInfo);
    return 0;
  }

  /// <summary>
  /// The command ID lies at offset 88, between the in-error int at 84 and the has-frames int at
  /// 104.
  /// </summary>
  internal static unsafe uint GetCommandId(MzCommand* t, nsAString* aCommandId)
  {
    Module1.NS_StringCopy(aCommandId, (nsAString*) ((byte*) t + 88));
    return 0;
  }

  internal static unsafe uint SetCommandId(MzCommand* t, nsAString* aCommandId)
  {
    Module1.NS_StringCopy((nsAString*) ((byte*) t + 88), aCommandId);
    return 0;
  }

  internal static unsafe void CopyString(nsAString* t, nsAString* aString) => Module1.NS_StringCopy(t, aString);

  /// <summary>
  /// Stores the raw pointer as an int in the first 4 bytes of t, without any AddRef.
  /// </summary>
  internal static unsafe nsCOMPtr_base* AssignComPointer(nsCOMPtr_base* t, nsISupports* rawPtr)
  {
    *(int*) t = (int) rawPtr;
    return t;
  }

  internal static unsafe void DestroyACString(nsACString* t)
  {
  }

  internal static unsafe nsCStringContainer* AsCStringContainer(nsCStringContainer* t) => t;

  /// <summary>
  /// Initializes the new container first, so NS_StringCopy has a valid destination when it copies
  /// aString into it.
  /// </summary>
  [SpecialName]
  internal static unsafe nsString_external* InitializeString(nsString_external* t, nsString_external* aString)
  {
    Module1.NS_StringContainerInit((nsStringContainer*) t);
    Module1.NS_StringCopy((nsAString*) t, (nsAString*) aString);
    return t;
  }

  /// <summary>
  /// The narrow-string version of the copy set-up above: init comes first, then NS_CStringCopy.
  /// </summary>
  [SpecialName]
  internal static unsafe nsCString_external* InitializeCString(nsCString_external* t, nsCString_external* aString)
  {
    Module1.NS_CStringContainerInit((nsCStringContainer*) t);
    Module1.NS_CStringCopy((nsACString*) t, (nsACString*) aString);
    return t;
  }

  internal static unsafe void DestroyCStringContainer(nsCStringContainer* t)
  {
  }

	/// <summary>
	/// Writes the string into retval through a temporary unmanaged UTF-16 buffer that is freed
	/// right after NS_StringSetData. For a null or empty string it writes nothing and retval is
	/// left unchanged.
	/// </summary>
	internal static unsafe void SetResult(string @string, nsAString* retval)
	{
		if (!string.IsNullOrEmpty(@string))
		{
			char* chars;
			IntPtr buffer = Marshal.StringToHGlobalUni(@string);
			chars = (char*)buffer.ToPointer();
			NS_StringSetData(retval, chars, (uint)@string.Length);
			Marshal.FreeHGlobal(buffer);
		}
	}
}

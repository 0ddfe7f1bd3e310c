/*
 * Declares Win32 constants as typed enums, an interop struct, and COM interfaces that the runtime
 * binds to native objects by interface GUID and vtable order. The enums give names to raw numbers
 * that are passed to or read from native calls. The flag enums combine with bitwise OR, and the
 * rest hold one value at a time. Each interface is IUnknown-based, so a method's position sets its
 * vtable slot. PreserveSig means callers get the HRESULT back as a value and must test it
 * themselves. One interface, IFileDialog, links to another: Advise takes an IFileDialogEvents
 * object whose methods are then called back.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// Names the facility field of an HRESULT, which is bits 16 to 26, read as (hr &gt;&gt; 16)
    /// &amp; 0x1FFF. For example, 0x80070005 gives 0x0007, which is FACILITY_WIN32. The largest
    /// value here, 0xE5E, fits within that 13-bit mask.
    /// </summary>
    public enum HResultFacility : uint
    {
        FACILITY_AAF = 0x12,
        FACILITY_ACS = 0x14,
        FACILITY_AUDCLNT = 0x889,
        FACILITY_BACKGROUNDCOPY = 0x20,
        FACILITY_BACKUP = 0x7FF,
        FACILITY_BCD = 0x39,
        FACILITY_CERT = 0x0B,
        FACILITY_CMI = 0x36,
        FACILITY_COMPLUS = 0x11,
        FACILITY_CONFIGURATION = 0x21,
        FACILITY_CONTROL = 0x0A,
        FACILITY_D2D = 0x899,
        FACILITY_DIRECTORYSERVICE	= 0x25,
        FACILITY_DISPATCH	= 0x0002,
        FACILITY_DPLAY	= 0x15,
        FACILITY_DRT = 0x62,
        FACILITY_DWRITE = 0x898,
        FACILITY_FVE = 0x31,
        FACILITY_FWP = 0x32,
        FACILITY_GRAPHICS = 0x26,
        FACILITY_HTTP = 0x019,
        FACILITY_INK	= 0x28,
        FACILITY_IMAPI2 = 0xAA,
        FACILITY_INTERNET	= 0x0C,
        FACILITY_ITF	= 0x0004,
        FACILITY_JET_ERR = 0xE5E,
        FACILITY_MBN = 0x54,
        FACILITY_MEDIASERVER = 0x0D,
        FACILITY_METADIRECTORY = 0x23,
        FACILITY_MSMQ	= 0x0E,
        FACILITY_NAP = 0x27,
        FACILITY_NDIS = 0x34,
        FACILITY_NTDSB = 0x800,
        /// <summary>
        /// Zero is the default of any enum, so an unset HResultFacility variable or field reads as
        /// FACILITY_NULL.
        /// </summary>
        FACILITY_NULL	= 0,
        FACILITY_OPC = 0x51,
        FACILITY_P2P = 0x63,
        FACILITY_PINT_STATUS_CODE = 0xF0,
        FACILITY_PLA = 0x30,
        FACILITY_RAS	= 0x0053,
        FACILITY_RPC	= 0x0001,
        FACILITY_RTC_INTERFACE = 0xEE,
        FACILITY_SB = 0x813,
        FACILITY_SCARD	= 0x10,
        FACILITY_SDIAG = 0x3C,
        FACILITY_SECURITY	= 0x0009,
        FACILITY_SETUPAPI	= 0x0F,
        /// <summary>
        /// FACILITY_SHELL and FACILITY_NAP are both 0x27, as are these pairs: INK and TPM_SERVICES
        /// (0x28), UI and WPD (0x2A), and SECURITY and SSPI (0x09). ToString returns only one name
        /// for a shared value, so compare numbers, not names.
        /// </summary>
        FACILITY_SHELL	= 0x27,
        FACILITY_SIP_STATUS_CODE = 0xEF,
        FACILITY_SSPI	= 0x0009,
        FACILITY_STATE_MANAGEMENT = 0x022,
        FACILITY_STORAGE	= 0x0003,
        FACILITY_SXS = 0x17,
        FACILITY_TPM_SERVICES = 0x28,
        FACILITY_TPM_SOFTWARE = 0x29,
        FACILITY_UI = 0x2A,
        FACILITY_UMI = 0x16,
        FACILITY_URT = 0x13,
        FACILITY_USERMODE_COMMONLOG = 0x1A,
        FACILITY_USERMODE_FILTER_MANAGER = 0x1F,
        FACILITY_USERMODE_HYPERVISOR = 0x35,
        FACILITY_USERMODE_VHD = 0x3A,
        FACILITY_USERMODE_VIRTUALIZATION = 0x37,
        FACILITY_USERMODE_VOLMGR = 0x38,
        FACILITY_WDSCP = 0x125,
        FACILITY_WDSMCSERVER = 0x121,
        FACILITY_WDSMCCLIENT = 0x122,
        FACILITY_WDSTPTMGMT = 0x110,
        FACILITY_WEBSERVICES = 0x3D,
        FACILITY_WIN32	= 0x0007,
        FACILITY_WINDOWS	= 0x0008,
        FACILITY_WINDOWS_CE = 0x18,
        FACILITY_WINDOWS_DEFENDER = 0x50,
        FACILITY_WINDOWSUPDATE = 0x24,
        FACILITY_WINRM = 0x33,
        FACILITY_WMAAECMA = 0x7CC,
        FACILITY_WPC = 0x999,
        FACILITY_WPD = 0x2A,
        FACILITY_WSBAPP	= 0x7A,
        FACILITY_XPS = 0x52
    }

    /// <summary>
    /// Flag bits may be ORed together, so both set gives 0x3. There is no named zero member, so a
    /// value of 0 prints as "0".
    /// </summary>
    [Flags]
    public enum HandleInformationFlags : uint
    {
        HANDLE_FLAG_INHERIT = 0x00000001,
        HANDLE_FLAG_PROTECT_FROM_CLOSE = 0x00000002
    }

    /// <summary>
    /// The bits fall in two groups, below 0x100 and from 0x10000 up, so any mix can be ORed without
    /// overlap. For example, HEAP_GROWABLE | HEAP_ZERO_MEMORY is 0x0000000A, and ToString lists
    /// both names.
    /// </summary>
    [Flags]
    public enum HeapFlags : uint
    {
        HEAP_NO_SERIALIZE = 0x00000001,
        HEAP_GROWABLE = 0x00000002,
        HEAP_GENERATE_EXCEPTIONS = 0x00000004,
        HEAP_ZERO_MEMORY = 0x00000008,
        HEAP_REALLOC_IN_PLACE_ONLY = 0x00000010,
        HEAP_TAIL_CHECKING_ENABLED = 0x00000020,
        HEAP_FREE_CHECKING_ENABLED = 0x00000040,
        HEAP_DISABLE_COALESCE_ON_FREE = 0x00000080,
        HEAP_CREATE_ALIGN_16 = 0x00010000,
        HEAP_CREATE_ENABLE_TRACING = 0x00020000,
        HEAP_CREATE_ENABLE_EXECUTE = 0x00040000
    }

    /// <summary>
    /// Backed by int because HTERROR and HTTRANSPARENT are negative. This is not a flag set, so a
    /// value is one code.
    /// </summary>
    public enum HitTestCode : int
    {
        HTERROR = (-2),
        HTTRANSPARENT = (-1),
        HTNOWHERE = 0,
        HTCLIENT = 1,
        HTCAPTION = 2,
        HTSYSMENU = 3,
        HTGROWBOX = 4,
        HTMENU = 5,
        HTHSCROLL = 6,
        HTVSCROLL = 7,
        HTMINBUTTON = 8,
        HTMAXBUTTON = 9,
        HTLEFT = 10,
        HTRIGHT = 11,
        HTTOP = 12,
        HTTOPLEFT = 13,
        HTTOPRIGHT = 14,
        HTBOTTOM = 15,
        HTBOTTOMLEFT = 16,
        HTBOTTOMRIGHT = 17,
        HTBORDER = 18,
        HTOBJECT = 19,
        HTCLOSE = 20,
        HTHELP = 21,
        /// <summary>
        /// These three members alias earlier ones, so HTSIZE equals HTGROWBOX (4), HTREDUCE equals
        /// HTMINBUTTON (8) and HTZOOM equals HTMAXBUTTON (9). Converting 4 back to a name may yield
        /// either spelling.
        /// </summary>
        HTSIZE = HTGROWBOX,
        HTREDUCE = HTMINBUTTON,
        HTZOOM = HTMAXBUTTON,
    }

    /// <summary>
    /// Consecutive codes 0 through 5. This is a plain enum, not flags, so values are compared for
    /// equality and never combined.
    /// </summary>
    public enum HookCode : int
    {
        HC_ACTION           = 0,
        HC_GETNEXT          = 1,
        HC_SKIP             = 2,
        HC_NOREMOVE         = 3,
        HC_SYSMODALON       = 4,
        HC_SYSMODALOFF      = 5,
    }

    /// <summary>
    /// Backed by int so WH_MSGFILTER can be -1, one below WH_JOURNALRECORD at 0. Each value is a
    /// single id and is never ORed.
    /// </summary>
    public enum HookId : int
    {
        WH_MSGFILTER        = (-1),
        WH_JOURNALRECORD    = 0,
        WH_JOURNALPLAYBACK  = 1,
        WH_KEYBOARD         = 2,
        WH_GETMESSAGE       = 3,
        WH_CALLWNDPROC      = 4,
        WH_CBT              = 5,
        WH_SYSMSGFILTER     = 6,
        WH_MOUSE            = 7,
        WH_HARDWARE         = 8,
        WH_DEBUG            = 9,
        WH_SHELL            = 10,
        WH_FOREGROUNDIDLE   = 11,
        WH_CALLWNDPROCRET   = 12,
        WH_KEYBOARD_LL      = 13,
        WH_MOUSE_LL         = 14
    }

    /// <summary>
    /// Modifier bits combine by OR, so MOD_CONTROL | MOD_SHIFT is 0x0006. MOD_LEFT (0x8000) and
    /// MOD_RIGHT (0x4000) are separate bits and can be set together.
    /// </summary>
    [Flags]
    public enum HotKeyModifiers : uint
    {
        MOD_ALT = 0x0001,
        MOD_CONTROL = 0x0002,
        MOD_SHIFT = 0x0004,
        MOD_IGNORE_ALL_MODIFIER = 0x0400,
        MOD_ON_KEYUP = 0x0800,
        MOD_RIGHT = 0x4000,
        MOD_LEFT = 0x8000
    }

    /// <summary>
    /// Sequential layout makes the marshaler copy fields in declared order, so this order and these
    /// field types set the native offsets. Reordering or retyping a field shifts every later
    /// offset. DataSize and Reserved are two 16-bit fields that together take four bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct ICMP_ECHO_REPLY
    {
        public IN_ADDR Address;
        public IP_STATUS Status;
        public uint RoundTripTime;
        public ushort DataSize;
        public ushort Reserved;
        public UINT_PTR Data;
        public IP_OPTION_INFORMATION Options;
    }

    /// <summary>
    /// Vtable slots 0 to 2 belong to IUnknown, so QueryContextMenu is slot 3, InvokeCommand is slot
    /// 4 and GetCommandString is slot 5. In GetCommandString, commandstring is a raw pointer, so no
    /// text is marshaled; the buffer and its length, cch, come from the caller.
    /// </summary>
    [ComImport, GuidAttribute("000214e4-0000-0000-c000-000000000046")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IContextMenu
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT QueryContextMenu(HMENU hMenu, uint indexMenu, uint idCmdFirst, uint idCmdLast, uint uFlags);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT InvokeCommand(ref CMINVOKECOMMANDINFOEX pici);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetCommandString(UINT_PTR idcmd, GetCommandStringCode uflags, ref uint reserved, INT_PTR commandstring, int cch);
    }

    /// <summary>
    /// Its nine methods occupy slots 3 to 11 in the order listed, so inserting or moving one makes
    /// calls land on the wrong native method. The ref struct parameters pass the address of the
    /// caller's value.
    /// </summary>
    [ComImport]
    [Guid("0000010e-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDataObject
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetDataHere(ref FORMATETC pformatetc, ref STGMEDIUM pmedium);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT QueryGetData(ref FORMATETC pformatetc);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetCanonicalFormatEtc(ref FORMATETC pformatectIn, ref FORMATETC pformatectOut);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetData(ref FORMATETC pformatetc, ref STGMEDIUM pmedium, bool fRelease);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT EnumFormatEtc(uint dwDirection, out IEnumFORMATETC ppenumFormatEtc);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT DAdvise(ref FORMATETC pformatetc, ADVF advf, IAdviseSink pAdvSink, out uint dwConnection);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT DUnadvise(uint dwConnection);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT EnumDAdvise(out IEnumSTATDATA ppenumAdvise);
    }

    /// <summary>
    /// Declared as IUnknown-based with explicit methods, so calls go through the vtable directly
    /// rather than through late binding. The riid parameters use LPStruct, so a pointer to the Guid
    /// is passed. In GetIDsOfNames, SizeParamIndex = 2 sizes both arrays by cNames: with cNames =
    /// 3, three names go in and three DISPIDs come back. In Invoke, pDispParams is In/Out, so
    /// changes the callee makes are copied back. The out parameters always give the callee storage
    /// to write to.
    /// </summary>
    [ComImport, System.Runtime.InteropServices.GuidAttribute("00020400-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDispatch
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeInfoCount(out uint pctinfo);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetTypeInfo([In] uint iTInfo, [In] LCID lcid, [MarshalAs(UnmanagedType.Interface)] out ITypeInfo ppTInfo);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetIDsOfNames([In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] UINT_PTR[] rgszNames, [In] uint cNames, [In] LCID lcid, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] DISPID[] rgDispId);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Invoke(
            [In] DISPID dispIdMember, 
            [In, MarshalAs(UnmanagedType.LPStruct)] Guid riid, 
            [In] LCID lcid, 
            [In] UInt16 wFlags, 
            [In, Out] ref System.Runtime.InteropServices.DISPPARAMS pDispParams, 
            out VARIANT pVarResult, 
            out EXCEPINFO pExcepInfo, 
            out uint puArgErr);
    }

    /// <summary>
    /// Both string parameters are marshaled as null-terminated UTF-16, and a null string is passed
    /// as a null pointer. pBindInfo is passed by reference, so any update the callee makes is
    /// visible to the caller after the call.
    /// </summary>
    [ComImport, GuidAttribute("988934A4-064B-11D3-BB80-00104B35E7F9")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDownloadManager
    {
        /// <summary>
        /// Like the other methods in this file, this one has PreserveSig, so a failing HRESULT is
        /// returned rather than thrown as an exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Download(IMoniker pmk, IBindCtx pbc, uint dwBindVerb, BINDF grfBINDF, 
            ref BINDINFO pBindInfo,
            [MarshalAs(UnmanagedType.LPWStr)] string pszHeaders, 
            [MarshalAs(UnmanagedType.LPWStr)] string pszRedir, 
            uint uiCP);
    }

    /// <summary>
    /// pdwEffect is passed by reference: the callee reads the incoming value and whatever it writes
    /// is copied back to the caller. POINTL is passed by value. The four methods sit in slots 3 to
    /// 6.
    /// </summary>
    [ComImport, GuidAttribute("00000122-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDropTarget
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT DragEnter(IDataObject pDataObj, uint grfKeyState, POINTL pt, ref uint pdwEffect);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT DragOver(uint grfKeyState, POINTL pt, ref uint pdwEffect);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT DragLeave();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Drop(IDataObject pDataObj, uint grfKeyState, POINTL pt, ref uint pdwEffect);
    }

    /// <summary>
    /// In Next, SizeParamIndex = 0 makes celt the length of rgelt, and pceltFetched reports how
    /// many entries were filled. For example, asking for 10 when 4 remain gives pceltFetched = 4,
    /// and only the first 4 entries are meaningful.
    /// </summary>
    [ComImport, GuidAttribute("000214F2-0000-0000-C000-000000000046")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumIDList
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Next([In] uint celt, [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] UINT_PTR[] rgelt, out uint pceltFetched);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Skip(uint celt);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Reset();

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Clone(out IEnumIDList ppenum);
    }
    
    /// <summary>
    /// Next receives a single out IShellItem, so with this declaration callers request celt = 1 and
    /// check pceltFetched to learn whether an item came back.
    /// </summary>
    [ComImport, GuidAttribute("70629033-e363-4a28-a567-0db78006e6d7")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IEnumShellItems
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Next(uint celt, out IShellItem rgelt, out uint pceltFetched);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Skip(uint celt);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Reset();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Clone(out IEnumShellItems ppenum);
    }
    
    /// <summary>
    /// The methods run from Show at slot 3 through SetFilter at slot 29, so their order must stay
    /// as listed. The string inputs are marshaled as UTF-16, and the Guid in SetClientGuid is
    /// passed as a pointer.
    /// </summary>
    [ComImport, GuidAttribute("42f85136-db7e-439c-85f1-e4075d135fc8")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFileDialog
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Show(HWND hwndOwner);
        
        /// <summary>
        /// cFileTypes, parameter index 0, tells the marshaler how many filter specs to copy. Two
        /// filters mean cFileTypes = 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetFileTypes(uint cFileTypes, [In, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 0)] COMDLG_FILTERSPEC[] rgFilterSpec);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetFileTypeIndex(uint iFileType);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetFileTypeIndex(out uint piFileType);
        
        /// <summary>
        /// The cookie returned here is the one value Unadvise accepts, so keep it until the events
        /// object is detached.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Advise(IFileDialogEvents pfde, out uint pdwCookie);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Unadvise(uint dwCookie);

        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetOptions(FILEOPENDIALOGOPTIONS fos);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetOptions(out FILEOPENDIALOGOPTIONS pfos);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetDefaultFolder(IShellItem psi);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetFolder(IShellItem psi);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetFolder(out IShellItem ppsi);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetCurrentSelection(out IShellItem ppsi);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetFileName([In, MarshalAs(UnmanagedType.LPWStr)] string pszName);
        
        /// <summary>
        /// For an out LPWStr string, the marshaler copies the native text into a managed string and
        /// frees the native buffer with CoTaskMemFree.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetFileName([MarshalAs(UnmanagedType.LPWStr)] out string pszName);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetTitle([In, MarshalAs(UnmanagedType.LPWStr)] string pszTitle);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetOkButtonLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszText);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetFileNameLabel([In, MarshalAs(UnmanagedType.LPWStr)] string pszLabel);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT GetResult(out IShellItem ppsi);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT AddPlace(IShellItem psi, FDAP fdap);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetDefaultExtension([In, MarshalAs(UnmanagedType.LPWStr)] string pszDefaultExtension);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT Close(HRESULT hr);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetClientGuid([In, MarshalAs(UnmanagedType.LPStruct)] Guid guid);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT ClearClientData();
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT SetFilter(IShellItemFilter pFilter);
    }
    
    /// <summary>
    /// An object implementing this interface is handed to IFileDialog.Advise, and its methods are
    /// then called back. Because of PreserveSig, an implementation returns its HRESULT directly
    /// instead of throwing. C# requires OnShareViolation and OnOverwrite to assign their out
    /// response on every path.
    /// </summary>
    [ComImport, GuidAttribute("973510db-7d7f-452b-8975-74a85828d354")]
    [InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IFileDialogEvents
    {
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnFileOk(IFileDialog pfd);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnFolderChanging(IFileDialog pfd, IShellItem psiFolder);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnFolderChange(IFileDialog pfd);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnSelectionChange(IFileDialog pfd);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnShareViolation(IFileDialog pfd, IShellItem psi, out FDE_SHAREVIOLATION_RESPONSE pResponse);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnTypeChange(IFileDialog pfd);
        
        [MethodImpl(MethodImplOptions.PreserveSig)]
        HRESULT OnOverwrite(IFileDialog pfd, IShellItem psi, out FDE_OVERWRITE_RESPONSE pResponse);
    }
}

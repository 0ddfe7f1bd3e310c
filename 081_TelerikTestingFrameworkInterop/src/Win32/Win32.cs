/*
 * Declares managed mirrors of native Windows definitions for interop: enums whose numbers are
 * handed to native calls for input kinds, send-message status bits, IP option flags and WinINet
 * option codes, plus COM interface descriptions for IUnknown, WMI class objects, WMI queries and
 * the IUri URL object. Nothing here runs on its own. Casting a COM object to one of these
 * interfaces makes the runtime call QueryInterface with the interface's Guid, and each method call
 * is then dispatched through the native vtable in declared order. Every interface method is marked
 * PreserveSig, so callers get the raw HRESULT back and must check it themselves.
 */
#region Usings

using System;
using System.Runtime.InteropServices;
#endregion
namespace Telerik.TestingFramework.Interop.Win32
{
    /// <summary>
    /// The uint underlying type makes a field of this enum four bytes wide inside a sequential
    /// interop struct.
    /// </summary>
    public enum InputType : uint
    {
        /// <summary>
        /// Only the first member has an explicit value. The others follow by C# implicit increment,
        /// so INPUT_KEYBOARD is 1 and INPUT_HARDWARE is 2, and inserting a member between them
        /// would shift the later numbers.
        /// </summary>
        INPUT_MOUSE = 0
        , INPUT_KEYBOARD
        , INPUT_HARDWARE
    }

    /// <summary>
    /// Each member is a separate bit, so values combine with |. For example, ISMEX_SEND |
    /// ISMEX_REPLIED is 0x9, and ToString renders it with both names. A value of 0 matches no
    /// member and prints as "0".
    /// </summary>
    [Flags]
    public enum InSendMessageExFlags : uint
    {
        ISMEX_SEND = 0x00000001,
        ISMEX_NOTIFY = 0x00000002,
        ISMEX_CALLBACK = 0x00000004,
        ISMEX_REPLIED = 0x00000008
    }

    /// <summary>
    /// The byte underlying type lets the value fill a one-byte flags field. Setting both bits gives
    /// 0x03.
    /// </summary>
    [Flags]
    public enum IpOptionInformationFlags : byte
    {
       // Routing flags
        IP_FLAG_REVERSE = 0x01,      // Reverse path
        IP_FLAG_DF = 0x02         // Don't fragment
    }

    /// <summary>
    /// The codes are sparse. 0, 10, 14, 17 to 20, 25, 61, 66, 71, 72 and 97 to 99 have no member,
    /// so casting one of those numbers gives an unnamed value whose ToString is just the digits.
    /// </summary>
    public enum InternetOption : uint
    {
        /// <summary>
        /// Two pairs share a value: SEND_TIMEOUT and CONTROL_SEND_TIMEOUT are both 5, and
        /// RECEIVE_TIMEOUT and CONTROL_RECEIVE_TIMEOUT are both 6. The members of each pair compare
        /// equal, and Enum.GetName or ToString on 5 may return either name.
        /// </summary>
        INTERNET_OPTION_CALLBACK = 1
        , INTERNET_OPTION_CONNECT_TIMEOUT = 2
        , INTERNET_OPTION_CONNECT_RETRIES = 3
        , INTERNET_OPTION_CONNECT_BACKOFF = 4
        , INTERNET_OPTION_SEND_TIMEOUT = 5
        // synonym for SEND_TIMEOUT
        , INTERNET_OPTION_CONTROL_SEND_TIMEOUT = INTERNET_OPTION_SEND_TIMEOUT
        , INTERNET_OPTION_RECEIVE_TIMEOUT = 6
        // synonym for RECEIVE_TIMEOUT
        , INTERNET_OPTION_CONTROL_RECEIVE_TIMEOUT = INTERNET_OPTION_RECEIVE_TIMEOUT
        , INTERNET_OPTION_DATA_SEND_TIMEOUT = 7
        , INTERNET_OPTION_DATA_RECEIVE_TIMEOUT = 8
        , INTERNET_OPTION_HANDLE_TYPE = 9
        , INTERNET_OPTION_LISTEN_TIMEOUT = 11
        , INTERNET_OPTION_READ_BUFFER_SIZE = 12
        , INTERNET_OPTION_WRITE_BUFFER_SIZE = 13

        , INTERNET_OPTION_ASYNC_ID = 15
        , INTERNET_OPTION_ASYNC_PRIORITY = 16

        , INTERNET_OPTION_PARENT_HANDLE = 21
        , INTERNET_OPTION_KEEP_CONNECTION = 22
        , INTERNET_OPTION_REQUEST_FLAGS = 23
        , INTERNET_OPTION_EXTENDED_ERROR = 24

        , INTERNET_OPTION_OFFLINE_MODE = 26
        , INTERNET_OPTION_CACHE_STREAM_HANDLE = 27
        , INTERNET_OPTION_USERNAME = 28
        , INTERNET_OPTION_PASSWORD = 29
        , INTERNET_OPTION_ASYNC = 30
        , INTERNET_OPTION_SECURITY_FLAGS = 31
        , INTERNET_OPTION_SECURITY_CERTIFICATE_STRUCT = 32
        , INTERNET_OPTION_DATAFILE_NAME = 33
        , INTERNET_OPTION_URL = 34
        , INTERNET_OPTION_SECURITY_CERTIFICATE = 35
        , INTERNET_OPTION_SECURITY_KEY_BITNESS = 36
        , INTERNET_OPTION_REFRESH = 37
        // get proxy info for current request
        , INTERNET_OPTION_PROXY = 38
        , INTERNET_OPTION_SETTINGS_CHANGED = 39
        , INTERNET_OPTION_VERSION = 40
        , INTERNET_OPTION_USER_AGENT = 41
        , INTERNET_OPTION_END_BROWSER_SESSION = 42
        , INTERNET_OPTION_PROXY_USERNAME = 43
        , INTERNET_OPTION_PROXY_PASSWORD = 44
        , INTERNET_OPTION_CONTEXT_VALUE = 45
        , INTERNET_OPTION_CONNECT_LIMIT = 46
        , INTERNET_OPTION_SECURITY_SELECT_CLIENT_CERT = 47
        , INTERNET_OPTION_POLICY = 48
        , INTERNET_OPTION_DISCONNECTED_TIMEOUT = 49
        , INTERNET_OPTION_CONNECTED_STATE = 50
        , INTERNET_OPTION_IDLE_STATE = 51
        , INTERNET_OPTION_OFFLINE_SEMANTICS = 52
        , INTERNET_OPTION_SECONDARY_CACHE_KEY = 53
        , INTERNET_OPTION_CALLBACK_FILTER = 54
        , INTERNET_OPTION_CONNECT_TIME = 55
        , INTERNET_OPTION_SEND_THROUGHPUT = 56
        , INTERNET_OPTION_RECEIVE_THROUGHPUT = 57
        , INTERNET_OPTION_REQUEST_PRIORITY = 58
        , INTERNET_OPTION_HTTP_VERSION = 59
        , INTERNET_OPTION_RESET_URLCACHE_SESSION = 60
        , INTERNET_OPTION_ERROR_MASK = 62
        , INTERNET_OPTION_FROM_CACHE_TIMEOUT = 63
        , INTERNET_OPTION_BYPASS_EDITED_ENTRY = 64
        , INTERNET_OPTION_HTTP_DECODING = 65
        , INTERNET_OPTION_DIAGNOSTIC_SOCKET_INFO = 67
        , INTERNET_OPTION_CODEPAGE = 68
        , INTERNET_OPTION_CACHE_TIMESTAMPS = 69
        , INTERNET_OPTION_DISABLE_AUTODIAL = 70
        , INTERNET_OPTION_MAX_CONNS_PER_SERVER = 73
        , INTERNET_OPTION_MAX_CONNS_PER_1_0_SERVER = 74
        , INTERNET_OPTION_PER_CONNECTION_OPTION = 75
        , INTERNET_OPTION_DIGEST_AUTH_UNLOAD = 76
        , INTERNET_OPTION_IGNORE_OFFLINE = 77
        , INTERNET_OPTION_IDENTITY = 78
        , INTERNET_OPTION_REMOVE_IDENTITY = 79
        , INTERNET_OPTION_ALTER_IDENTITY = 80
        , INTERNET_OPTION_SUPPRESS_BEHAVIOR = 81
        , INTERNET_OPTION_AUTODIAL_MODE = 82
        , INTERNET_OPTION_AUTODIAL_CONNECTION = 83
        , INTERNET_OPTION_CLIENT_CERT_CONTEXT = 84
        , INTERNET_OPTION_AUTH_FLAGS = 85
        , INTERNET_OPTION_COOKIES_3RD_PARTY = 86
        , INTERNET_OPTION_DISABLE_PASSPORT_AUTH = 87
        , INTERNET_OPTION_SEND_UTF8_SERVERNAME_TO_PROXY = 88
        , INTERNET_OPTION_EXEMPT_CONNECTION_LIMIT = 89
        , INTERNET_OPTION_ENABLE_PASSPORT_AUTH = 90
        , INTERNET_OPTION_HIBERNATE_INACTIVE_WORKER_THREADS = 91
        , INTERNET_OPTION_ACTIVATE_WORKER_THREADS = 92
        , INTERNET_OPTION_RESTORE_WORKER_THREAD_DEFAULTS = 93
        , INTERNET_OPTION_SOCKET_SEND_BUFFER_LENGTH = 94
        , INTERNET_OPTION_PROXY_SETTINGS_CHANGED = 95
        , INTERNET_OPTION_DATAFILE_EXT = 96
        , INTERNET_OPTION_CODEPAGE_PATH = 100
        , INTERNET_OPTION_CODEPAGE_EXTRA = 101
        , INTERNET_OPTION_IDN = 102
        , INTERNET_OPTION_MAX_CONNS_PER_PROXY = 103
        , INTERNET_OPTION_SUPPRESS_SERVER_AUTH = 104
        , INTERNET_OPTION_SERVER_CERT_CHAIN_CONTEXT = 105
    }

    #region interops

    /// <summary>
    /// ComImport with this Guid describes an existing COM interface rather than defining a new one,
    /// and the Guid is the IID the runtime asks for when casting to it.
    /// </summary>
    [ComImport, Guid("00000000-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUnknown
    {
        /// <summary>
        /// riid goes to native code as a pointer to the GUID through LPStruct. Because of
        /// PreserveSig, a failure shows only in the returned HRESULT, so check it before using
        /// ppvObject.
        /// </summary>
        [PreserveSig]
        HRESULT QueryInterface([In, MarshalAs(UnmanagedType.LPStruct)] Guid riid
                               , [Out, MarshalAs(UnmanagedType.Interface)] out Object ppvObject);

        /// <summary>
        /// AddRef and Release return the new reference count. Each AddRef must be matched by one
        /// Release, or the native object either leaks or is freed while still in use.
        /// </summary>
        [PreserveSig]
        uint AddRef();

        [PreserveSig]
        uint Release();
    }


    /// <summary>
    /// With InterfaceIsIUnknown, the runtime supplies the three IUnknown slots first and maps the
    /// declared methods to the following vtable slots in declared order. Reordering, adding or
    /// removing a member silently makes calls land on the wrong native method.
    /// </summary>
    [ComImport, Guid("dc12a681-737f-11cf-884d-00aa004b2e24")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWbemClassObject
    {
        [PreserveSig]
        HRESULT GetQualifierSet([MarshalAs(UnmanagedType.Interface)]
                                out IWbemQualifierSet ppQualSet);

        /// <summary>
        /// The named property's value comes back in pVal, its CIM type in pType and its flavor in
        /// plFlavor, while lFlags is passed through unchanged.
        /// </summary>
        [PreserveSig]
        HRESULT Get([In, MarshalAs(UnmanagedType.LPWStr)] string wszName
                    , [In]int lFlags
                    , out VARIANT pVal
                    , out CIMTYPE pType
                    , out int plFlavor);


        /// <summary>
        /// The [In] ref VARIANT sends the native side a pointer to the caller's value, and nothing
        /// is marshaled back. Type states the CIM type to store with it.
        /// </summary>
        [PreserveSig]
        HRESULT Put([In, MarshalAs(UnmanagedType.LPWStr)] string wszName
                    , [In] int lFlags
                    , [In] ref VARIANT pVal
                    , [In] CIMTYPE Type);

        [PreserveSig]
        HRESULT Delete([In, MarshalAs(UnmanagedType.LPWStr)] string wszName);

        /// <summary>
        /// pQualifierVal is passed by reference so the native side receives a pointer to the
        /// VARIANT. The names come back through the pNames array handle.
        /// </summary>
        [PreserveSig]
        HRESULT GetNames([In, MarshalAs(UnmanagedType.LPWStr)] string wszQualifierName
                         , [In] int lFlags
                         , [In] ref VARIANT pQualifierVal
                         , out LPSAFEARRAY pNames);

        /// <summary>
        /// BeginEnumeration opens the property walk that Next advances and EndEnumeration closes.
        /// Next is only meaningful between those two calls.
        /// </summary>
        [PreserveSig]
        HRESULT BeginEnumeration([In] int lEnumFlags);

        [PreserveSig]
        HRESULT Next([In] int lFlags
                     , out VARIANT pVal
                     , out CIMTYPE pType
                     , out int plFlavor);


        [PreserveSig]
        HRESULT EndEnumeration();


        /// <summary>
        /// Returns qualifiers for the single named property, whereas GetQualifierSet covers the
        /// whole object.
        /// </summary>
        [PreserveSig]
        HRESULT GetPropertyQualifierSet([In, MarshalAs(UnmanagedType.LPWStr)] string wszProperty
                                        , [MarshalAs(UnmanagedType.Interface)] out IWbemQualifierSet ppQualSet);

        [PreserveSig]
        HRESULT Clone([MarshalAs(UnmanagedType.Interface)]
                      out IWbemClassObject ppCopy);

        /// <summary>
        /// For a BStr out parameter, the runtime copies the returned BSTR into a managed string and
        /// frees the native one, so the caller has nothing to release.
        /// </summary>
        [PreserveSig]
        HRESULT GetObjectText([In] int lFlags,
		                        [MarshalAs(UnmanagedType.BStr)] out string pstrObjectText);

        [PreserveSig]
        HRESULT SpawnDerivedClass([In] int lFlags
                                  , [MarshalAs(UnmanagedType.Interface)] out IWbemClassObject ppNewClass);

         /// <summary>
         /// The new instance comes back as another IWbemClassObject through ppNewInstance, leaving
         /// this class object unchanged.
         /// </summary>
         [PreserveSig]
        HRESULT SpawnInstance([In] int lFlags
                                      , [MarshalAs(UnmanagedType.Interface)]
		                                out IWbemClassObject ppNewInstance);
        [PreserveSig]
        HRESULT CompareTo([In] int lFlags, [In, MarshalAs(UnmanagedType.Interface)]
                          IWbemClassObject pCompareTo);

         [PreserveSig]
       HRESULT GetPropertyOrigin([In, MarshalAs(UnmanagedType.LPWStr)] string wszName,
                                 [MarshalAs(UnmanagedType.BStr)] out string pstrClassName);

         [PreserveSig]
        HRESULT InheritsFrom([In, MarshalAs(UnmanagedType.LPWStr)] string strAncestor);

         /// <summary>
         /// The method's input and output parameter lists each come back as a separate
         /// IWbemClassObject describing that signature.
         /// </summary>
         [PreserveSig]
         HRESULT GetMethod([In, MarshalAs(UnmanagedType.LPWStr)] string wszName,
                                      [In] int lFlags,
                                      [MarshalAs(UnmanagedType.Interface)]
		                                out IWbemClassObject ppInSignature,
                                      [MarshalAs(UnmanagedType.Interface)]
		                                out IWbemClassObject ppOutSignature);

         [PreserveSig]
         HRESULT PutMethod([In, MarshalAs(UnmanagedType.LPWStr)] string wszName,
                                      [In] int lFlags,
                                      [In, MarshalAs(UnmanagedType.Interface)]
		                                IWbemClassObject pInSignature,
                                      [In, MarshalAs(UnmanagedType.Interface)]
		                                IWbemClassObject pOutSignature);

         [PreserveSig]
        HRESULT DeleteMethod([In, MarshalAs(UnmanagedType.LPWStr)] string wszName);

        /// <summary>
        /// This parameter is declared int, a 32-bit value, like the other flag parameters on this
        /// interface.
        /// </summary>
        [PreserveSig]
         HRESULT BeginMethodEnumeration([In]int lEnumFlags);


        /// <summary>
        /// Unlike ppInSignature, ppOutSignature is declared ref, so C# requires the caller's
        /// variable to be assigned before the call (null works) and marshals it in both directions.
        /// Call this only between BeginMethodEnumeration and EndMethodEnumeration.
        /// </summary>
        [PreserveSig]
         HRESULT NextMethod([In] int lFlags,
                                       [MarshalAs(UnmanagedType.BStr)] out string pstrName,
                                       [MarshalAs(UnmanagedType.Interface)]
		                                out IWbemClassObject ppInSignature,
                                       [In, Out, MarshalAs(UnmanagedType.Interface)]
		                                ref IWbemClassObject ppOutSignature);

        [PreserveSig]
        HRESULT EndMethodEnumeration();



        [PreserveSig]
        HRESULT GetMethodQualifierSet([In, MarshalAs(UnmanagedType.LPWStr)] string wszMethod,
                                                  [MarshalAs(UnmanagedType.Interface)]
		                                        out IWbemQualifierSet ppQualSet);
        [PreserveSig]
        HRESULT GetMethodOrigin([In, MarshalAs(UnmanagedType.LPWStr)] string wszMethodName,
                                        [MarshalAs(UnmanagedType.BStr)] out string pstrClassName);

    }

    /// <summary>
    /// A query object is used by calling Parse on the text first, then reading results with
    /// GetAnalysis or GetQueryInfo. Empty resets it so another query can be parsed.
    /// </summary>
    [ComImport, Guid("81166f58-dd98-11d3-a120-00105a1f515a")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IWbemQuery
    {
        /// <summary>
        /// Clears any previously parsed query state held by this object.
        /// </summary>
        [PreserveSig]
        HRESULT Empty();

        /// <summary>
        /// puFeatures is marshaled as a bare pointer with no length, so native code relies on
        /// uArraySize alone. The count must not exceed puFeatures.Length.
        /// </summary>
        [PreserveSig]
        HRESULT SetLanguageFeatures([In]UInt32 uFlags, [In]UInt32 uArraySize,
                                    [In] UInt32[] puFeatures);


        /// <summary>
        /// The caller passes the array's capacity in uArraySize, and the native side writes a count
        /// back. The [Out] array must already be allocated by the caller, and elements written
        /// natively are copied back into it.
        /// </summary>
        [PreserveSig]
        HRESULT TestLanguageFeatures([In]UInt32 uFlags
                                     , [In, Out]ref UInt32 uArraySize
                                     , [Out]UInt32[] puFeatures);

        /// <summary>
        /// Both the language name and the query text go across as null-terminated UTF-16 strings,
        /// and uFlags is passed through unchanged.
        /// </summary>
        [PreserveSig]
        HRESULT Parse([In, MarshalAs(UnmanagedType.LPWStr)] string pszLang
                      , [In, MarshalAs(UnmanagedType.LPWStr)] string pszQuery
                      , [In]UInt32 uFlags);

       /// <summary>
       /// The analysis arrives as a UINT_PTR, the same type FreeMemory takes. Release it by passing
       /// it back to FreeMemory on this object once you are done with it.
       /// </summary>
       [PreserveSig]
        HRESULT GetAnalysis([In]WMIQ_ANALYSIS_TYPE uAnalysisType,
                                   [In]UInt32 uFlags,
                                  out UINT_PTR pAnalysis);

       [PreserveSig]
        HRESULT FreeMemory(UINT_PTR pMem);

       /// <summary>
       /// uBufSize tells native code how many bytes it may write, so it should equal
       /// pDestBuf.Length, which the caller allocates.
       /// </summary>
       [PreserveSig]
        HRESULT GetQueryInfo([In]UInt32 uAnalysisType,
                                   [In] UInt32 uInfoId,
                                   [In]UInt32 uBufSize,
                                   [Out]byte[] pDestBuf);
    }

    /// <summary>
    /// Every member only reads components of an already parsed URI. None of them changes it.
    /// </summary>
    [ComImport, Guid("A39EE748-6A27-4817-A6F2-13914BEF5890")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IUri
    {
        /// <summary>
        /// uriProp selects which component to read. This method returns string components as a
        /// BSTR, while GetPropertyLength and GetPropertyDWORD return numeric answers for the same
        /// selector.
        /// </summary>
        [PreserveSig]
        HRESULT GetPropertyBSTR([In]Uri_PROPERTY uriProp,
                                        [MarshalAs(UnmanagedType.BStr)]out string pbstrProperty,
                                        [In]UInt32 dwFlags);

        [PreserveSig]
        HRESULT GetPropertyLength([In]Uri_PROPERTY uriProp,
                                        out UInt32 pcchProperty,
                                        [In]UInt32 dwFlags);

        [PreserveSig]
        HRESULT GetPropertyDWORD([In]Uri_PROPERTY uriProp,
                                        out UInt32 pdwProperty,
                                        [In]UInt32 dwFlags);

         /// <summary>
         /// UnmanagedType.Bool reads a four-byte Win32 BOOL, and any nonzero value becomes true.
         /// </summary>
         [PreserveSig]
        HRESULT HasProperty([In]Uri_PROPERTY uriProp,
                                 [Out, MarshalAs(UnmanagedType.Bool)]out bool pfHasProperty);

       /// <summary>
       /// Each of these getters returns one URI component as a BSTR, which the runtime converts to
       /// a string and frees.
       /// </summary>
       [PreserveSig]
        HRESULT GetAbsoluteUri([MarshalAs(UnmanagedType.BStr)]out string pbstrAbsoluteUri);

       [PreserveSig]
        HRESULT GetAuthority([MarshalAs(UnmanagedType.BStr)]out string pbstrAuthority);

       [PreserveSig]
        HRESULT GetDisplayUri([MarshalAs(UnmanagedType.BStr)]out string pbstrDisplayString);

        [PreserveSig]
        HRESULT GetDomain([MarshalAs(UnmanagedType.BStr)]out string pbstrDomain);

        [PreserveSig]
        HRESULT GetExtension([MarshalAs(UnmanagedType.BStr)]out string pbstrExtension);

        [PreserveSig]
        HRESULT GetFragment([MarshalAs(UnmanagedType.BStr)]out string pbstrFragment);

        [PreserveSig]
        HRESULT GetHost([MarshalAs(UnmanagedType.BStr)]out string pbstrHost);

        [PreserveSig]
        HRESULT GetPassword([MarshalAs(UnmanagedType.BStr)]out string pbstrPassword);

        [PreserveSig]
        HRESULT GetPath([MarshalAs(UnmanagedType.BStr)]out string pbstrPath);

        [PreserveSig]
        HRESULT GetPathAndQuery([MarshalAs(UnmanagedType.BStr)]out string pbstrPathAndQuery);

        [PreserveSig]
        HRESULT GetQuery([MarshalAs(UnmanagedType.BStr)]out string pbstrQuery);

        [PreserveSig]
        HRESULT GetRawUri([MarshalAs(UnmanagedType.BStr)]out string pbstrRawUri);

        [PreserveSig]
        HRESULT GetSchemeName([MarshalAs(UnmanagedType.BStr)]out string pbstrSchemeName);

        [PreserveSig]
        HRESULT GetUserInfo([MarshalAs(UnmanagedType.BStr)]out string pbstrUserInfo);

        [PreserveSig]
        HRESULT GetUserName([MarshalAs(UnmanagedType.BStr)]out string pbstrUserName);

        /// <summary>
        /// The numeric getters write a 32-bit value straight into their out parameter, with no
        /// string conversion.
        /// </summary>
        [PreserveSig]
        HRESULT GetHostType(out UInt32 pdwHostType);

        [PreserveSig]
        HRESULT GetPort(out UInt32 pdwPort);

        [PreserveSig]
        HRESULT GetScheme(out UInt32 pdwScheme);

        [PreserveSig]
        HRESULT GetZone(out UInt32 pdwZone);

        [PreserveSig]
        HRESULT GetProperties(out UInt32 pdwFlags);

        /// <summary>
        /// pUri has no MarshalAs, so as an interface type it goes across as a COM interface pointer
        /// by default. The comparison result comes back as a four-byte BOOL.
        /// </summary>
        [PreserveSig]
        HRESULT IsEqual(IUri pUri,
                                  [Out, MarshalAs(UnmanagedType.Bool)] out bool pfEqual);

    }
    #endregion
}

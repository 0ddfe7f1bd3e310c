/*
 * Two forms of a service configuration record with the same fields in the same order. Raw holds
 * each text field as a UINT_PTR address read from native memory. Managed holds those fields as
 * strings.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    public static class QUERY_SERVICE_CONFIG
    {
        public struct Raw
        {
            public ServiceType dwServiceType;
            public ServiceStartType dwStartType;
            public ServiceErrorControl dwErrorControl;
            /// <summary>
            /// An address of the text, not the text itself; the matching Managed field holds it as
            /// a string.
            /// </summary>
            public UINT_PTR lpBinaryPathName; // string
            public UINT_PTR lpLoadOrderGroup; // string
            public uint dwTagId;
            public UINT_PTR lpDependencies; // string
            public UINT_PTR lpServiceStartName; // string
            public UINT_PTR lpDisplayName; // string
        }

        public struct Managed
        {
            public ServiceType dwServiceType;
            public ServiceStartType dwStartType;
            public ServiceErrorControl dwErrorControl;
            public string lpBinaryPathName;
            public string lpLoadOrderGroup;
            public uint dwTagId;
            public string lpDependencies;
            public string lpServiceStartName;
            public string lpDisplayName;
        }
    }
}

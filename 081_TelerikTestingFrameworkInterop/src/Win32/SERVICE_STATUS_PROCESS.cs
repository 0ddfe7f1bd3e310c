/*
 * Has the same first seven fields as SERVICE_STATUS, in the same order, followed by the host
 * process id and service flags, with byte packing.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SERVICE_STATUS_PROCESS
    {
        public ServiceType dwServiceType;
        public ServiceState dwCurrentState;
        public ServiceControlsAccepted dwControlsAccepted;
        public uint dwWin32ExitCode;
        public Win32ErrorCode dwServiceSpecificExitCode;
        public uint dwCheckPoint;
        public uint dwWaitHint;
        public uint dwProcessId;
        public ServiceFlags dwServiceFlags;
    }
}

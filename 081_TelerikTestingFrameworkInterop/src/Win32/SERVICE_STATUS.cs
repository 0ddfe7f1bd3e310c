/*
 * Service status record laid out in order with Pack = 1, so no padding is inserted between fields.
 */
namespace Telerik.TestingFramework.Interop.Win32
{
    using System.Runtime.InteropServices;

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SERVICE_STATUS
    {
        public ServiceType dwServiceType;
        public ServiceState dwCurrentState;
        public ServiceControlsAccepted dwControlsAccepted;
        public uint dwWin32ExitCode;
        public Win32ErrorCode dwServiceSpecificExitCode;
        public uint dwCheckPoint;
        public uint dwWaitHint;
    }
}

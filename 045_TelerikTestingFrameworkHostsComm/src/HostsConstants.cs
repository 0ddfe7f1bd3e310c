/*
 * Shared names for cross-process coordination: the manager executable name, named-pipe service
 * addresses, and global mutex names whose Global\ prefix makes them visible across Windows
 * sessions.
 */
namespace Telerik.TestingFramework.Hosts.Common
{
    public static class HostsConstants
    {
        public static string ExecutableName = "Telerik.TestingFramework.Hosts.Manager.exe";

        public static string HostIsUpMutexName = @"Global\Telerik.TestingFramework.Hosts.Manager.HostIsUp";

        public static string HostManagerAddress = "net.pipe://localhost/Telerik/TestingFramework.Hosts.Manager";

        /// <summary>
        /// The {0} placeholder must be filled, for example with string.Format, before this address
        /// is usable.
        /// </summary>
        public static string BrowserMessageListenerAddressBase = "net.pipe://localhost/Telerik.TestingFramework.Hosts.BrowserMessageListener.{0}";

        public static string PDFViewerServerIsUpMutexName = @"Global\Telerik.TestStudio.PdfViewerServer.HostIsUp";

        public static string PDFViewerServerAddress = "net.pipe://localhost/Telerik/TestStudio.PdfViewerServer";
    }
}

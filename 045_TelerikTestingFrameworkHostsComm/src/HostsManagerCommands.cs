/*
 * Dotted command-name strings, grouped by an execution or logger prefix; as const fields, their
 * values are copied into any assembly that references them.
 */
namespace Telerik.TestingFramework.Hosts.Common
{
    public static class HostsManagerCommands
    {
        // Public commands
        public const string Connect = "execution.connect";
        public const string Disconnect = "execution.disconnect";
        public const string ExecuteCommand = "execution.executeCommand";
        public const string SetCommandResponse = "execution.setCommandResponse";
        public const string DispatchJSEvent = "execution.dispatchJsEvent";
        public const string LogMessage = "logger.logMessage";
    }
}

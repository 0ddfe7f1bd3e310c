using System.Diagnostics;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    /// <summary>
    /// Raised only for a host still running after the startup wait.
    /// </summary>
    public class ServiceHostStartedEventArgs : ServiceHostEventArgs
    {
        public ServiceHostStartedEventArgs(Process process)
            : base(process)
        { }
    }
}

using System.Diagnostics;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    /// <summary>
    /// Raised after a stop request, or when the timer finds the host exited.
    /// </summary>
    public class ServiceHostStoppedEventArgs : ServiceHostEventArgs
    {
        public ServiceHostStoppedEventArgs(Process process)
            : base(process)
        { }
    }
}

/*
 * Abstract event data carrying the service host process. The started and stopped event data derive
 * from it and add nothing.
 */
using System;
using System.Diagnostics;

namespace Telerik.JustMock.DebugWindow.Service.Client
{
    public abstract class ServiceHostEventArgs : EventArgs
    {
        private readonly Process process;

        public ServiceHostEventArgs(Process process)
        {
            this.process = process;
        }

        public Process Process
        {
            get
            {
                return this.process;
            }
        }
    }
}

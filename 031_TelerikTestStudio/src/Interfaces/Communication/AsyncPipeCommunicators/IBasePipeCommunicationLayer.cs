/*
 * Disposable link to another process that can be connected, disconnected, pinged and asked to
 * exit, each remote call returning a Boolean task.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators
{
    public interface IBasePipeCommunicationLayer : IDisposable
    {
        void Connect();

        void Disconnect();

        Task<bool> PingRemoteProcessAsync();

        Task<bool> ExitRemoteProcessAsync();
    }
}

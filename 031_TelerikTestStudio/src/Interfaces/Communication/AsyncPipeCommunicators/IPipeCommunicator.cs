/*
 * Disposable, connectable pipe messenger whose commands and replies share the type T.
 */
using System;
using System.Threading.Tasks;

namespace Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators
{
    public interface IPipeCommunicator<T> : IDisposable
    {
        void Connect();

        void Disconnect();

        /// <summary>
        /// Takes a base pipe name and a handler that turns an incoming command into a reply task.
        /// </summary>
        void InitPipes(string pipeBaseName, Func<T, Task<T>> incommingCommandProcessor);

        Task<T> SendCommandAsync(T commandToSend, int requestTimeout = 20000);
    }
}

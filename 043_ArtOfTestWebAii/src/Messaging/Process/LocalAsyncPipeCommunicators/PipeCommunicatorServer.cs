/*
 * Creates the server end of the two named pipes and waits for one client on each. Names mirror the
 * client: this side receives on ".ServerIn" and sends on ".ServerOut", so each stream carries
 * commands in one direction.
 */
using System;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;

namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    internal class PipeCommunicatorServer<T> : PipeCommunicatorBase<T, NamedPipeServerStream> where T : LocalPipeCommand
    {
        public PipeCommunicatorServer(ISerializerService serializerService)
            : base(serializerService)
        {
        }

        public override void InitPipes(string pipeBaseName, Func<T, Task<T>> incommingCommandProcessor)
        {
            if (receiveCommandPipe != null || sendCommandPipe != null)
            {
                throw new InvalidOperationException("The pipes for this server are already initialized.");
            }

            // Each pipe allows one server instance, so creating another with the same name fails
            // while this one exists.
            receiveCommandPipe =
                        new NamedPipeServerStream(pipeBaseName + ".ServerIn", PipeDirection.InOut,
                            1, TransmissionMode,
                            PipeOptions.Asynchronous);

            sendCommandPipe =
                new NamedPipeServerStream(pipeBaseName + ".ServerOut", PipeDirection.InOut,
                    1, TransmissionMode,
                    PipeOptions.Asynchronous);

            this.incommingCommandProcessor = incommingCommandProcessor;
        }

        public override void Disconnect()
        {
            // The base call cancels listening and drains the pipes first; the server ends are
            // disconnected afterwards so they can wait for a new client.
            base.Disconnect();

            if (sendCommandPipe != null && sendCommandPipe.IsConnected)
            {
                sendCommandPipe?.Disconnect();
            }

            if (receiveCommandPipe != null && receiveCommandPipe.IsConnected)
            {
                receiveCommandPipe?.Disconnect();
            }
        }

        protected override Task ConnectInternalAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                // Waits on the send pipe before the receive pipe, matching the client, which
                // connects to ".ServerOut" first. The signal is set only once both pipes have a
                // client.
                sendCommandPipe.WaitForConnection();
                receiveCommandPipe.WaitForConnection();
                connectionEstablihedSignal.Set();
            },
            cancellationToken).ContinueWith((t) =>
              {
                  TraceInfo.Error.ReportException(t.Exception);
              },
            cancellationToken,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.Default);
        }
    }
}

/*
 * Opens the client end of two named pipes for the shared base communicator. InitPipes builds the
 * streams from a base name: it receives on the server's ".ServerOut" pipe and sends on its
 * ".ServerIn" pipe. It must run before the base Connect, which starts ConnectInternalAsync and
 * waits on the connection signal that method sets.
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
    internal class PipeCommunicatorClient<T> : PipeCommunicatorBase<T, NamedPipeClientStream>
       where T : LocalPipeCommand
    {
        /// <summary>
        /// "." names the local machine; the one-argument constructor keeps it.
        /// </summary>
        private readonly string serverMachineName = ".";

        internal PipeCommunicatorClient(string serverMachineName, ISerializerService serializerService)
            : base(serializerService)
        {
            this.serverMachineName = serverMachineName;
        }

        internal PipeCommunicatorClient(ISerializerService serializerService)
            : base(serializerService)
        {
        }

        public override void InitPipes(string pipeBaseName, Func<T, Task<T>> incommingCommandProcessor)
        {
            // Throws if either pipe already exists, so each instance is initialized only once.
            if(receiveCommandPipe != null || sendCommandPipe != null )
            {
                throw new InvalidOperationException("The pipes for this client are already initialized.");
            }

            //How do pipe names work (in namespace parts):
            //"\\" + serverMachineName + "\pipe" + CurrentPipeName + ".ServerOut

            //the namespace portion is assigned the value of the base pipe name. e.g.:
            //\\server\pipe\[base pipe name].ServerOut

            receiveCommandPipe = new NamedPipeClientStream(serverMachineName, pipeBaseName + ".ServerOut",
                PipeDirection.InOut,
                PipeOptions.Asynchronous);

            sendCommandPipe = new NamedPipeClientStream(serverMachineName,
                        pipeBaseName + ".ServerIn", PipeDirection.InOut,
                        PipeOptions.Asynchronous);

            this.incommingCommandProcessor = incommingCommandProcessor;
        }


        protected override Task ConnectInternalAsync(CancellationToken cancellationToken)
        {
            return Task.Run(() =>
            {
                // Connect blocks until the server pipe is available. The receive pipe is connected
                // first, the same order the server waits in. ReadMode is set only after connecting
                // because an unconnected client stream rejects it.
                receiveCommandPipe.Connect();
                receiveCommandPipe.ReadMode = TransmissionMode;
                sendCommandPipe.Connect();
                sendCommandPipe.ReadMode = TransmissionMode;
                connectionEstablihedSignal.Set();
            },
            cancellationToken).ContinueWith((t) =>
            {
                // The returned task is this OnlyOnFaulted continuation, so after a successful
                // connect it ends canceled rather than completed.
                TraceInfo.Error.ReportException(t.Exception);
            },
            cancellationToken,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.Default);
        }
    }
}

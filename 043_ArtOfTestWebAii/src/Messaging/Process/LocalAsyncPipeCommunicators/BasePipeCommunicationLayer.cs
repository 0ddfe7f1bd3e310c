/*
 * Provides the shared request/reply handling for an asynchronous local pipe between processes. The
 * constructor validates its dependencies and registers ProcessIncommingCommandAsync as the pipe
 * communicator's handler for incoming commands. Ping and exit commands are answered here, and
 * every other command type is passed to the derived class through
 * ProcessSpecificIncommingCommandAsync. The outgoing ping and exit requests report success only by
 * whether any reply came back.
 */
using System;
using System.Threading.Tasks;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Messaging;
using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;
using Telerik.TestStudio.Interfaces.Serialization;

namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    /// <summary>
    /// Base class for handling pipe message commmunication between TestStudio
    /// bootstrap process and hosted or non-hosted contexts.
    /// </summary>
    internal abstract class BasePipeCommunicationLayer : IBasePipeCommunicationLayer
    {
        /// <summary>
        /// Not null-checked, so it may be null; ExitCurrentProcess then answers false instead of
        /// ending the keep-alive task.
        /// </summary>
        readonly IProcessKeepAliveTaskProvider processKeepAliveTaskProvider;

        // Stores the pipe communication abstraction
        protected readonly IPipeCommunicator<LocalPipeCommand> pipeCommunicator;

        // Used to serialize the command parameters
        protected readonly ISerializerService serializerService;

        private bool disposed;
        private string pipeBaseName;

        /// <summary>
        /// Defines the handler for process specific commands.
        /// </summary>
        protected abstract Task<LocalPipeCommand> ProcessSpecificIncommingCommandAsync(LocalPipeCommand commandToProcess);

        /// <summary>
        /// Creates an asynchronous pipe communication layer
        /// </summary>
        /// <param name="processKeepAliveTaskProvider">Useful only in the context of TestStudio internal processes, like the bootstrap or test list runner processes.</param>
        public BasePipeCommunicationLayer(IPipeCommunicator<LocalPipeCommand> pipeCommunicator, 
            ISerializerService serializerService, 
            IProcessKeepAliveTaskProvider processKeepAliveTaskProvider,
            string pipeBaseName)
        {
            if (serializerService == null)
            {
                throw new ArgumentNullException("serializerService");
            }

            if (pipeCommunicator == null)
            {
                throw new ArgumentNullException("pipeCommunicator");
            }

            if (pipeBaseName == null)
            {
                throw new ArgumentNullException("pipeBaseName");
            }

            this.serializerService = serializerService;
            this.pipeCommunicator = pipeCommunicator;
            this.pipeBaseName = pipeBaseName;
            this.processKeepAliveTaskProvider = processKeepAliveTaskProvider;

            // init pipes
            this.pipeCommunicator.InitPipes(this.pipeBaseName, cmd => ProcessIncommingCommandAsync(cmd));
        }
        public void Connect()
        {
            pipeCommunicator?.Connect();
        }

        public void Disconnect()
        {
            pipeCommunicator?.Disconnect();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops.
            if (disposed)
                return;

            // The communicator is disposed only on the explicit path, not during finalization.
            if (disposing)
            {
                pipeCommunicator?.Dispose();
            }

            disposed = true;
        }

        public async Task<bool> PingRemoteProcessAsync()
        {
            // Any non-null reply within the timeout passed to the communicator counts as
            // reachable. A null reply, such as one after a timeout, yields false.
            return (await pipeCommunicator.SendCommandAsync(new LocalPipeCommand(PipeCommandType.PingRemoteProcess), 5000) != null);
        }

        public async Task<bool> ExitRemoteProcessAsync()
        {
            // The success test only checks for a reply, so a reply whose data is the serialized
            // false also yields true. The 60000 timeout leaves the remote side time to start its
            // shutdown.
            return (await pipeCommunicator.SendCommandAsync(new LocalPipeCommand(PipeCommandType.ExitRemoteProcess), 60000) != null);
        }

        protected async Task<LocalPipeCommand> ProcessIncommingCommandAsync(LocalPipeCommand commandToProcess)
        {
            switch (commandToProcess.CommandType)
            {
                case PipeCommandType.PingRemoteProcess:
                    // The reply keeps the request's RequestId and type, so the sender can pair it
                    // with the ping.
                    return commandToProcess.CreateResponse("ping");
                case PipeCommandType.ExitRemoteProcess:
                    // The remote side's bool result travels back as JSON text in the reply's Data.
                    return commandToProcess.CreateResponse(serializerService.SerializeToJSON(await ExitCurrentProcess(), false));
                default:
                    // Any command type not handled above goes to the derived class, which builds
                    // the reply.
                    return await ProcessSpecificIncommingCommandAsync(commandToProcess);
            }
        }

        private async Task<bool> ExitCurrentProcess()
        {
            TraceInfo.TestStudio.WriteLine("Received exit process command. Trying to gracefully close the current process.");

            if (processKeepAliveTaskProvider == null)
            {
                TraceInfo.TestStudio.WriteLine("The current process could not be gracefully closed because the processKeepAliveTaskProvider was not initialized.");
                return false;
            }

            // StartNew with an async lambda returns a nested task, so this await only waits for
            // the lambda to start. True is returned at once, and the exit reply can go out before
            // the keep-alive task completes one second later.
            await Task.Factory.StartNew(async () =>
                {
                    await Task.Delay(1000);
                    processKeepAliveTaskProvider.CompleteKeepAliveTask();
                }
            );

            return true;
        }
    }
}

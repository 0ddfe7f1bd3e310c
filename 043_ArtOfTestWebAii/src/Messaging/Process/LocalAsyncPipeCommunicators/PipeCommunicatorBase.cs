using System;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ArtOfTest.Common;
using System.Collections.Concurrent;
using Telerik.TestStudio.Interfaces.Serialization;
using Telerik.TestStudio.Interfaces.Communication.AsyncPipeCommunicators;

namespace ArtOfTest.WebAii.Messaging.Process.LocalAsyncPipeCommunicators
{
    /// <summary>
    /// Each side owns two pipes, one it writes to and one it reads from, so requests and responses
    /// never share a stream direction. Pending outgoing requests are kept by RequestId until the
    /// matching response arrives.
    /// </summary>
    internal abstract class PipeCommunicatorBase<T, P> : IPipeCommunicator<T>, IDisposable
        where T : LocalPipeCommand
        where P : PipeStream
    {
        protected readonly ConcurrentDictionary<Guid, TaskCompletionSource<T>> requestCompletionSources;
        protected readonly ISerializerService serializerService;
        /// <summary>
        /// Set once both pipes are connected and reset by Disconnect. Connect and SendCommandAsync
        /// both treat it as the "connected" flag.
        /// </summary>
        protected readonly ManualResetEvent connectionEstablihedSignal;

        protected CancellationTokenSource cancellationTokenSource;
        protected Func<T, Task<T>> incommingCommandProcessor;

        protected P sendCommandPipe;
        protected P receiveCommandPipe;

        /// <summary>
        /// Message mode is a Windows pipe feature; elsewhere (Mono on Unix) the pipes are byte streams, which the
        /// length-prefixed frames below are read from all the same.
        /// </summary>
        protected static readonly PipeTransmissionMode TransmissionMode =
            Environment.OSVersion.Platform == PlatformID.Unix ? PipeTransmissionMode.Byte : PipeTransmissionMode.Message;

        private bool disposed = false;

        public abstract void InitPipes(string pipeBaseName, Func<T, Task<T>> incommingCommandProcessor);

        protected abstract Task ConnectInternalAsync(CancellationToken cancellationToken);

        public PipeCommunicatorBase(ISerializerService serializerService)
        {
            this.serializerService = serializerService;
            this.requestCompletionSources = new ConcurrentDictionary<Guid, TaskCompletionSource<T>>();
            this.connectionEstablihedSignal = new ManualResetEvent(false);
        }

        public void Connect()
        {
            TraceInfo.TestStudio.WriteLine("Initiating pipe connection...");
            // A zero timeout only tests the signal without blocking, so a second Connect on a live
            // link fails fast.
            if (this.connectionEstablihedSignal.WaitOne(0))
            {
                throw new InvalidOperationException("Pipes are already connected.");
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            var token = cancellationTokenSource.Token;

            // Connection runs in the background while this thread blocks on the signal below;
            // faults are only traced, so a failed connect surfaces as the timeout instead.
            ConnectInternalAsync(token).ContinueWith((t) =>
            {
                TraceInfo.TestStudio.ReportException(t.Exception);
            },
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.Default).ConfigureAwait(false);

            // Waits at most 20 seconds (20000 ms). On timeout the token is cancelled so the
            // pending connect task is abandoned.
            if (!this.connectionEstablihedSignal.WaitOne(20000))
            {
                this.cancellationTokenSource.Cancel();
                throw new System.TimeoutException("Timeout waiting for pipe to connect.");
            }

            TraceInfo.TestStudio.WriteLine("Pipe connection successfully established.");

            // The listener starts only after both pipes are up, because it reads from
            // receiveCommandPipe straight away.
            ListenForCommandsTaskAsync(token).ContinueWith((t) =>
            {
                TraceInfo.TestStudio.ReportException(t.Exception);
            },
            CancellationToken.None,
            TaskContinuationOptions.OnlyOnFaulted,
            TaskScheduler.Default).ConfigureAwait(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public async Task<T> SendCommandAsync(T commandToSend, int requestTimeout)
        {
            return await SendCommandInternalAsync(commandToSend, requestTimeout).ConfigureAwait(false);
        }

        private async Task WriteCommandToPipeAsync(T data, PipeStream pipe, CancellationToken cancellationToken)
        {
            string jsonText = serializerService.SerializeToJSON(data, true);
            byte[] msgBytes = Encoding.UTF8.GetBytes(jsonText);

            // Frame layout is a 4-byte length prefix in machine byte order followed by the UTF-8
            // JSON, e.g. a 10-byte body becomes a 14-byte buffer. Both are sent in one write so a
            // message-mode pipe delivers them as one message.
            var len = BitConverter.GetBytes(msgBytes.Length);
            //So much less allocations and faster serialization in memory
            var buf = new byte[len.Length + msgBytes.Length];
            Buffer.BlockCopy(len, 0, buf, 0, len.Length);
            Buffer.BlockCopy(msgBytes, 0, buf, len.Length, msgBytes.Length);

            await pipe.WriteAsync(buf, 0, buf.Length, cancellationToken).ConfigureAwait(false);
        }

        private async Task<T> ReadCommandFromPipeAsync(PipeStream pipe, CancellationToken cancellationToken)
        {
            int dataLength = 4; //data length is a 32 bit integer (size of int)
            byte[] messageBuffer = new byte[dataLength];

            // The return value is not checked, so a short read leaves the rest of the buffer as
            // zeros.
            await pipe.ReadAsync(messageBuffer, 0, dataLength, cancellationToken).ConfigureAwait(false);

            var bytesRead = BitConverter.ToInt32(messageBuffer, 0);

            //If the other end is disposed but cancellation was not requested
            if(bytesRead == 0)
            {
               throw new ObjectDisposedException("The other end of the pipe was disposed.");
            }

            if (bytesRead < 0)
            {
                throw new InvalidDataException("The message length read from the pipe is invalid.");
            }

            //The next message should be the actual data.
            //Read it in chunks so memory grows only with the data actually received
            string msg;
            using (var messageStream = new MemoryStream())
            {
                // The chunk never exceeds 4096 bytes, and is smaller for short messages, e.g. a
                // 300-byte body uses a 300-byte chunk.
                byte[] chunk = new byte[Math.Min(bytesRead, 4096)];
                int remaining = bytesRead;
                while (remaining > 0)
                {
                    int read = await pipe.ReadAsync(chunk, 0, Math.Min(remaining, chunk.Length), cancellationToken).ConfigureAwait(false);
                    if (read == 0)
                    {
                        // A zero-byte read means the stream ended, so whatever arrived so far is
                        // deserialized as is.
                        break;
                    }

                    messageStream.Write(chunk, 0, read);
                    remaining -= read;
                }

                // GetBuffer can be longer than the data, so only Length bytes are decoded;
                // trailing NULs are trimmed before parsing.
                msg = Encoding.UTF8.GetString(messageStream.GetBuffer(), 0, (int)messageStream.Length).TrimEnd('\0');
            }

            return serializerService.DeserializeFromJSON<T>(msg, true);
        }

        protected async Task ListenForCommandsTaskAsync(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                T command = default(T);
                try
                {
                    command = await ReadCommandFromPipeAsync(receiveCommandPipe, cancellationToken).ConfigureAwait(false);
                }
                catch (ObjectDisposedException)
                {
                    //Either the current pipe or the other end got disposed externally
                    TraceInfo.TestStudio.WriteLine("Pipe was already disposed at the moment of the read attempt.");
                    // Disconnect cancels the token, which ends this loop on the next check.
                    Disconnect();
                }
                catch (OperationCanceledException)
                {
                    //Pipes were disposed, end listener
                }
                catch (Exception ex)
                {
                    TraceInfo.Error.ReportException(ex);
                }

                // Each command is dispatched without awaiting, so a slow handler does not block
                // reading the next message and handlers may run concurrently.
                if(command != null && !cancellationToken.IsCancellationRequested)
                {
                    //The action that will handle the command results
                    ProcessIncommingMessageAsync(command, cancellationToken).ConfigureAwait(false);
                }

                //Null the value here in case it was assigned but the flow exited on a different iteration point
                //Avoids handling a command after receiving a exception on the next command's process
                command = default(T);
            }
        }

        private async Task ProcessIncommingMessageAsync(T commandToProcess, CancellationToken cancellationToken)
        {
            try
            {
                // A response with no pending request (already timed out or removed) falls through
                // and is dropped silently.
                if (commandToProcess.IsResponse)
                {
                    //It's a response, look for a pending request and signal handling as finished.
                    TaskCompletionSource<T> requestCompletionSource;
                    if (this.requestCompletionSources.TryGetValue(commandToProcess.RequestId, out requestCompletionSource))
                    {
                        // SetResult throws if the source was already cancelled by Disconnect; the
                        // catch below reports that.
                        requestCompletionSource.SetResult(commandToProcess);
                        this.requestCompletionSources.TryRemove(commandToProcess.RequestId, out requestCompletionSource);
                        return;
                    }
                }
                else
                {
                    //Return value could be null which just means that the hanlers of this side don't have a response to return.
                    //There could be unhanlded exceptions if processing the command fails.
                    Task<T> commandProcessedTask = incommingCommandProcessor?.Invoke(commandToProcess);
                    // A handler that returns a null task or a null result means no reply is sent
                    // to the other side.
                    if (commandProcessedTask != null)
                    {
                        var responseCommand = await commandProcessedTask.ConfigureAwait(false);
                        if(responseCommand != null && !cancellationToken.IsCancellationRequested)
                        {
                            await WriteCommandToPipeAsync(responseCommand, sendCommandPipe, cancellationToken).ConfigureAwait(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex);
            }

        }

        private async Task<T> SendCommandInternalAsync(T commandToSend, int requestTimeout)
        {
            if (sendCommandPipe == null)
            {
                throw new InvalidOperationException("The command can not be processed because the pipe is not initialized or is already disposed.");
            }

            // This blocks for up to requestTimeout ms when not connected, so that wait counts
            // against the caller before the send timer starts.
            if(!connectionEstablihedSignal.WaitOne(requestTimeout) || !sendCommandPipe.IsConnected)
            {
                throw new InvalidOperationException("The command can not be processed because there is no client connected to the pipe server.");
            }

            using (var cts = new CancellationTokenSource())
            {
                var taskCompletionSource = new TaskCompletionSource<T>();
                var token = cts.Token;

                // The entry is registered before writing so a very fast response can still find
                // its request.
                if (!requestCompletionSources.TryAdd(commandToSend.RequestId, taskCompletionSource))
                {
                    throw new ArgumentException("A command with same request id is already being processed");
                }

                // One delay covers both the write and the wait for the reply, so the total time is
                // capped at about requestTimeout.
                var timeoutTask = Task.Delay(requestTimeout);
                var writeAsyncTask = WriteCommandToPipeAsync(commandToSend, sendCommandPipe, token);

                //If the command timesout while writing to the pipe, remove it and don't wait for a response
                var winner = await Task.WhenAny(writeAsyncTask, timeoutTask);
                if (winner == timeoutTask)
                {
                    cts.Cancel();
                    requestCompletionSources.TryRemove(commandToSend.RequestId, out taskCompletionSource);
                    throw new TimeoutException("Timed out waiting for command to be handled");
                }

                if (writeAsyncTask.IsFaulted)
                {
                    requestCompletionSources.TryRemove(commandToSend.RequestId, out taskCompletionSource);
                    await writeAsyncTask.ConfigureAwait(false);
                }

                //Wait either for the command result to come back or timeout.
                //Can not rely on the task cancelled exception in the completion source because there are scenarios when that source
                //gets set to the canceled state before this line below.
                winner = await Task.WhenAny(taskCompletionSource.Task, timeoutTask).ConfigureAwait(false);
                if (winner == timeoutTask)
                {
                    cts.Cancel();
                    requestCompletionSources.TryRemove(commandToSend.RequestId, out taskCompletionSource);
                    throw new TimeoutException("Timed out waiting for command to be handled");
                }

                //Command was handled and responded.
                return await taskCompletionSource.Task;
            }
        }

        /// <summary>
        /// Order matters: reset the signal, cancel the listener, fail pending requests, then drain
        /// the pipes before anyone disposes them.
        /// </summary>
        public virtual void Disconnect()
        {
            try
            {
                this.connectionEstablihedSignal.Reset();

                this.cancellationTokenSource?.Cancel();

                foreach (var completionSource in requestCompletionSources)
                {
                    completionSource.Value.TrySetCanceled();
                }
                requestCompletionSources?.Clear();

                //Wait for the buffer to get flushed for the other end to receive any data.
                //Needs to be done on both this pipe and the other pipe.
                //Needs to happen before disposing later.
                //Will throw an exception if waited too early so only wait if the other pipe is connected
                if (receiveCommandPipe != null && receiveCommandPipe.IsConnected)
                {
                    // WaitForPipeDrain blocks until the peer has read everything written; it
                    // throws if the pipe is not connected.
                    receiveCommandPipe?.WaitForPipeDrain();
                }

                if (sendCommandPipe != null && sendCommandPipe.IsConnected)
                {
                    sendCommandPipe?.WaitForPipeDrain();
                }
            }
            catch (IOException)
            {
                //The pipe was probably already disposed. Just move on
                //SendCommandAsync will throw an error telling the pipe is not connected
            }
            catch (Exception ex)
            {
                TraceInfo.Error.ReportException(ex, "Error during disposal of the pipe.");
            }
            finally
            {
                // After this, Connect can create a fresh token source.
                cancellationTokenSource?.Dispose();
                cancellationTokenSource = null;
            }
        }

        /// <summary>
        /// Runs once only; the pipes are disposed after Disconnect has drained them and are then
        /// nulled so SendCommandAsync reports them as unavailable.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            if (disposing)
            {
                Disconnect();

                if (receiveCommandPipe != null)
                {
                    receiveCommandPipe.Dispose();
                    receiveCommandPipe = null;
                }

                if (sendCommandPipe != null)
                {
                    sendCommandPipe.Dispose();
                    sendCommandPipe = null;
                }
            }

            disposed = true;
        }
    }
}

/*
 * Reads and writes binary PipeCommand messages on pipe streams. Each pipe gets one lock object,
 * kept in a static dictionary, so a write and a read on the same pipe never overlap. Reads gather
 * chunks until the message is complete and then rebuild the command with FromBinary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Messaging.Process
{
    public static class PipeCommunication
    {
        /// <summary>
        /// Keyed by the pipe instance. Entries are created on demand and never removed.
        /// </summary>
        static Dictionary<PipeStream, object> _pipeSyncs = new Dictionary<PipeStream, object>();
        static object _sync = new object();

        /// <summary>
        /// The pipe to read from this process.
        /// </summary>
        public static string CommandPipeName = "CommandPipe";

        /// <summary>
        /// Gets the name of the asynchronous pipe.
        /// </summary>
        /// <value>The name of the async pipe.</value>
        public static string AsyncPipeName = "AsyncPipe";

        /// <summary>
        /// Returns null for a null pipe. Otherwise it returns the pipe's lock, creating it under
        /// _sync on first use so two threads always get the same object.
        /// </summary>
        private static object GetPipeSync(PipeStream pipe)
        {
            if (pipe == null)
            {
                return null;
            }
            lock (_sync)
            {
                if (!_pipeSyncs.ContainsKey(pipe))
                {
                    _pipeSyncs[pipe] = new object();
                }
                return _pipeSyncs[pipe];
            }
        }

        /// <summary>
        /// Serializes the command before taking the lock. A null pipe makes this call do nothing.
        /// </summary>
        public static void WriteCommandToPipe(PipeCommand command, PipeStream pipe, bool waitForDrain)
        {
            byte[] commandBytes = command.ToBinary();
            object sync = GetPipeSync(pipe);
            if (sync == null)
            {
                return;
            }

            lock (sync)
            {
                pipe.Write(commandBytes, 0, commandBytes.Length);

                if (waitForDrain)
                {
                    // Blocks until the other end has read all the written bytes, while still
                    // holding the pipe's lock.
                    pipe.WaitForPipeDrain();
                }
            }
        }

        /// <summary>
        /// Returns null if the pipe is disposed during the read or if no bytes were read.
        /// </summary>
        public static T ReadCommandFromPipe<T>(PipeStream pipe) where T : PipeCommand
        {
            using (MemoryStream ms = new MemoryStream())
            {
                byte[] buffer = new Byte[1024];
                int count = 0;

                // Now read all stream content and wait if we have to
                try
                {
                    // Reads in 1024-byte pieces. For example, a 2500-byte message is read as 1024,
                    // 1024 and 452 bytes. The loop condition relies on the pipe being in message
                    // read mode.
                    do
                    {
                        count = SyncPipeRead(pipe, buffer, 0, buffer.Length);
                        ms.Write(buffer, 0, count);
                    }
                    while ((pipe.IsConnected) && (!pipe.IsMessageComplete));
                }
                catch (ObjectDisposedException)
                {
                    return default(T);
                }

                // We didn't get anything, return null;
                if (ms.Length == 0)
                {
                    return default(T);
                }

                // Construct an object back from the binary.
                return PipeCommand.FromBinary<T>(ms.ToArray());
            }
        }

        /// <summary>
        /// Reads under the pipe's shared lock, so a read waits for any write in progress on that
        /// pipe.
        /// </summary>
        static int SyncPipeRead(PipeStream pipe, byte[] bytes, int offset, int count)
        {
            try
            {
                object sync = GetPipeSync(pipe);
                int bytesRead = 0;

                lock (sync)
                {
                    bytesRead = pipe.Read(bytes, offset, count);
                }

                return bytesRead;
            }
            catch (Exception ex)
            {
                if (ex is ThreadAbortException)
                {
                    TraceInfo.Warning.WriteLine("Pipe read broken by thread-abort.");
                }
                else if (ex is ObjectDisposedException)
                {
                    TraceInfo.Warning.WriteLine("Pipe was already disposed at the moment of the read attempt.");
                }
                else
                {
                    TraceInfo.Error.ReportException(ex, (pipe == null) ? "Pipe is null" : "Pipe is not null");
                }

                // Every failure is logged and then reported as a zero-byte read, so callers never
                // see the exception.
                return 0;
            }
        }
    }
}

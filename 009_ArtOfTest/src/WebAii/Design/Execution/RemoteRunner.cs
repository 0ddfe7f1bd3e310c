using System;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The runner's side of controller mode (ArtOfTest.Runner.exe started with "controller"): it
    /// offers a pipe named after its own process id (ArtOfTest.Runner.{pid}), waits for a
    /// RunnerController to connect and runs the tests it is sent until it is told to exit.
    /// Commands and answers travel as RemoteRunnerCommand objects, each preceded by its length.
    /// </summary>
    public class RemoteRunner
    {
        internal const string PipeNameFormat = "ArtOfTest.Runner.{0}";

        private readonly TestRunDelegate runTest;
        private readonly string pipeName;
        private Stream pipe;

        public RemoteRunner()
            : this(string.Format(PipeNameFormat, Process.GetCurrentProcess().Id), ExecuteTest)
        {
        }

        internal RemoteRunner(string pipeName, TestRunDelegate runTest)
        {
            this.pipeName = pipeName;
            this.runTest = runTest;
        }

        /// <summary>
        /// Waits up to timeout milliseconds for the controller, then serves its commands; returns
        /// when the controller asks to exit, completes the run or goes away.
        /// </summary>
        public void Connect(int timeout)
        {
            using (NamedPipeServerStream server = new NamedPipeServerStream(pipeName, PipeDirection.InOut, 1,
                PipeTransmissionMode.Byte, PipeOptions.Asynchronous))
            {
                IAsyncResult wait = server.BeginWaitForConnection(null, null);
                if (!wait.AsyncWaitHandle.WaitOne(timeout))
                {
                    throw new TimeoutException(string.Format("No runner controller connected to '{0}' within {1} ms.", pipeName, timeout));
                }
                server.EndWaitForConnection(wait);
                Serve(server);
            }
        }

        internal void Serve(Stream stream)
        {
            pipe = stream;
            RemoteRunnerCommand command;
            while ((command = Read(pipe)) != null)
            {
                switch (command.Command)
                {
                    case RemoteCommands.Ping:
                        Write(pipe, new RemoteRunnerCommand(RemoteCommands.Pinged));
                        break;
                    case RemoteCommands.Execute:
                        runTest(this, (RunTestArgs)command);
                        break;
                    case RemoteCommands.ResetBrowser:
                        // the next test starts a new browser
                        if (ExecutionEngine.s_apploader != null && ExecutionEngine.s_apploader.TestProxy != null)
                        {
                            ExecutionEngine.s_apploader.TestProxy.ShutDown();
                            ExecutionEngine.s_apploader = null;
                        }
                        break;
                    case RemoteCommands.RunCompleted:
                    case RemoteCommands.Exit:
                        Write(pipe, new RemoteRunnerCommand(RemoteCommands.HasExited));
                        return;
                }
            }
        }

        /// <summary>
        /// Tells the controller that a test ran, with its results.
        /// </summary>
        internal void ReportExecuted(ExecutionReturnValues values)
        {
            Write(pipe, new RemoteRunnerResult(RemoteCommands.HasExecuted, new TestCompletedEventArgs(values)));
        }

        /// <summary>
        /// Tells the controller that a test could not be run.
        /// </summary>
        internal void ReportError(string error)
        {
            Write(pipe, new RemoteRunnerResult(RemoteCommands.HasExecuted, new ExecutionErrorEventArgs(error)));
        }

        private static void ExecuteTest(RemoteRunner sender, RunTestArgs testArgs)
        {
            try
            {
                sender.ReportExecuted(ExecutionEngine.ExecuteTest(testArgs.TestCommand));
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.ReportException(ex, "RemoteRunner.ExecuteTest");
                sender.ReportError(ex.Message);
            }
        }

        internal static void Write(Stream stream, RemoteRunnerCommand command)
        {
            byte[] bytes = command.ToBinary();
            byte[] length = BitConverter.GetBytes(bytes.Length);
            stream.Write(length, 0, length.Length);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }

        /// <summary>
        /// The next command, or null when the other side has closed the pipe.
        /// </summary>
        internal static RemoteRunnerCommand Read(Stream stream)
        {
            byte[] length = ReadExactly(stream, sizeof(int));
            if (length == null)
                return null;
            byte[] bytes = ReadExactly(stream, BitConverter.ToInt32(length, 0));
            return bytes == null ? null : PipeCommand.FromBinary<RemoteRunnerCommand>(bytes);
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>
    /// A runner's answer that carries the outcome of a test: TestCompletedEventArgs or
    /// ExecutionErrorEventArgs.
    /// </summary>
    [Serializable]
    internal class RemoteRunnerResult : RemoteRunnerCommand
    {
        public RemoteRunnerResult(RemoteCommands command, EventArgs args)
            : base(command)
        {
            Args = args;
        }

        public EventArgs Args { get; private set; }
    }
}

using System;
using System.Diagnostics;
using System.IO.Pipes;
using System.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// The controller's side of controller mode: it connects to the pipe of a remote runner
    /// process, sends it tests to run and raises the runner's answers as events (on a reader thread).
    /// </summary>
    public class RunnerController
    {
        private NamedPipeClientStream pipe;
        private Thread reader;

        public event EventHandler<TestCompletedEventArgs> TestCompleted;
        public event EventHandler<ExecutionErrorEventArgs> ExecutionError;
        public event EventHandler Exited;

        /// <summary>
        /// The runner process attached to; null until Attach succeeds.
        /// </summary>
        public Process RunnerProc { get; private set; }

        /// <summary>
        /// True while the runner is attached: its pipe is connected and its process has not exited.
        /// </summary>
        public bool IsRunnerResponding
        {
            get
            {
                NamedPipeClientStream p = pipe;
                return p != null && p.IsConnected && RunnerProc != null && !RunnerProc.HasExited;
            }
        }

        /// <summary>
        /// Connects to the runner that runnerProcess offers, on the pipe named by pipeNameFormat
        /// with the process id. False when there is no process or it does not answer in time.
        /// </summary>
        public bool Attach(Process runnerProcess, string pipeNameFormat)
        {
            if (runnerProcess == null)
                return false;
            NamedPipeClientStream client = new NamedPipeClientStream(".", string.Format(pipeNameFormat, runnerProcess.Id), PipeDirection.InOut);
            try
            {
                client.Connect(60000);
            }
            catch (Exception ex)
            {
                TraceInfo.Execution.ReportException(ex, "RunnerController.Attach");
                client.Dispose();
                return false;
            }
            pipe = client;
            RunnerProc = runnerProcess;
            reader = new Thread(ReadAnswers) { IsBackground = true, Name = "RunnerController" };
            reader.Start();
            return true;
        }

        /// <summary>
        /// Sends the runner a test to run; TestCompleted or ExecutionError follows.
        /// </summary>
        public void Run(Test test, Settings settings, string binaryFolder, string deploymentFolder, ExecutionType exeType,
            Guid firstStepGuid, Guid lastStepGuid, IntPtr existingBrowserHandle, DebuggerOptions debuggerOptions)
        {
            Send(new RunTestArgs(new ExecuteTestCommand(test, settings, new DesignTimeExecutionParams(), binaryFolder, deploymentFolder, exeType,
                firstStepGuid, lastStepGuid, existingBrowserHandle, debuggerOptions, wasHtmlFile: false, vsOptions: null)));
        }

        /// <summary>
        /// Tells the runner the run is complete; it answers that it has exited, and Exited is raised.
        /// </summary>
        public void RaiseRunCompleted()
        {
            Send(new RemoteRunnerCommand(RemoteCommands.RunCompleted));
        }

        /// <summary>
        /// Closes the connection to the runner.
        /// </summary>
        public void Disconnect()
        {
            NamedPipeClientStream p = pipe;
            pipe = null;
            if (p != null)
                p.Dispose();
        }

        private void Send(RemoteRunnerCommand command)
        {
            RemoteRunner.Write(pipe, command);
        }

        private void ReadAnswers()
        {
            try
            {
                RemoteRunnerCommand answer;
                while (pipe != null && (answer = RemoteRunner.Read(pipe)) != null)
                {
                    RemoteRunnerResult result = answer as RemoteRunnerResult;
                    if (result != null && result.Args is TestCompletedEventArgs && TestCompleted != null)
                        TestCompleted(this, (TestCompletedEventArgs)result.Args);
                    else if (result != null && result.Args is ExecutionErrorEventArgs && ExecutionError != null)
                        ExecutionError(this, (ExecutionErrorEventArgs)result.Args);
                    else if (answer.Command == RemoteCommands.HasExited)
                        break;
                }
            }
            catch (Exception ex)
            {
                // a pipe closed by Disconnect ends the reading too
                TraceInfo.Execution.ReportException(ex, "RunnerController.ReadAnswers");
            }
            if (Exited != null)
                Exited(this, EventArgs.Empty);
        }
    }
}

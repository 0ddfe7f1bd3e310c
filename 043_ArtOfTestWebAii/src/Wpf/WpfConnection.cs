using System;
using System.IO.Pipes;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Messaging.Process;

namespace ArtOfTest.WebAii.Wpf
{
    /// <summary>
    /// The framework's end of the pipe to the in-process agent of one WPF window: a command is
    /// written, and the agent's answer (the same command with Response or InError set) is read
    /// back, one command at a time.
    /// </summary>
    internal class WpfConnection : IDisposable
    {
        private readonly PipeStream _pipe;
        private readonly object _sync = new object();

        internal WpfConnection(PipeStream pipe, ClientConnectParams connectParams)
        {
            _pipe = pipe;
            ConnectParams = connectParams;
        }

        /// <summary>
        /// What the agent said of itself when it connected (its window handle, process, id).
        /// </summary>
        internal ClientConnectParams ConnectParams { get; private set; }

        /// <summary>
        /// Raised for each new window the agent reports (it reports none tagged "TestStudio.Exclude").
        /// </summary>
        internal event Action<ReportNewWindowCommand> NewWindowReported;

        internal bool IsConnected
        {
            get { return _pipe.IsConnected; }
        }

        /// <summary>
        /// Sends the command and waits for the agent's answer; throws when the agent is gone or
        /// reports an error.
        /// </summary>
        internal BrowserCommand Execute(BrowserCommand request)
        {
            BrowserCommand response;
            lock (_sync)
            {
                if (!_pipe.IsConnected)
                {
                    throw new ExecuteCommandException("The WPF window is no longer connected.");
                }
                PipeCommunication.WriteCommandToPipe(request, _pipe, true);
                // The agent's reports of new windows come on the same pipe, ahead of the answer.
                PipeCommand message = PipeCommunication.ReadCommandFromPipe<PipeCommand>(_pipe);
                while (message is ReportNewWindowCommand)
                {
                    Action<ReportNewWindowCommand> handler = NewWindowReported;
                    if (handler != null)
                    {
                        handler((ReportNewWindowCommand)message);
                    }
                    message = PipeCommunication.ReadCommandFromPipe<PipeCommand>(_pipe);
                }
                response = (BrowserCommand)message;
            }
            if (response == null)
            {
                throw new ExecuteCommandException("The WPF window closed the connection.");
            }
            if (response.InError)
            {
                throw new ExecuteCommandException(response.Response);
            }
            return response;
        }

        public void Dispose()
        {
            _pipe.Dispose();
        }
    }
}

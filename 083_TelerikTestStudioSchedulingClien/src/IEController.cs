using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Scheduling.ClientMachine
{
    /// <summary>
    /// The client machine's side of a scheduled run (written from the client's controls and the scheduling service's
    /// ExecutionEngineRunner): the service attaches its RunnerController to this process's pipe,
    /// Telerik.TestStudio.Scheduling.Client.{process id}, and sends the tests of a run, which run here, in the user's
    /// session where browsers can open, through the execution engine. The test sent is TestRunArgs and its result
    /// TestRunResults (each raises PropertyChanged). When the service ends the run or goes away, the pipe is offered
    /// again and Reinitiated is raised.
    /// </summary>
    internal sealed class IEController : INotifyPropertyChanged
    {
        internal const string PipeNameFormat = "Telerik.TestStudio.Scheduling.Client.{0}";

        private static IEController controller;
        private static readonly object sync = new object();
        private Thread listener;

        private IEController()
        {
        }

        /// <summary>
        /// The controller of this process; the first use starts offering the pipe.
        /// </summary>
        internal static IEController Controller
        {
            get
            {
                lock (sync)
                {
                    if (controller == null)
                    {
                        controller = new IEController();
                        controller.Restart();
                    }
                    return controller;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        internal event EventHandler Reinitiated;

        /// <summary>
        /// The test the service sent last (null until one is sent).
        /// </summary>
        internal RunTestArgs TestRunArgs { get; private set; }

        /// <summary>
        /// The result of the test run last (null until one has run).
        /// </summary>
        internal ExecutionReturnValues TestRunResults { get; private set; }

        /// <summary>
        /// Offers the pipe again when nothing offers it (on the first use, and after the thread that offered it ended,
        /// as an unhandled exception ends it).
        /// </summary>
        internal void Restart()
        {
            lock (sync)
            {
                if (listener != null && listener.IsAlive)
                {
                    return;
                }
                listener = new Thread(Listen) { IsBackground = true, Name = "IEController" };
                listener.Start();
            }
        }

        private void Listen()
        {
            string pipeName = string.Format(PipeNameFormat, Process.GetCurrentProcess().Id);
            while (true)
            {
                try
                {
                    new RemoteRunner(pipeName, RunTest).Connect(Timeout.Infinite);
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("IEController: the run ended with an error: " + ex.Message);
                }

                EventHandler handler = Reinitiated;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void RunTest(RemoteRunner sender, RunTestArgs testArgs)
        {
            TestRunArgs = testArgs;
            OnPropertyChanged("TestRunArgs");
            ExecutionReturnValues values;
            try
            {
                values = ExecutionEngine.ExecuteTest(testArgs.TestCommand);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("IEController: the test could not run: " + ex.Message);
                sender.ReportError(ex.Message);
                return;
            }
            TestRunResults = values;
            OnPropertyChanged("TestRunResults");
            sender.ReportExecuted(values);
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

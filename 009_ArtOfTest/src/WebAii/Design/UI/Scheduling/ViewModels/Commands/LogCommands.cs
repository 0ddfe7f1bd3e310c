// ClearLogCommand and EnableLogCommand are declared in no file of the first commit: written from their caller, the
// project's scheduling server connection (ConnectToServerViewModel), which registers them with the log viewing command
// (ViewLogCommand, whose way they follow) for the server it connects to.
using System;
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Interfaces;
using Telerik.TestStudio.Interfaces.Communication;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Commands
{
    /// <summary>
    /// Runs a log command on the server while the logging state shows busy, then reads whether the server logs; a
    /// failure to reach the server is shown as the state's failure message.
    /// </summary>
    public abstract class LogCommandBase : ICommand
    {
        private readonly IBaseCommunicationLayer _baseCommunicationLayer;
        private readonly IExecutionServerLoggingStatusViewModel _loggingStatusViewModel;

        protected LogCommandBase(IBaseCommunicationLayer baseCommunicationLayer, IExecutionServerLoggingStatusViewModel loggingStatusViewModel)
        {
            _baseCommunicationLayer = baseCommunicationLayer;
            _loggingStatusViewModel = loggingStatusViewModel;
        }

        protected IBaseCommunicationLayer CommunicationLayer
        {
            get { return _baseCommunicationLayer; }
        }

        protected abstract System.Threading.Tasks.Task Run();

        public async void Execute(object parameter)
        {
            try
            {
                _loggingStatusViewModel.IsBusy = true;
                _loggingStatusViewModel.CommunicationFailureMessage = null;
                await Run();
                _loggingStatusViewModel.LogEnabled = await _baseCommunicationLayer.LogEnabled();
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, GetType().Name);
                _loggingStatusViewModel.CommunicationFailureMessage = ex.Message;
            }
            finally
            {
                _loggingStatusViewModel.IsBusy = false;
            }
        }

        public bool CanExecute(object parameter)
        {
            return !_loggingStatusViewModel.IsBusy;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }

    /// <summary>
    /// Empties the server's log.
    /// </summary>
    public class ClearLogCommand : LogCommandBase
    {
        public ClearLogCommand(IBaseCommunicationLayer baseCommunicationLayer, IExecutionServerLoggingStatusViewModel loggingStatusViewModel)
            : base(baseCommunicationLayer, loggingStatusViewModel)
        {
        }

        protected override System.Threading.Tasks.Task Run()
        {
            return CommunicationLayer.ClearLog();
        }
    }

    /// <summary>
    /// Turns the server's logging on.
    /// </summary>
    public class EnableLogCommand : LogCommandBase
    {
        public EnableLogCommand(IBaseCommunicationLayer baseCommunicationLayer, IExecutionServerLoggingStatusViewModel loggingStatusViewModel)
            : base(baseCommunicationLayer, loggingStatusViewModel)
        {
        }

        protected override System.Threading.Tasks.Task Run()
        {
            return CommunicationLayer.EnableLog();
        }
    }
}

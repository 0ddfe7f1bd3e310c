/*
 * Fetches the remote execution server's log and opens it locally as a WPF command. Execute marks
 * the status view model busy and asks the communication layer for the log size. Above 10 MB it
 * asks the user to confirm, then gets a local shadow-copied file name and opens it with
 * Process.Start on a background task, which deletes the copy once the viewer exits. Failures set a
 * message on the view model, and the finally block clears busy on every path.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Interfaces;
using Telerik.TestingFramework.Wpf;
using Telerik.TestStudio.Interfaces.Communication;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Commands
{
    public class ViewLogCommand : IViewLogCommand
    {
        private readonly IBaseCommunicationLayer _baseCommunicationLayer;
        private readonly IExecutionServerLoggingStatusViewModel _loggingStatusViewModel;
        private readonly IDialogInvoker _dialogInvoker;

        public ViewLogCommand(IBaseCommunicationLayer baseCommunicationLayer, IExecutionServerLoggingStatusViewModel loggingStatusViewModel, IDialogInvoker dialogInvoker)
        {
            _baseCommunicationLayer = baseCommunicationLayer;
            _loggingStatusViewModel = loggingStatusViewModel;
            _dialogInvoker = dialogInvoker;
        }

        /// <summary>
        /// Because the method is async void, the try block catches exceptions from both awaited
        /// calls, and IsBusy stays true until they finish. The Task.Run work is not awaited, so its
        /// exceptions never reach this catch.
        /// </summary>
        public async void Execute(object parameter)
        {
            try
            {
                _loggingStatusViewModel.IsBusy = true;
                var logSize = await _baseCommunicationLayer.LogSize();
                // A missing or negative size returns early without touching the failure message;
                // finally still clears IsBusy.
                if (!logSize.HasValue || logSize < 0)
                {
                    TraceInfo.TestStudio.WriteLine("Unable to open remote log- size is null or <0");
                    return;
                }

                // The limit is 10 × 1024 × 1024 = 10,485,760 bytes; any answer other than Yes
                // cancels.
                if (logSize > 1024*1024*10)
                    if (
                        _dialogInvoker.Prompt(
                            prompt:
                                $"This log file appears to be quite large ({logSize} bytes).  Opening this file across the network may cause system instability.  Do you want to continue?") !=
                        MessageBoxResult.Yes)
                        return;

                var tempFileName = await _baseCommunicationLayer.GetShadowCopiedLogFileName();

                // Use task to prevent blocking the UI; 
                // The wait for exit cause the app to be unresponsive, while the log file is open
                var task = Task.Run(() =>
                {
                    var p = Process.Start(tempFileName);
                    // If no process started or it already exited, the temp file is not deleted.
                    if (p == null || p.HasExited)
                    {
                        TraceInfo.TestStudio.WriteLine("Unable to open log viewer for file {0}", tempFileName);
                        return;
                    }

                    // Blocks only the pool thread until the viewer closes, so the copy is deleted
                    // after use.
                    p.WaitForExit();
                    File.Delete(tempFileName);
                });

                // Clears any earlier error once the viewer launch has been queued, before it
                // actually runs.
                _loggingStatusViewModel.CommunicationFailureMessage = "";
            }
            catch (Exception ex)
            {
                _loggingStatusViewModel.CommunicationFailureMessage = "Unable to get remote log: " + ex.Message;
                TraceInfo.TestStudio.ReportException(ex, "Unable to get remote log");
            }
            finally
            {
                _loggingStatusViewModel.IsBusy = false;
            }
        }

        public bool CanExecute(object parameter)
        {
            // Always enabled; IsBusy is not consulted here.
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            // This is the standard CommandManager implementation.  The WPF CommandManager
            // will introspect the UI for DataBindings bound to commands.  If either the 
            // UI type receiving input changes, or its location in the VisualTree changes,
            // CommandManager will query CanExecute() on those buttons.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
    }
}

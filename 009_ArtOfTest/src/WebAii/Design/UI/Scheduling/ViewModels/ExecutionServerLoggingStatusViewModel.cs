// ExecutionServerLoggingStatusViewModel is declared in no file of the first commit: written from its caller, the project's
// scheduling server connection (ConnectToServerViewModel), which makes one for the server it connects to and shows it in
// the logging control (LoggingStatusCommandControl).
using ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Interfaces;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels
{
    /// <summary>
    /// A scheduling server's logging state: whether it logs, whether a log command is running, and why the server
    /// could not be reached.
    /// </summary>
    public class ExecutionServerLoggingStatusViewModel : ViewModelBase, IExecutionServerLoggingStatusViewModel
    {
        private bool logEnabled;
        private bool isBusy;
        private string communicationFailureMessage;

        public bool LogEnabled
        {
            get { return logEnabled; }
            set
            {
                logEnabled = value;
                OnPropertyChanged("LogEnabled");
            }
        }

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        public string CommunicationFailureMessage
        {
            get { return communicationFailureMessage; }
            set
            {
                communicationFailureMessage = value;
                OnPropertyChanged("CommunicationFailureMessage");
            }
        }
    }
}

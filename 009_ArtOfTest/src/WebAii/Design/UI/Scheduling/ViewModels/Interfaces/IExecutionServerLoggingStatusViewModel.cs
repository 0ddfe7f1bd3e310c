/*
 * Describes a view model with change notification that exposes a logging-enabled flag, a busy flag
 * and a communication failure message.
 */
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Interfaces
{
    public interface IExecutionServerLoggingStatusViewModel : INotifyPropertyChanged
    {
        #region Instance properties
        bool LogEnabled { get; set; }
        bool IsBusy { get; set; }
        string CommunicationFailureMessage { get; set; }
        #endregion
    }
}

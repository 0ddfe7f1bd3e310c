using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// What a view's busy indicator shows while a provider loads (the project's tests, the elements): busy while
    /// the provider's progress reporting service reports, with its busy text, and with the count done so far when
    /// the total is known. CanReportProgress off keeps the indicator as the view set it.
    /// </summary>
    public class ProgressReporterViewModel : ViewModelBase
    {
        private IDataProgressReportingService service;
        private bool isBusy;
        private string busyText = "Loading...";
        private bool canReportProgress = true;

        public bool IsBusy
        {
            get { return isBusy; }
            set
            {
                if (isBusy != value)
                {
                    isBusy = value;
                    OnPropertyChanged(() => IsBusy);
                }
            }
        }

        public string BusyText
        {
            get { return busyText; }
            set
            {
                if (busyText != value)
                {
                    busyText = value;
                    OnPropertyChanged(() => BusyText);
                }
            }
        }

        public bool CanReportProgress
        {
            get { return canReportProgress; }
            set
            {
                canReportProgress = value;
                OnPropertyChanged(() => CanReportProgress);
            }
        }

        /// <summary>
        /// Follows the service's reporting from now on.
        /// </summary>
        public void Initialize(IDataProgressReportingService reportingService)
        {
            Cleanup();
            service = reportingService;
            if (service != null)
            {
                service.ReportingStateChanged += ServiceReportingStateChanged;
                service.ProgressChanged += ServiceProgressChanged;
            }
        }

        /// <summary>
        /// Stops following the service.
        /// </summary>
        public void Cleanup()
        {
            if (service != null)
            {
                service.ReportingStateChanged -= ServiceReportingStateChanged;
                service.ProgressChanged -= ServiceProgressChanged;
                service = null;
            }
        }

        private void ServiceReportingStateChanged(bool isReporting)
        {
            if (!CanReportProgress)
            {
                return;
            }

            if (isReporting && !string.IsNullOrEmpty(service.BusyText))
            {
                BusyText = service.BusyText;
            }
            IsBusy = isReporting;
        }

        private void ServiceProgressChanged()
        {
            if (!CanReportProgress || service.IsIndeterminate || service.TotalCount <= 0)
            {
                return;
            }

            // e.g. "Loaded 3 of 10"
            BusyText = string.Format("{0} {1} of {2}", service.OperationName, service.Progress, service.TotalCount);
        }
    }
}

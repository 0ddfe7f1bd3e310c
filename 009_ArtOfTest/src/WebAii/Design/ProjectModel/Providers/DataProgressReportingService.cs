/*
 * Tracks progress and busy state for a long data operation. Listeners follow progress through the
 * ProgressChanged and ReportingStateChanged events. BusyText is the only member that raises
 * PropertyChanged. Setting TotalCount starts a new run at zero, and each ReportProgress call adds
 * to the count.
 */
using ArtOfTest.WebAii.Design.UI;
using System;
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.ProjectModel.Providers
{
    public class DataProgressReportingService : PropertyChangeNotification, IDataProgressReportingService, INotifyPropertyChanged
    {
        public event Action ProgressChanged;
        public event Action<bool> ReportingStateChanged;
        private int _totalCount = 0;
        private bool _isIndeterminate = false;
        private bool _isReporting = false;
        private string _operationName = "Loading", _busyText;
        public string BusyText
        {
            get
            {
                return _busyText;
            }
            set
            {
                if (_busyText != value)
                {
                    _busyText = value;
                    OnPropertyChanged("BusyText");
                }
            }
        }

        private int _progress = 0;
        public int Progress
        {
            get { return _progress; }
            private set { _progress = value; }
        }

        public bool IsReporting
        {
            get { return _isReporting; }
            set 
            {
                // Only a real change raises ReportingStateChanged, so setting the same value twice
                // notifies once.
                if(_isReporting != value)
                {
                    _isReporting = value;
                    OnReportingStateChanged(value);
                }
                
            }
        }
  
        public bool IsIndeterminate
        {
            get { return _isIndeterminate; }
            set { _isIndeterminate = value; }
        }
  
        public int TotalCount
        {
            get { return _totalCount; }
            // Setting the total also resets Progress to zero, so set it before reporting starts.
            set { _totalCount = value; Progress = 0; }
        }

        public string OperationName
        {
            get { return _operationName; }
            set { _operationName = value; }
        }

        /// <summary>
        /// Adds the given amount, one by default, with no upper bound against TotalCount, then
        /// raises ProgressChanged on every call.
        /// </summary>
        public void ReportProgress(int completedSoFar = 1)
        {
            Progress += completedSoFar;
            OnProgressChanged();
        }

        protected void OnProgressChanged()
        {
            if (ProgressChanged != null)
            {
                ProgressChanged();
            }
        }

        protected void OnReportingStateChanged(bool newState)
        {
            if (ReportingStateChanged != null)
            {
                ReportingStateChanged(newState);
            }
        }
    }
}

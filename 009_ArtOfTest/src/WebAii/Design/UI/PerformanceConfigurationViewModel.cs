using System;
using System.IO;
using ArtOfTest.Common;
using Telerik.TestingFramework;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// View model of the performance configuration dialog (PerformanceConfigurationView): the folder
    /// the profiler saves the test's results in (the test's ProfilerResultsDirectory) and whether the
    /// dialog shows its further run options. Until the folder is saved the test is not configured,
    /// and the profiler run stays disabled.
    /// </summary>
    public class PerformanceConfigurationViewModel : ViewModelBase<PerformanceConfigurationViewModel>
    {
        private readonly PerformanceMainViewModel _mainViewModel;
        private string _folder;
        private bool _showMoreRunOptions;
        private string _validationMessage;

        public PerformanceConfigurationViewModel(PerformanceMainViewModel mainViewModel)
        {
            _mainViewModel = mainViewModel;
        }

        public PerformanceMainViewModel MainViewModel
        {
            get { return _mainViewModel; }
        }

        /// <summary>
        /// The folder as edited in the dialog; the test's results directory until it is edited.
        /// </summary>
        public string Folder
        {
            get
            {
                if (_folder == null && _mainViewModel.Test != null)
                {
                    return _mainViewModel.Test.ProfilerResultsDirectory;
                }
                return _folder;
            }
            set { SetProperty(ref _folder, value, () => Folder); }
        }

        public bool ShowMoreRunOptions
        {
            get { return _showMoreRunOptions; }
            set { SetProperty(ref _showMoreRunOptions, value, () => ShowMoreRunOptions); }
        }

        /// <summary>
        /// Why the last SaveAndClose was refused; null when it was not.
        /// </summary>
        public string ValidationMessage
        {
            get { return _validationMessage; }
            private set { SetProperty(ref _validationMessage, value, () => ValidationMessage); }
        }

        /// <summary>
        /// True once the test has a folder for its profiler results.
        /// </summary>
        public bool FirstTimeUserConfigurationComplete
        {
            get
            {
                return _mainViewModel.Test != null && !string.IsNullOrWhiteSpace(_mainViewModel.Test.ProfilerResultsDirectory);
            }
        }

        /// <summary>
        /// Saves the folder to the test, creating it when missing. False (the dialog stays open,
        /// ValidationMessage says why) without a test or a folder, or when the folder can't be made.
        /// </summary>
        public bool SaveAndClose()
        {
            ValidationMessage = null;
            if (_mainViewModel.Test == null)
            {
                ValidationMessage = "No test is selected.";
                return false;
            }

            string folder = Folder;
            if (string.IsNullOrWhiteSpace(folder))
            {
                ValidationMessage = "Select the folder to save the performance results in.";
                return false;
            }

            try
            {
                Directory.CreateDirectory(folder);
            }
            catch (Exception ex)
            {
                TraceInfo.Performance.ReportException(ex, null);
                ValidationMessage = string.Format("The folder '{0}' can't be created: {1}", folder, ex.Message);
                return false;
            }

            _mainViewModel.Test.ProfilerResultsDirectory = folder;
            _folder = null;
            ShowMoreRunOptions = false;
            OnPropertyChanged(() => Folder);
            OnPropertyChanged(() => FirstTimeUserConfigurationComplete);
            return true;
        }

        /// <summary>
        /// Drops the edits: the folder is the test's again.
        /// </summary>
        public bool Cancel()
        {
            _folder = null;
            ValidationMessage = null;
            ShowMoreRunOptions = false;
            OnPropertyChanged(() => Folder);
            return true;
        }
    }
}

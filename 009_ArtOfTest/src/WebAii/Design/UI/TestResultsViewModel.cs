/*
 * Backs the test results viewer: it holds the test and step result collections, a breadcrumb trail
 * for drilling into results, button flags, and the loading of a run result. Each permission flag
 * is the AND of a value set by the UI and a value taken from the active license SKU. The
 * constructor registers for SKU changes, and ReceiveWeakEvent recomputes the SKU part when the
 * license manager reports one. CanDisplayProfileButton also depends on the breadcrumb count, so
 * every breadcrumb operation raises its change notification. DownloadResultAsync works off the UI
 * thread and touches the viewer only through its dispatcher.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.TestVisualizer;
using Telerik.Licensing;
using Telerik.TestingFramework;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI
{
    public class TestResultsViewModel : ViewModelBase<TestResultsViewModel>
    {
        public TestResultsViewModel()
        {
            LicenseManager.SkuManager.RegisterForSkuChange(this);
            // Called once here so the SKU flags hold values before any change arrives.
            this.HandleSkuChanged();
        }

        /// <summary>
        /// Each pair below is combined by AND in its public property: the plain field holds what
        /// callers set, the BySku field what the license allows.
        /// </summary>
        private bool isSubmitAllowed;

        private bool isSubmitAllowedBySku;

        private bool isOpenTestStepsAllowed;

        private bool isOpenTestStepsAllowedBySku;

        private bool isProfileButtonAllowedBySku;

        private ResultsViewModel resultsViewModel;

        public ResultsViewModel ResultsViewModel
        {
            get => resultsViewModel;
            set => SetProperty(ref resultsViewModel, value, () => ResultsViewModel);
        }

        private bool showRecordingPathButton;

        private bool showRecordingErrorButton;

        private TestResultsPerformanceProfileViewModel profileViewModel;

        public TestResultsPerformanceProfileViewModel ProfileViewModel
        {
            get => profileViewModel;
            set => SetProperty(ref profileViewModel, value, () => ProfileViewModel);
        }

        public bool CanDisplayProfileButton
        {
            // True only with the SKU feature, a profile view model, and exactly one breadcrumb.
            get => isProfileButtonAllowedBySku &&
                    this.ProfileViewModel != default &&
                    this.BreadCrumbItems.Count == 1;
        }

        #region TestResult and StepResult for RunResultViewerControl

        private ObservableCollection<TestResultItem> testResults = new ObservableCollection<TestResultItem>();

        public ObservableCollection<TestResultItem> TestResults
        {
            get => testResults;
            set => SetProperty(ref testResults, value, () => TestResults);
        }

        private ObservableCollection<StepResultItem> stepResults = new ObservableCollection<StepResultItem>();

        public ObservableCollection<StepResultItem> StepResults
        {
            get => stepResults;
            set => SetProperty(ref stepResults, value, () => StepResults);
        }

        public void AddTestResult(TestResult testResult, string iteration = null)
        {
            try
            {
                // An InvalidOperationException from building or adding the item is reported and
                // shown through ResultsViewModel's dialog invoker instead of propagating, so
                // ResultsViewModel must be set by then; other exceptions propagate.
                TestResults.Add(new TestResultItem(testResult, iteration));
            }
            catch (InvalidOperationException ex)
            {
                TraceInfo.Error.ReportException(ex);
                ResultsViewModel.DialogInvoker.Prompt(
                    this,
                    "TestResultsViewModel.AddResult",
                    ex.Message,
                    "Test Studio Error",
                    MessageBoxButton.OK,
                    MessageBoxResult.OK,
                    MessageBoxImage.Hand,
                    MessageBoxOptions.None);
            }
        }

        public bool IsManual { get; set; }

        #endregion

        #region Properties to enable/disable buttons
        public override bool ReceiveWeakEvent(System.Type managerType, object sender, EventArgs eventArgs)
        {
            // Only SKU license changes are handled here; any other manager goes to the base class.
            if (managerType == typeof(SkuLicenseManager))
            {
                this.HandleSkuChanged();
                return true;
            }

            return base.ReceiveWeakEvent(managerType, sender, eventArgs);
        }

        /// <summary>
        /// The test-steps SKU flag is not refreshed here; it depends on the selected test type and
        /// is set in SelectedTestChanged.
        /// </summary>
        private void HandleSkuChanged()
        {
            this.isSubmitAllowedBySku = LicenseManager.SkuManager.IsFeatureAllowedByActiveSku("submitbug");

            OnPropertyChanged(() => this.IsSubmitAllowed);

            this.isProfileButtonAllowedBySku = LicenseManager.SkuManager.IsFeatureAllowedByActiveSku("perfresults");

            OnPropertyChanged(() => CanDisplayProfileButton);
        }

        public bool IsSubmitAllowed
        {
            get => this.isSubmitAllowed && this.isSubmitAllowedBySku;
            set
            {
                this.isSubmitAllowed = value;
                OnPropertyChanged(() => IsSubmitAllowed);
            }
        }

        public bool ShowRecordingPathButton
        {
            get { return showRecordingPathButton; }
            set
            {
                showRecordingPathButton = value;
                OnPropertyChanged(() => ShowRecordingPathButton);
            }
        }

        public bool ShowRecordingErrorButton
        {
            get { return showRecordingErrorButton; }
            set
            {
                showRecordingErrorButton = value;
                OnPropertyChanged(() => ShowRecordingErrorButton);
            }
        }

        public void SelectedTestChanged(TestType testType)
        {
            // The enum name of the test type is the key passed to the SKU check.
            this.isOpenTestStepsAllowedBySku = LicenseManager.SkuManager.IsTestTypeAllowedByActiveSku(testType.ToString());
            OnPropertyChanged(() => IsOpenTestStepsAllowed);
        }

        public bool IsOpenTestStepsAllowed
        {
            get => this.isOpenTestStepsAllowed && this.isOpenTestStepsAllowedBySku;
            set
            {
                this.isOpenTestStepsAllowed = value;
                OnPropertyChanged(() => IsOpenTestStepsAllowed);
            }
        }
        #endregion

        private ObservableCollection<BreadCrumbItem> breadCrumbItems = new ObservableCollection<BreadCrumbItem>();
        public ObservableCollection<BreadCrumbItem> BreadCrumbItems
        {
            get => breadCrumbItems;
            set => SetProperty(ref breadCrumbItems, value, () => BreadCrumbItems);
        }

        public void AddInitialBreadCrumb(String content)
        {
            // Unlike AddBreadCrumb, this keeps the item's default enabled state and ZIndex even
            // when crumbs already exist.
            BreadCrumbItem breadCrumbItem = new BreadCrumbItem(content,
                BreadCrumbCommands.DrillUpData);
            BreadCrumbItems.Add(breadCrumbItem);

            this.OnPropertyChanged(() => CanDisplayProfileButton);
        }

        public void AddBreadCrumb(String content, TestResult testResult)
        {
            AddBreadCrumb(content, (object)testResult);
        }

        public void AddBreadCrumb(String content, object testResult)
        {
            BreadCrumbItem breadCrumbItem = new BreadCrumbItem(content, testResult,
                BreadCrumbCommands.DrillUpData);

            // When crumbs exist, the new last crumb is disabled and the one it follows becomes
            // enabled. Each new crumb gets a ZIndex one below its predecessor, so if the first
            // crumb has ZIndex 0, the next two get -1 and -2, each drawn beneath the one before. A
            // crumb added to an empty list keeps its defaults.
            if (BreadCrumbItems.Count > 0)
            {
                breadCrumbItem.IsEnabled = false;
                BreadCrumbItem lastBreadCrumb = BreadCrumbItems[BreadCrumbItems.Count - 1];
                lastBreadCrumb.IsEnabled = true;
                breadCrumbItem.ZIndex = lastBreadCrumb.ZIndex - 1;
            }
            BreadCrumbItems.Add(breadCrumbItem);

            this.OnPropertyChanged(() => CanDisplayProfileButton);
        }

        public void RemoveBreadCrumbsAfterItem(BreadCrumbItem item)
        {
            // With four crumbs and the item at index 1, index 2 is removed twice, leaving two; an
            // item not in the list removes nothing but still raises the notification.
            int index = BreadCrumbItems.IndexOf(item);
            if (index > -1)
            {
                while (BreadCrumbItems.Count > index + 1)
                {
                    BreadCrumbItems.RemoveAt(index + 1);
                }
            }

            this.OnPropertyChanged(() => CanDisplayProfileButton);
        }

        public void UpdateLastBreadCrumbTitle(String text, bool replace)
        {
            // Throws if there are no crumbs, since it indexes Count - 1; replace sets the text,
            // otherwise the text is appended.
            var item = BreadCrumbItems[BreadCrumbItems.Count - 1];
            if (replace)
                item.Content = text;
            else
                item.Content += text;

            this.OnPropertyChanged(() => CanDisplayProfileButton);
        }

        /// <summary>
        /// Loads the result from local disk or downloads it from storage.
        /// </summary>
        public async Task DownloadResultAsync(RunResultNode node, ResultsViewerControl viewer)
        {
            try
            {
                // ConfigureAwait(false) lets the rest of the method continue off the UI thread, so
                // every change to the busy indicator is sent through the viewer's dispatcher.
                await viewer.Dispatcher.InvokeAsync(new Func<bool>(() =>
                {
                    return viewer.busyInd.IsBusy = true;
                })).Task.ConfigureAwait(false);

                // A light result whose file exists on disk is initialised and loaded locally
                // first.
                if (node.LightRunResult != null && System.IO.File.Exists(node.LightRunResult.FilePath))
                {
                    await viewer.Dispatcher.InvokeAsync(new Func<object>(() =>
                    {
                        return viewer.busyInd.BusyContent = "Loading result from local disk...";
                    })).Task.ConfigureAwait(false);

                    node.LightRunResult.Initialize(true, null);
                    node.LightRunResult.LoadRunResult();
                }

                RunResult run = node.RunResult;
                // A run result that is not cached is then downloaded, with the busy message chosen
                // by whether it is a cloud result.
                if (run != null && !run.IsCached)
                {
                    if (run.IsCloudResult == false)
                    {
                        await viewer.Dispatcher.InvokeAsync(new Func<object>(() =>
                        {
                            return viewer.busyInd.BusyContent = "Loading result from local disk...";
                        })).Task.ConfigureAwait(false);
                    }
                    else
                    {
                        await viewer.Dispatcher.InvokeAsync(new Func<object>(() =>
                        {
                            return viewer.busyInd.BusyContent = "Downloading result from storage...";
                        })).Task.ConfigureAwait(false);
                    }

                    await node.DownloadResultAsync(true, true).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed; callers awaiting this method see no exception.
                TraceInfo.TestStudio.ReportException(ex);
            }
            finally
            {
                // Runs on success and on failure, so the busy indicator is cleared on both paths.
                await viewer.Dispatcher.InvokeAsync(new Func<bool>(() =>
                {
                    return viewer.busyInd.IsBusy = false;
                })).Task.ConfigureAwait(false);
            }
        }

    }
}

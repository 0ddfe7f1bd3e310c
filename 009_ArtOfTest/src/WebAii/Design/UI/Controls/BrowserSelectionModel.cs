using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.UI.BrowserSelection;
using ArtOfTest.WebAii.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Shapes;
using Telerik.TestStudio.BaseUI.Base;
using Telerik.TestStudio.BaseUI.Common;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Data.DataFilter;
using Telerik.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI.Controls
{
    public class BrowserSelectionModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Lock handed to EnableCollectionSynchronization so WPF bindings can observe changes to
        /// recentUrls made on other threads.
        /// </summary>
        private object syncLock = new object();
        private const string FullRecordingHeader = "Enter URL And Select Recording Browser";
        private const string TypeUrlRecordingHeader = "Enter URL To Navigate To";
        private const string SelectBrowserRecordingHeader = "Select Recording Browser";
        private const string ExecutionHeader = "Select Executing Browser";
        private const string EnterValidUrlMessage = "Please enter a valid URL.";
        /// <summary>
        /// Upper bound on RecentUrls; AddToRecentUrls drops the last entry once the count goes past
        /// it.
        /// </summary>
        private const int MaxRecentUrls = 10;

        private readonly ObservableList<BrowserSelectionOption> browsers;
        private BrowserSelectionOption selectedBrowser;

        private bool calibrateBrowserOption = true;
        private bool saveBrowserOption;
        private string documentationLink;

        /// <summary>
        /// Assigned only by SetMode; HeaderText and ShouldEnterNavigateUrl read it, so before
        /// SetMode it holds the enum's default value.
        /// </summary>
        BrowserSelectionView.DialogModes currentMode;

        private ObservableCollection<RecentItemViewModel> recentUrls = new ObservableCollection<RecentItemViewModel>();


        private ObservableCollection<RecentItemViewModel> recentWpfItems = new ObservableCollection<RecentItemViewModel>();

        public BrowserSelectionModel()
        {
            BindingOperations.EnableCollectionSynchronization(recentUrls, syncLock);
            browsers = new ObservableList<BrowserSelectionOption>();
            // Recent items are read from the settings file as soon as the model is constructed,
            // before any mode is set.
            LoadRecentUrls();
        }

        public BrowserSelectionView.DialogModes CurrentMode
        {
            get { return currentMode; }
        }

        public string HeaderText
        {
            get
            {
                // Example: recording with an empty URL and no persisted browser gives the full
                // header. Recording with an empty URL but a persisted browser asks only for the
                // URL. Recording with a URL already supplied asks only for the browser. Any other
                // mode gets the execution header.
                if (currentMode == BrowserSelectionView.DialogModes.Recording)
                {
                    if (ShouldEnterNavigateUrl && HasNoPreferredBrowser)
                    {
                        return FullRecordingHeader;
                    }
                    else if (ShouldEnterNavigateUrl)
                    {
                        return TypeUrlRecordingHeader;
                    }
                    else
                    {
                        return SelectBrowserRecordingHeader;
                    }
                }

                return ExecutionHeader;
            }
        }

        public bool SaveBrowserOption
        {
            get { return saveBrowserOption; }
            set
            {
                saveBrowserOption = value;
                OnPropertyChanged(() => SaveBrowserOption);
            }
        }

        public bool CalibrateBrowserOption
        {
            get { return calibrateBrowserOption; }
            set
            {
                calibrateBrowserOption = value;
                OnPropertyChanged(() => CalibrateBrowserOption);
            }
        }

        public ObservableList<BrowserSelectionOption> Browsers
        {
            get { return browsers; }
        }

        /// <summary>
        /// Urls that have been manually typed by the user in the past. Added via <see cref="AddToRecentUrls"/>
        /// </summary>
        public ObservableCollection<RecentItemViewModel> RecentUrls
        {
            get { return recentUrls; }
            set
            {
                recentUrls = value;
            }
        }

        public BrowserSelectionOption SelectedBrowser
        {
            get { return selectedBrowser; }
            set
            {
                selectedBrowser = value;
                SetDocumentationLink(selectedBrowser);
                OnPropertyChanged(() => SelectedBrowser);
                // These two properties are computed from SelectedBrowser, so their change
                // notifications must be raised here by hand.
                OnPropertyChanged(() => BrowserCalibrated);
                OnPropertyChanged(() => SaveChoiceCheckBoxVisibility);
            }
        }

        public Visibility SaveChoiceCheckBoxVisibility
        {
            get
            {
                // Once a preference is persisted, the checkbox stays hidden whatever is selected.
                // Legacy Edge and Safari also hide it, while a null selection shows it.
                if (Preferred != BrowserType.NotSet)
                    return Visibility.Hidden;

                if (SelectedBrowser != null)
                {
                    if (SelectedBrowser.BrowserType == BrowserType.MicrosoftEdge || SelectedBrowser.BrowserType == BrowserType.Safari)
                        return Visibility.Hidden;
                }

                return Visibility.Visible;
            }
        }

        public Visibility BrowserCalibrated
        {
            get
            {
                // The recorder manager is queried on every read. The warning is hidden when
                // nothing is selected or the browser's configuration status is OK, and shown
                // otherwise.
                if (SelectedBrowser == null || Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(SelectedBrowser.BrowserType) == BrowserConfigurationStatus.OK)
                    return Visibility.Hidden;
                return Visibility.Visible;
            }
        }

        public string DocumentationLink
        {
            get { return documentationLink; }
            set
            {
                documentationLink = value;
                OnPropertyChanged(() => DocumentationLink);
            }
        }

        private string navigateUrl;

        public string NavigateURL
        {
            get { return navigateUrl; }
            set
            {
                // The equality check suppresses a change notification when the same URL is
                // assigned again.
                if (navigateUrl != value)
                {
                    navigateUrl = value;
                    OnPropertyChanged(() => NavigateURL);
                }
            }
        }

        public string NavigateUrlHTTPBased
        {
            get
            {
                // A null URL becomes an empty string, which fails the absolute-URI check in the
                // indexer and so reports the invalid-URL message.
                if (NavigateURL == null)
                {
                    return string.Empty;
                }

                if (!NavigateURL.StartsWith("http://", StringComparison.OrdinalIgnoreCase) && !NavigateURL.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    return "http://" + NavigateURL;
                }

                return NavigateURL;
            }
        }

        public bool HasNoPreferredBrowser
        {
            get { return Preferred == BrowserType.NotSet; }
        }

        public bool ShouldEnterNavigateUrl
        {
            get { return currentMode == BrowserSelectionView.DialogModes.Recording && string.IsNullOrWhiteSpace(NavigateURL); }
        }

        public string Error
        {
            get;
            private set;

        }

        public string this[string columnName]
        {
            get
            {
                // Only NavigateURL is validated; every other column returns null, meaning no
                // error.
                if (columnName == nameof(NavigateURL))
                {
                    if (!Uri.TryCreate(NavigateUrlHTTPBased, UriKind.Absolute, out _))
                    {
                        return EnterValidUrlMessage;
                    }

                }

                return null;
            }
        }

        public BrowserType Preferred { get; private set; }

        /// <summary>
        /// The order matters. PopulateBrowsers sets Preferred, which HeaderText depends on, so the
        /// HeaderText notification must come after it. Each call appends options to Browsers.
        /// </summary>
        public void SetMode(BrowserSelectionView.DialogModes mode, bool isExecutionMode, string navigateUrl)
        {
            currentMode = mode;
            NavigateURL = navigateUrl;
            OnPropertyChanged(() => ShouldEnterNavigateUrl);
            PopulateBrowsers(isExecutionMode);
            OnPropertyChanged(() => HeaderText);
        }

        public void LoadRecentUrls()
        {
            // The same settings file holds both the web and WPF lists. If the load returns null,
            // both collections are left as they were.
            var recentItemsStore = SettingsHelper.LoadXmlSettings<RecentItemsStore>("MapSettings.xml");

            if (recentItemsStore != null)
            {
                recentUrls.AddRange(recentItemsStore.WebRecentItems);
                recentWpfItems.AddRange(recentItemsStore.WPFRecentItems);
            }
        }

        /// <summary>
        /// The file is rewritten only when the item is actually present in the list.
        /// </summary>
        public void DeleteRecentItem(RecentItemViewModel itemToDelete)
        {
            if (RecentUrls.Contains(itemToDelete))
            {
                RecentUrls.Remove(itemToDelete);
                SaveRecentUrls();
            }
        }

        internal void AddToRecentUrls(string navigateURL)
        {
            // Remove any existing entry
            var existingItem = RecentUrls.FirstOrDefault(item => item.Path.TrimEnd('/').Equals(navigateURL.TrimEnd('/'), StringComparison.OrdinalIgnoreCase));
            if (existingItem != null)
            {
                RecentUrls.Remove(existingItem);
            }

            RecentUrls.Insert(0, new RecentItemViewModel(navigateURL));

            // At most one item is added per call, so removing one item restores the count to
            // MaxRecentUrls.
            if (RecentUrls.Count > MaxRecentUrls)
            {
                RecentUrls.RemoveAt(RecentUrls.Count - 1);
            }

        }

        /// <summary>
        /// A new store is built from both in-memory lists and written over the settings file, so
        /// the WPF items loaded earlier are kept.
        /// </summary>
        internal void SaveRecentUrls()
        {
            var recentItemsStore = new RecentItemsStore();
            recentItemsStore.WebRecentItems.AddRange(recentUrls);
            recentItemsStore.WPFRecentItems.AddRange(recentWpfItems);
            SettingsHelper.SaveXmlSettings<RecentItemsStore>(recentItemsStore, "MapSettings.xml");
        }

        private void PopulateBrowsers(bool isExecutionMode)
        {
            // Internet Explorer is always enabled, and the other options are enabled according to
            // installation detection. Legacy Edge is offered only in execution mode when Chromium
            // Edge is absent, and Safari only in execution mode.
            Browsers.Add(new BrowserSelectionOption(BrowserType.InternetExplorer) { IsEnabled = true });
            Browsers.Add(new BrowserSelectionOption(BrowserType.FireFox) { IsEnabled = InstalledBrowsers.IsFireFoxInstalled });
            Browsers.Add(new BrowserSelectionOption(BrowserType.Chrome) { IsEnabled = InstalledBrowsers.IsChromeInstalled });
            Browsers.Add(new BrowserSelectionOption(BrowserType.EdgeChromium) { IsEnabled = InstalledBrowsers.IsEdgeChromiumInstalled });

            if (isExecutionMode && !InstalledBrowsers.IsEdgeChromiumInstalled)
            {
                Browsers.Add(new BrowserSelectionOption(BrowserType.MicrosoftEdge) { IsEnabled = InstalledBrowsers.IsEdgeInstalled });
            }

            if (isExecutionMode)
            {
                Browsers.Add(new BrowserSelectionOption(BrowserType.Safari) { IsEnabled = InstalledBrowsers.IsSafariInstalled });
            }

            // Runs after all options are added, because both helpers search Browsers.
            this.SetDefaultSelectedValue();
            this.SetIsDefault();
        }

        private void SetIsDefault()
        {
            // Only the first option matching the OS default browser is flagged; if none matches,
            // nothing is flagged.
            var browser = Browsers.FirstOrDefault(bm => bm.BrowserType == OSInformation.UserDefaultBrowser);
            if (browser != null)
            {
                browser.IsDefault = true;
            }
        }

        private void SetDefaultSelectedValue()
        {
            // Preferred has a private setter that raises no notification, so HasNoPreferredBrowser
            // is announced explicitly on the next line.
            var persistedType = BrowserSelectionUtils.GetPersistedOption();
            Preferred = persistedType;
            OnPropertyChanged(() => HasNoPreferredBrowser);

            if (persistedType == BrowserType.NotSet)
            {
                // With no persisted preference, the OS default browser is selected unless a
                // guidance flow is active. In that case SelectedBrowser is left as it was.
                if (!GuidanceHelper.Current.HasActiveFlow)
                {
                    SelectedBrowser = Browsers.FirstOrDefault(bm => bm.BrowserType == OSInformation.UserDefaultBrowser);
                }
            }
            else
            {
                // A persisted type with no matching option, such as Safari outside execution mode,
                // yields null, which clears the selection.
                var previousBrowser = Browsers.FirstOrDefault(bm => bm.BrowserType == persistedType);
                SelectedBrowser = previousBrowser;
            }
        }

        /// <summary>
        /// A cleared selection still sets a link, using BrowserType.NotSet, rather than leaving the
        /// previous browser's link in place.
        /// </summary>
        private void SetDocumentationLink(BrowserSelectionOption browser)
        {
            if (browser == null)
            {
                this.DocumentationLink = BrowserSelectionUtils.GetBrowserCalibrationDocumentationLink(BrowserType.NotSet);
            }
            else
            {
                this.DocumentationLink = BrowserSelectionUtils.GetBrowserCalibrationDocumentationLink(browser.BrowserType);
            }
        }
    }
}

/*
 * Backs the Browsers page of the user settings. It exposes the list of browser choices, a
 * calibration status for each browser for binding, and commands that calibrate, undo calibration,
 * open help links and update the dialog match assembly. The status properties read
 * Orchestrator.Current.Recorder.Manager on every get and cache nothing, so after a calibrate or
 * undo, RefreshBrowser raises PropertyChanged to make the bindings read them again. An accepted
 * browser choice is written straight into the shared UserSettings object. At construction a
 * background task asks the IDialogMatchUpdater for its state and sets the restart or update flag
 * on the view's dispatcher; UpdateBrowserMatchesCommand later moves that state from
 * update-available to restart-required.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.DialogMatchUpdate;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.UI.BrowserSelection;
using ArtOfTest.WebAii.Design.UI.Controls;
using ArtOfTest.Common;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.Windows.Controls;
using System.Threading.Tasks;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using ArtOfTest.WebAii.BrowserSpecialized.Chrome;
using System.Windows;
using ArtOfTest.WebAii.BrowserSpecialized.MicrosoftEdge;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Settings page view model. The View it builds binds back to this instance, and Heading and
    /// IsValid are constants.
    /// </summary>
    public class BrowsersViewModel : ViewModelBase, IUserSettingsPageViewModel
    {
        /// <summary>
        /// Shared settings object passed in by the caller; the SelectedBrowserOption setter writes
        /// the accepted choice into it directly.
        /// </summary>
        private readonly UserSettings userSettings;
        /// <summary>
        /// Source of the restart and update state, used both by the constructor's background check
        /// and by UpdateBrowserMatches.
        /// </summary>
        private readonly IDialogMatchUpdater dialogMatchUpdater;
        /// <summary>
        /// Set true either by the startup check or after a successful update.
        /// </summary>
        private bool isRestartRequired;
        private bool isNewDialogMatchAssemblyAvailable;
        /// <summary>
        /// True only while UpdateBrowserMatches is waiting on the updater.
        /// </summary>
        private bool isBusy;
        private BrowserSelectionOption selectedBrowserOption;
        /// <summary>
        /// Command fields start null and are created on the first read of their property, then
        /// reused.
        /// </summary>
        private CommandHandler calibrateBrowserCommand;
        private CommandHandler undoCalibrateBrowserCommand;
        private CommandHandler helpLinkCommand;
        private CommandHandler updateBrowserMatchesCommand;

        /// <summary>
        /// Order matters here. View is built first because the background task posts to
        /// View.Dispatcher. userSettings must be assigned before SelectedBrowserOption is set,
        /// because its setter writes into it.
        /// </summary>
        public BrowsersViewModel(UserSettings userSettings, IDialogMatchUpdater dialogMatchUpdater)
        {
            View = new BrowsersView(this);
            this.userSettings = userSettings;
            // Each option's Tag is cast to PersistableBrowserOptions throughout this class to
            // compare it with the stored setting.
            BrowserOptions = new ObservableCollection<BrowserSelectionOption>(BrowserSelectionUtils.GenerateBrowserSelectionOptions());
            EdgeWebDriverPathViewModel = new EdgeWebDriverPathControlViewModel();
            // Looks for the option whose Tag equals the browser stored in the settings.
            var option = BrowserOptions.FirstOrDefault(bo => (PersistableBrowserOptions)bo.Tag == userSettings.SelectedBrowserOption);
            // Falls back to AskEverytime when no option matches. If the setter rejects the stored
            // option, it also falls back to AskEverytime, because selectedBrowserOption is still
            // null at this point.
            SelectedBrowserOption = option ?? BrowserOptions.FirstOrDefault(bo => (PersistableBrowserOptions)bo.Tag == PersistableBrowserOptions.AskEverytime);
            this.dialogMatchUpdater = dialogMatchUpdater;
            // Runs without being awaited, so the constructor returns before the updater answers.
            // Each flag is set through the dispatcher so that the change and its PropertyChanged
            // happen on the view's thread.
            Task.Run(async () =>
            {
                // Delete possible leftover backup file
                await this.dialogMatchUpdater.CleanUpDialogMatchAssemblyBackUpAsync();
                // A pending restart takes priority: when it is true the availability check is
                // skipped, so at most one of the two flags is set by this task.
                if (await this.dialogMatchUpdater.IsProductRestartRequiredAsync())
                {
                    await View.Dispatcher.InvokeAsync(() =>
                    {
                        IsRestartRequired = true;
                    });
                    return;
                }
                if(await this.dialogMatchUpdater.IsNewDialogMatchAssemblyAvailableAsync())
                {
                    await View.Dispatcher.InvokeAsync(() =>
                    {
                        IsNewDialogMatchAssemblyAvailable = true;
                    });
                    return;
                }
            });
        }

        public string Heading
        {
            get
            {
                return "Browsers";
            }
        }

        /// <summary>
        /// Created once in the constructor and exposed with a private setter, so the instance does
        /// not change afterwards.
        /// </summary>
        public EdgeWebDriverPathControlViewModel EdgeWebDriverPathViewModel { get; private set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsBusy
        {
            get { return isBusy; }
            private set
            {
                isBusy = value;
                OnPropertyChanged(nameof(IsBusy));
            }
        }

        /// <summary>
        /// Always true, so this page never reports invalid input.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        public System.Windows.Controls.UserControl View { get; private set; }

        public ObservableCollection<BrowserSelectionOption> BrowserOptions { get; private set; }

        public BrowserSelectionOption SelectedBrowserOption
        {
            get { return selectedBrowserOption; }
            // An accepted value is stored both here and in userSettings. A rejected value falls
            // back to AskEverytime only when nothing is selected yet or the current choice is
            // UserDefaultBrowser; otherwise the previous choice is kept.
            set
            {
                if (BrowserSelectionUtils.ValidateSelectedBrowser((PersistableBrowserOptions)value.Tag))
                {
                    selectedBrowserOption = value;
                    userSettings.SelectedBrowserOption = (PersistableBrowserOptions)value.Tag;
                }
                else if (selectedBrowserOption == null || (PersistableBrowserOptions)selectedBrowserOption.Tag == PersistableBrowserOptions.UserDefaultBrowser)
                {
                    var option = BrowserOptions.FirstOrDefault(bo => (PersistableBrowserOptions)bo.Tag == PersistableBrowserOptions.AskEverytime);
                    selectedBrowserOption = option;
                    userSettings.SelectedBrowserOption = (PersistableBrowserOptions)option.Tag;
                }

                // Raised on every path, including a rejected value that left the selection
                // unchanged, so a bound control reads the property again and shows the kept
                // choice.
                OnPropertyChanged(() => SelectedBrowserOption);
            }
        }

        /// <summary>
        /// Each Success, Missing and Failed property is Visible for exactly one configuration
        /// status of one browser and Collapsed otherwise. The status is fetched anew on every read.
        /// </summary>
        public Visibility IESuccessVisibility
        {
            get
            {
                // BrowserConfigurationStatus.OK
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.InternetExplorer) == BrowserConfigurationStatus.OK)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility IEMissingVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotInstalled
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.InternetExplorer) == BrowserConfigurationStatus.NotInstalled)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility IEFailedVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotConfigured
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.InternetExplorer) == BrowserConfigurationStatus.NotConfigured)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility EdgeSuccessVisibility
        {
            get
            {
                // BrowserConfigurationStatus.OK
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.MicrosoftEdge) == BrowserConfigurationStatus.OK)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility EdgeMissingVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotInstalled
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.MicrosoftEdge) == BrowserConfigurationStatus.NotInstalled)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Visible only while Edge Chromium is not installed; this does not depend on any
        /// configuration status.
        /// </summary>
        public Visibility MicrosoftEdgeVisibility
        {
            get
            {
                if (!InstalledBrowsers.IsEdgeChromiumInstalled)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Depends only on the OS check in InstalledBrowsers.
        /// </summary>
        public bool CanInstallEdge
        {
            get { return InstalledBrowsers.IsWindows10OrLater; }
        }

        /// <summary>
        /// Empty when CanInstallEdge is true, so the tooltip carries text only when the install is
        /// not possible.
        /// </summary>
        public string InstallEdgeTooltip
        {
            get
            {
                if (CanInstallEdge)
                    return String.Empty;

                return "MS Edge is not supported on this OS";
            }
        }

        public Visibility EdgeFailedVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotConfigured
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.MicrosoftEdge) == BrowserConfigurationStatus.NotConfigured)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility ChromeSuccessVisibility
        {
            get
            {
                // BrowserConfigurationStatus.OK
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Chrome) == BrowserConfigurationStatus.OK)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility ChromeMissingVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotInstalled
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Chrome) == BrowserConfigurationStatus.NotInstalled)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility ChromeFailedVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotConfigured
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Chrome) == BrowserConfigurationStatus.NotConfigured)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Safari has no Missing property, so only the OK and NotConfigured states produce a
        /// visible indicator.
        /// </summary>
        public Visibility SafariSuccessVisibility
        {
            get
            {
                // BrowserConfigurationStatus.OK
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Safari) == BrowserConfigurationStatus.OK)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility SafariFailedVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotConfigured
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Safari) == BrowserConfigurationStatus.NotConfigured)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility FirefoxSuccessVisibility
        {
            get
            {
                // BrowserConfigurationStatus.OK
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.FireFox) == BrowserConfigurationStatus.OK)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility FirefoxMissingVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotInstalled
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.FireFox) == BrowserConfigurationStatus.NotInstalled)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility FirefoxFailedVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotConfigured
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.FireFox) == BrowserConfigurationStatus.NotConfigured)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility EdgeChromiumSuccessVisibility
        {
            get
            {
                // BrowserConfigurationStatus.OK
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.EdgeChromium) == BrowserConfigurationStatus.OK)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility EdgeChromiumMissingVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotInstalled
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.EdgeChromium) == BrowserConfigurationStatus.NotInstalled)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        public Visibility EdgeChromiumFailedVisibility
        {
            get
            {
                // BrowserConfigurationStatus.NotConfigured
                if (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.EdgeChromium) == BrowserConfigurationStatus.NotConfigured)
                    return Visibility.Visible;

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Raises PropertyChanged only when the value actually changes. It is set by the
        /// constructor's background check and cleared after a successful update.
        /// </summary>
        public bool IsNewDialogMatchAssemblyAvailable
        {
            get { return isNewDialogMatchAssemblyAvailable; }
            set
            {
                if(isNewDialogMatchAssemblyAvailable != value)
                {
                    isNewDialogMatchAssemblyAvailable = value;
                    OnPropertyChanged(nameof(IsNewDialogMatchAssemblyAvailable));
                }
            }
        }

        /// <summary>
        /// Notifies only on change, like IsNewDialogMatchAssemblyAvailable. Once it is true,
        /// nothing in this class sets it back to false.
        /// </summary>
        public bool IsRestartRequired
        {
            get { return isRestartRequired; }
            set
            {
                if(isRestartRequired != value)
                {
                    isRestartRequired = value;
                    OnPropertyChanged(nameof(IsRestartRequired));
                }
            }
        }

        /// <summary>
        /// Each ConfigStatus property passes its own BrowserType to GetConfigStatus.
        /// </summary>
        public string IEConfigStatus
        {
            get { return GetConfigStatus(BrowserType.InternetExplorer); }
        }

        public string ChromeConfigStatus
        {
            get { return GetConfigStatus(BrowserType.Chrome); }
        }

        public string FirefoxConfigStatus
        {
            get { return GetConfigStatus(BrowserType.FireFox); }
        }

        public string EdgeChromiumConfigStatus
        {
            get { return GetConfigStatus(BrowserType.EdgeChromium); }
        }

        public string SafariConfigStatus
        {
            get { return GetConfigStatus(BrowserType.Safari); }
        }

        public string EdgeConfigStatus
        {
            get { return GetConfigStatus(BrowserType.MicrosoftEdge); }
        }

        /// <summary>
        /// NotConfigured maps to NOT CALIBRATED and NotInstalled maps to NOT INSTALLED. OK and any
        /// other status fall to the default branch and read CALIBRATED.
        /// </summary>
        private string GetConfigStatus(BrowserType browser)
        {
            switch (Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(browser))
            {
                case BrowserConfigurationStatus.NotConfigured: return "NOT CALIBRATED";
                case BrowserConfigurationStatus.NotInstalled: return "NOT INSTALLED";
                case BrowserConfigurationStatus.OK:
                default: return "CALIBRATED";
            }
        }
        /// <summary>
        /// Restore is enabled whenever the browser is not in the OK state, or when the per-browser
        /// settings file named here exists. Example: status OK with no ie_user_settings.json gives
        /// false, while status NotConfigured gives true without checking the file, because the ||
        /// short-circuits.
        /// </summary>
        public bool IERestoreButtonEnabled
        {
            get { return Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.InternetExplorer) != BrowserConfigurationStatus.OK 
                        || File.Exists(BrowserConfiguration.GetBrowsersSettingsJsonFilename("ie_user_settings.json")); }
        }

        /// <summary>
        /// Same rule as IERestoreButtonEnabled, using this browser's own settings file name.
        /// </summary>
        public bool EdgeRestoreButtonEnabled
        {
            get { return Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.MicrosoftEdge)  != BrowserConfigurationStatus.OK 
                        || File.Exists(BrowserConfiguration.GetBrowsersSettingsJsonFilename("edge_user_settings.json")); }
        }

        public bool ChromeRestoreButtonEnabled
        {
            get { return Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Chrome) != BrowserConfigurationStatus.OK 
                        || File.Exists(BrowserConfiguration.GetBrowsersSettingsJsonFilename("chrome_user_settings.json")); }
        }

        public bool FirefoxRestoreButtonEnabled
        {
            get { return Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.FireFox) != BrowserConfigurationStatus.OK 
                        || File.Exists(BrowserConfiguration.GetBrowsersSettingsJsonFilename("firefox_user_settings.json")); }
        }

        public bool EdgeChromiumRestoreButtonEnabled
        {
            get { return Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.EdgeChromium) != BrowserConfigurationStatus.OK 
                        || File.Exists(BrowserConfiguration.GetBrowsersSettingsJsonFilename("edge_chromium_user_settings.json")); }
        }

        public bool SafariRestoreButtonEnabled
        {
            get { return Orchestrator.Current.Recorder.Manager.GetBrowserConfigurationStatus(BrowserType.Safari) != BrowserConfigurationStatus.OK 
                        || File.Exists(BrowserConfiguration.GetBrowsersSettingsJsonFilename("safari_user_settings.json")); }
        }

        /// <summary>
        /// The command parameter must be a BrowserType value, because it is unboxed by a direct
        /// cast.
        /// </summary>
        public CommandHandler CalibrateBrowserCommand
        {
            get
            {
                return calibrateBrowserCommand ?? (calibrateBrowserCommand = new CommandHandler(param => CalibrateBrowser((BrowserType)param)));
            }
        }

        /// <summary>
        /// Same lazy creation and parameter rule as CalibrateBrowserCommand.
        /// </summary>
        public CommandHandler UndoCalibrateBrowserCommand
        {
            get
            {
                return undoCalibrateBrowserCommand ?? (undoCalibrateBrowserCommand = new CommandHandler(param => UndoCalibrateBrowser((BrowserType)param)));
            }
        }

        /// <summary>
        /// Runs a guard check and asks the user to confirm, then calls ConfigureBrowser. On success
        /// only that browser's bound properties are refreshed.
        /// </summary>
        private void CalibrateBrowser(BrowserType browser)
        {
            // While a Chrome user is logged in, calibration is refused with a warning before the
            // confirmation prompt is shown.
            if (browser == BrowserType.Chrome && ChromeConfiguration.IsChromeUserLoggedIn)
            {
                MessageBoxes.ShowWarningDialog("You are currently logged in with your Google account so Chrome will overwrite the calibration. Please refer to the calibration documentation for details.");
                return;
            }

            // Any answer other than Yes cancels without touching the browser.
            if (MessageBoxes.ShowDialog("The running browser instances will be closed. Do you want to continue?",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                string errorMsg;

                // On false the manager supplies errorMsg, which is both shown to the user and
                // written to the TestStudio trace.
                if (Orchestrator.Current.Recorder.Manager.ConfigureBrowser(browser, out errorMsg))
                    RefreshBrowser(browser);
                else
                {
                    MessageBoxes.ShowErrorDialog(errorMsg);
                    TraceInfo.TestStudio.WriteLine(errorMsg);
                }

            }
            catch (BrowserConfigurationException exp)
            {
                // A BrowserConfigurationException is only reported to the trace; no dialog is
                // shown and nothing is refreshed.
                TraceInfo.TestStudio.ReportException(exp);
            }
        }

        /// <summary>
        /// Follows the same steps as CalibrateBrowser but calls UndoBrowserConfiguration, and it
        /// skips the Chrome sign-in check.
        /// </summary>
        private void UndoCalibrateBrowser(BrowserType browser)
        {
            if (MessageBoxes.ShowDialog("The running browser instances will be closed. Do you want to continue?",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                string errorMsg;

                if (Orchestrator.Current.Recorder.Manager.UndoBrowserConfiguration(browser, out errorMsg))
                    RefreshBrowser(browser);
                else
                {
                    MessageBoxes.ShowErrorDialog(errorMsg);
                    TraceInfo.TestStudio.WriteLine(errorMsg);
                }
            }
            catch (BrowserConfigurationException exp)
            {
                TraceInfo.TestStudio.ReportException(exp);
            }
        }

        /// <summary>
        /// Raises PropertyChanged for the properties tied to one browser so that bindings query the
        /// manager again. A BrowserType not listed here refreshes nothing.
        /// </summary>
        private void RefreshBrowser(BrowserType browser)
        {
            switch (browser)
            {
                case BrowserType.InternetExplorer:
                    OnPropertyChanged(() => IESuccessVisibility);
                    OnPropertyChanged(() => IEMissingVisibility);
                    OnPropertyChanged(() => IEFailedVisibility);
                    OnPropertyChanged(() => IEConfigStatus);
                    OnPropertyChanged(() => IERestoreButtonEnabled);
                    break;
                case BrowserType.Chrome:
                    OnPropertyChanged(() => ChromeSuccessVisibility);
                    OnPropertyChanged(() => ChromeMissingVisibility);
                    OnPropertyChanged(() => ChromeFailedVisibility);
                    OnPropertyChanged(() => ChromeConfigStatus);
                    OnPropertyChanged(() => ChromeRestoreButtonEnabled);
                    break;
                case BrowserType.FireFox:
                    OnPropertyChanged(() => FirefoxSuccessVisibility);
                    OnPropertyChanged(() => FirefoxMissingVisibility);
                    OnPropertyChanged(() => FirefoxFailedVisibility);
                    OnPropertyChanged(() => FirefoxConfigStatus);
                    OnPropertyChanged(() => FirefoxRestoreButtonEnabled);
                    break;
                case BrowserType.EdgeChromium:
                    OnPropertyChanged(() => EdgeChromiumSuccessVisibility);
                    OnPropertyChanged(() => EdgeChromiumFailedVisibility);
                    OnPropertyChanged(() => EdgeChromiumConfigStatus);
                    OnPropertyChanged(() => EdgeChromiumRestoreButtonEnabled);
                    break;  
                case BrowserType.Safari:
                    OnPropertyChanged(() => SafariSuccessVisibility);
                    OnPropertyChanged(() => SafariFailedVisibility);
                    OnPropertyChanged(() => SafariConfigStatus);
                    OnPropertyChanged(() => SafariRestoreButtonEnabled);
                    break;
                case BrowserType.MicrosoftEdge:
                    OnPropertyChanged(() => EdgeSuccessVisibility);
                    OnPropertyChanged(() => EdgeMissingVisibility);
                    OnPropertyChanged(() => EdgeFailedVisibility);
                    OnPropertyChanged(() => EdgeConfigStatus);
                    OnPropertyChanged(() => EdgeRestoreButtonEnabled);
                    break;
            }
        }

        /// <summary>
        /// The parameter is the link string passed to Process.Start. Any exception it throws is
        /// shown in an error dialog that includes the link and the exception message.
        /// </summary>
        public CommandHandler HelpLinkCommand
        {
            get
            {
                return helpLinkCommand ?? (helpLinkCommand = new CommandHandler(param =>
                {
                    var link = (string)param;
                    try
                    {
                        Process.Start(link);
                    }
                    catch (Exception ex)
                    {
                        MessageBoxes.ShowErrorDialog("Unable to start a browser to open: " + link + "! Error: "
                            + ex.Message, MessageBoxButtons.OK);
                    }
                }));
            }
        }


        /// <summary>
        /// Passes the method group directly; UpdateBrowserMatches does not read the command
        /// parameter.
        /// </summary>
        public CommandHandler UpdateBrowserMatchesCommand
        {
            get
            {
                return updateBrowserMatchesCommand ?? (updateBrowserMatchesCommand = new CommandHandler(UpdateBrowserMatches));
            }
        }

        /// <summary>
        /// Declared async void so the command can start it; IsBusy stays true while the updater
        /// works. On success the update-available flag is cleared and a restart is flagged, and a
        /// false result shows an error dialog. An exception ends the method without a dialog. The
        /// finally block resets IsBusy on every path, including the early return.
        /// </summary>
        private async void UpdateBrowserMatches(object param)
        {
            IsBusy = true;
            try
            {
                if (await dialogMatchUpdater.UpdateCurrentDialogMatchAssemblyAsync())
                {
                    IsNewDialogMatchAssemblyAvailable = false;
                    IsRestartRequired = true;
                    return;
                }
                MessageBoxes.ShowErrorDialog("Unable to update the dialog handler. Check application log for details.");
            }
            catch (Exception)
            {
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}

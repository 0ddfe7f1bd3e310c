/*
 * Manages the list of bug trackers and the general bug options in a modal dialog. A view model
 * built from the given configuration set feeds the provider grid. Editing a row, double-clicking
 * it or checking a checkbox goes to that view model, and the advanced button opens the advanced
 * settings dialog on the same set. When the dialog closes with OK, the view model writes its state
 * into the set, which callers then read through Settings; with Cancel it resets the set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Drawing;

using ArtOfTest.WebAii.Design.BugTracking;
using Telerik.Windows.Controls;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using ArtOfTest.WebAii.Design.ProjectModel;
using Telerik.TestStudio.BaseUI.UI;
using System.Diagnostics;


namespace ArtOfTest.WebAii.Design.UI{
    /// <summary>
    /// Interaction logic for BugTrackingMain.xaml
    /// </summary>
    public partial class BugTrackingMain : ModalDialogContentBase
    {
        /// <summary>
        /// Owns the working configuration; Settings and PopupRect both pass straight through to it.
        /// </summary>
        BugTrackersMainViewModel _viewModel;

        public BugTrackingMain(BugConfigurationSet bugConfigSet)
        {
            Telerik.TestStudio.BaseUI.UI.StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml"
            });
            InitializeComponent();
            // The grid's rows are the view model's tracker models, so row handlers below receive
            // those objects back as data contexts or selected items.
            _viewModel = new BugTrackersMainViewModel(bugConfigSet);
            ProvidersGridView.ItemsSource = _viewModel.TrackersModels;
        }

        /// <summary>
        /// Gets settings for bug tracking.
        /// </summary>
        public BugConfigurationSet Settings
        {
            get
            {
                return _viewModel.BugConfigSet;
            }
        }

        /// <summary>
        /// Runs after a button is handled. On OK the view model commits through
        /// ConfigBugConfigurationSet before Settings is read, both for the loop below and for
        /// callers that read Settings after the dialog returns OK. Any result other than OK or
        /// Cancel leaves the set untouched.
        /// </summary>
        public override void OnPostPrompt(System.Windows.Forms.DialogResult prompt, bool closeCancelled)
        {
            if (prompt == System.Windows.Forms.DialogResult.OK)
            {
                _viewModel.ConfigBugConfigurationSet();
                // Records a feature-use metric for each of two known provider names found among
                // the configured settings keys; other names are ignored.
                foreach (string provider in Settings.BugTrackerSettings.Keys)
                {
                    switch (provider)
                    {
                        case "Team Foundation Server":
                            Telerik.TestStudio.Analytics.MetricsMap.SetFeatureUseOption("Integration", "UsesTFS_Bugs");
                            break;
                        case "JIRA Server":
                            Telerik.TestStudio.Analytics.MetricsMap.SetFeatureUseOption("Integration", "UsesJira_Bugs");
                            break;
                    }
                }
            }
            else if (prompt == System.Windows.Forms.DialogResult.Cancel)
            {
                // Cancel has the view model reset the set.
                _viewModel.ResetBugConfigurationSet();
            }
        }

        public override string Title
        {
            get { return "Manage Bug Tracking"; }
        }

        public override bool CanResize
        {
            get { return false; }
        }

        public override System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new System.Windows.Forms.DialogResult[]  
            { 
                 System.Windows.Forms.DialogResult.OK,               
                 System.Windows.Forms.DialogResult.Cancel    
            };
        }

        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            switch (button)
            {
                case System.Windows.Forms.DialogResult.OK:
                    return "Save";
            }
            return string.Empty;
        }

        private void editButton_Click(object sender, RoutedEventArgs e)
        {
            // Each row's button carries that row's view model as its DataContext; a context of any
            // other type arrives as null.
            _viewModel.ConfigureSelectedProvider(((System.Windows.Controls.Button)sender).DataContext as BugTrackerViewModel);
        }

        /// <summary>
        /// The advanced dialog is handed the same set it edits, so its changes already land there;
        /// the copies on OK have no effect unless the two objects differ, and any other result
        /// restores the values held before the dialog opened.
        /// </summary>
        private void advancedSettings_Click(object sender, RoutedEventArgs e)
        {
            var oldAddAttachment = _viewModel.BugConfigSet.BugAddAttachment;
            var oldDescriptionMask = _viewModel.BugConfigSet.BugDescriptionMask;
            var oldTitleMask = _viewModel.BugConfigSet.BugTitleMask;
            var oldAutoSubmit = _viewModel.BugConfigSet.BugAutoSubmit;
            BugTrackingAdvanceSettings advanceSettings = 
                new BugTrackingAdvanceSettings(_viewModel.BugConfigSet);
            System.Windows.Forms.DialogResult result =
              ModalWindow.Show(advanceSettings, this.ParentOfType<Window>(), 345, 470, false, true, true, false);

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                _viewModel.BugConfigSet.BugAddAttachment = advanceSettings.BugConfig.BugAddAttachment;
                _viewModel.BugConfigSet.BugDescriptionMask = advanceSettings.BugConfig.BugDescriptionMask;
                _viewModel.BugConfigSet.BugTitleMask = advanceSettings.BugConfig.BugTitleMask;
                _viewModel.BugConfigSet.BugAutoSubmit = advanceSettings.BugConfig.BugAutoSubmit;
            }
            else
            {
                _viewModel.BugConfigSet.BugAddAttachment = oldAddAttachment;
                _viewModel.BugConfigSet.BugDescriptionMask = oldDescriptionMask;
                _viewModel.BugConfigSet.BugTitleMask = oldTitleMask;
                _viewModel.BugConfigSet.BugAutoSubmit = oldAutoSubmit;
            }
        }

        private void ProvidersGridView_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click configures whichever row is selected, which is null when no row is.
            _viewModel.ConfigureSelectedProvider(ProvidersGridView.SelectedItem as BugTrackerViewModel);
        }

        /// <summary>
        /// Stored only on the view model; the control keeps no copy.
        /// </summary>
        public Rectangle? PopupRect
        {
            get { return _viewModel.PopupRect; }
            set { _viewModel.PopupRect = value; }
        }

        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // Any checkbox check asks the view model to update its tracker models.
            _viewModel.UpdateTrackersModels();
        }

        private void _bugTrackingHyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Opens the bug-tracking help page with the system's default handler. A failure to
            // start is only traced, so the user sees nothing.
            try
            {
                Process.Start("http://docs.telerik.com/teststudio/features/integration/bug-tracking/configuration");
            }
            catch(Exception ex)
            {
                ArtOfTest.Common.TraceInfo.TestStudio.ReportException(ex, null);
            }
        }
    }

}

/*
 * Lets the user file a bug from a failed test run with one of the connected bug trackers. Three
 * constructors prefill the title and description from plain text, from a step result, or from a
 * test result with its exception, then fill the provider list and pick the connected or
 * disconnected visual state. Pressing Submit hands the work to a background worker. AddBug reads
 * the form through the dispatcher, writes attachments to the temp folder, finds the tracker
 * matching the selected name and submits, and AddingBugComplete reports any thrown error and
 * closes the host window. The configure link opens the tracker management dialog and reloads the
 * providers from the saved settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls;
using Path = System.IO.Path;

using TraceInfo = ArtOfTest.Common.TraceInfo;
using ArtOfTest.WebAii.Design.BugTracking;
using ArtOfTest.WebAii.Design.Extensibility.BugTracking;
using ArtOfTest.Common.Design.Exceptions;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for AddBugControl.xaml
    /// </summary>
    [WPFToolkit.TemplateVisualState(Name = CONNECTED_STATE, GroupName = "ConnectionStates")]
    [WPFToolkit.TemplateVisualState(Name = DISCONNECTED_STATE, GroupName = "ConnectionStates")]
    public partial class AddBugControl : ModalDialogContentBase
    {
        /// <summary>
        /// Built fresh by each AddBug run on the worker thread and exposed through Bug once
        /// submission has been attempted.
        /// </summary>
        private Bug _bug;
        /// <summary>
        /// _testResult, _exception and _step are set only by the test-result constructor; the other
        /// constructors leave them null, which turns off the test-result failure export in AddBug.
        /// </summary>
        private TestResult _testResult;
        private ExecutionException _exception;
        private AutomationStep _step;
        /// <summary>
        /// Set by the step-result constructor; AddBug exports its failure details when attachments
        /// are requested.
        /// </summary>
        private AutomationStepResult _stepResult;
        /// <summary>
        /// Screenshot supplied only through the plain-text constructor and null otherwise, so only
        /// that path can attach an image.
        /// </summary>
        private Bitmap _bitmap;
        /// <summary>
        /// True only for the step-result constructor; it gates the step-result export in AddBug.
        /// </summary>
        private bool _submitByStepResult;

        /// <summary>
        /// These names must match the TemplateVisualState attributes on the class, since they are
        /// what ApplyCurrentConnectionState passes to GoToState.
        /// </summary>
        internal const string CONNECTED_STATE = "ConnectedState";
        internal const string DISCONNECTED_STATE = "DisconnectedState";

        /// <summary>
        /// Plain-text entry point: the title and description are used as given, and a non-null
        /// bitmap becomes the screenshot attachment when the attach box is checked.
        /// </summary>
        public AddBugControl(string title, string desc, Bitmap bitmap, bool addAttachment)
            : base()
        {
            StylesLoader.LoadStylesForNonStandalone(this, new string[]
            {
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/InputStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/TextStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/GridViewStyles.xaml"
            });
            InitializeComponent();
            textBoxTitle.Text = title;
            textBoxDescription.Text = desc;
            _bitmap = bitmap;
            checkBoxAttachError.IsChecked = addAttachment;
            // The provider list and the visual state both read the factory's connected providers,
            // so the combo box and the shown state agree.
            PopulateProviders();
            ApplyCurrentConnectionState();
        }

        /// <summary>
        /// Step-result entry point. The title mask gets the step description as {0} and the test
        /// name as {1}, and the description mask gets the exception message as {0}. For example,
        /// the mask "{0} failed in {1}" with step "Click Login" and test "SignIn" gives "Click
        /// Login failed in SignIn".
        /// </summary>
        public AddBugControl(AutomationStepResult stepResult, string titleMask, string descriptionMask,
            bool addAttachment)
            : base()
        {
            InitializeComponent();
            _submitByStepResult = true;
            _stepResult = stepResult;
            // A malformed mask, such as one using {2}, or a step result without an exception
            // throws here. The error is traced and shown, and no fallback text is written, so a
            // title set before the failure keeps its value.
            try
            {
                textBoxTitle.Text = string.Format(titleMask, stepResult.StepDescription, stepResult.TestName);
                textBoxDescription.Text = string.Format(descriptionMask, stepResult.Exception.Message);
            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, "Unable to format the bug tracking title or description!");
                MessageBoxes.ShowErrorDialog("Unable to format the bug tracking title or description! "
                    + "Error: " + ex.Message);
            }
            checkBoxAttachError.IsChecked = addAttachment;
            PopulateProviders();
            ApplyCurrentConnectionState();
        }

        /// <summary>
        /// Test-result entry point. When no step is given, the description of the last recorded
        /// step result is used instead, and an empty description drops the title mask altogether.
        /// </summary>
        public AddBugControl(TestResult testResult, ExecutionException exception, AutomationStep step,
            string titleMask, string descriptionMask, bool addAttachment)
            : base()
        {
            InitializeComponent();
            _testResult = testResult;
            _exception = exception;
            _step = step;
            string stepDescription = string.Empty;
            if (step != null)
            {
                stepDescription = step.Description;
            }
            else
            {
                var lastStepResult = testResult.StepResults.LastOrDefault();
                if (lastStepResult != null)
                {
                    stepDescription = lastStepResult.StepDescription;
                }
            }
            try
            {
                // For example, step "Open page", test "Smoke" and mask "{0} - {1}" give "Open page
                // - Smoke"; with no step and no step results the title is just "Smoke".
                if (!string.IsNullOrEmpty(stepDescription))
                {
                    textBoxTitle.Text = string.Format(titleMask, stepDescription, testResult.TestName);
                }
                else
                {
                    textBoxTitle.Text = testResult.TestName;
                }
                // Without an exception the mask is skipped and the test result's own message
                // becomes the description.
                if (exception != null)
                {
                    textBoxDescription.Text = string.Format(descriptionMask, exception.Message);
                }
                else
                {
                    textBoxDescription.Text = testResult.Message;
                }

            }
            catch (Exception ex)
            {
                TraceInfo.TestStudio.ReportException(ex, "Unable to format the bug tracking title or description!");
                // On a format failure the title falls back to the test name and, when an exception
                // exists, the description falls back to its raw message; otherwise the description
                // keeps whatever was set before the throw.
                textBoxTitle.Text = testResult.TestName;
                if (exception != null)
                {
                    textBoxDescription.Text = exception.Message;
                }
            }
            checkBoxAttachError.IsChecked = addAttachment;
            PopulateProviders();
            ApplyCurrentConnectionState();
        }

        /// <summary>
        /// Null until AddBug has run.
        /// </summary>
        public IBug Bug
        {
            get { return _bug; }
        }

        /// <summary>
        /// Maps the selected provider name back to its tracker by scanning every provider. The
        /// first wrapper with that name wins, and null comes back when nothing is selected or no
        /// name matches. It reads the combo box, so it must be called on the UI thread.
        /// </summary>
        public IBugTracker BugTracker
        {
            get
            {
                IBugTracker bugTracker = null;
                foreach (BugTrackerWrapper wrapper in BugTrackersFactory.Current.ProviderCollection)
                {
                    if (wrapper.Name == currentProviderComboBox.SelectedItem as string)
                    {
                        bugTracker = wrapper.Provider;
                        break;
                    }
                }
                return bugTracker;
            }
        }

        /// <summary>
        /// Apply Connected or Disconnected state
        /// </summary>
        private void ApplyCurrentConnectionState()
        {
            // Any connected provider selects the connected state, and with none the disconnected
            // state is shown; both switches are made without transitions.
            if (BugTrackersFactory.Current.ConnectedProviders.Count > 0)
            {
                WPFToolkit.VisualStateManager.GoToState(this, CONNECTED_STATE, false);
            }
            else
            {
                WPFToolkit.VisualStateManager.GoToState(this, DISCONNECTED_STATE, false);
            }
        }

        private void PopulateProviders()
        {
            // The names are copied into a new list, so the combo box holds a snapshot that must be
            // rebuilt after the configuration changes.
            IEnumerable<string> names = from p in BugTrackersFactory.Current.ConnectedProviders
                                        select p.Name;
            currentProviderComboBox.ItemsSource = names.ToList();
        }

        /// <summary>
        /// Any selection change enables Submit. InitializeButtonStates starts it disabled, so a
        /// provider must be chosen first.
        /// </summary>
        private void currentProviderComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            OnButtonStateChanged(System.Windows.Forms.DialogResult.Yes, true);
        }

        private void configureProviders_Click(object sender, RoutedEventArgs e)
        {
            // Without an active orchestrator and active settings there is nothing to edit, so the
            // click does nothing.
            if (Orchestrator.Current == null || Orchestrator.Current.ActiveSettings == null)
            {
                return;
            }
            BugConfigurationSet bugConfigSet = new BugConfigurationSet(Orchestrator.Current.ActiveSettings);

            // With a project loaded, its tracker settings are imported into the set before the
            // dialog sees them.
            if (Orchestrator.Current.Project != null)
            {
                StandaloneUtils.ImportBugTrackersSettings(bugConfigSet);
            }
            BugTrackingMain main = new BugTrackingMain(bugConfigSet);
            Window parent = this.ParentOfType<Window>();
            System.Windows.Forms.DialogResult result =
                ModalWindow.Show(main, parent, 600, 450, false, null, null);

            // On OK the dialog's dictionary and list are copied into new collections, so the
            // active settings do not share them with the dialog's set. The factory is then
            // reconfigured, and the list and visual state are refreshed to show the newly
            // connected providers.
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                Orchestrator.Current.ActiveSettings.BugTrackerPersistableSettings
                    = new Dictionary<string,Extensibility.BugTracking.BugTrackerPersistableSettings>(main.Settings.BugTrackerSettings);
                Orchestrator.Current.ActiveSettings.ActiveBugTrackers = 
                    new List<string>(main.Settings.BugActiveProviders);
                Orchestrator.Current.ActiveSettings.BugAddAttachment = main.Settings.BugAddAttachment;
                Orchestrator.Current.ActiveSettings.BugDescriptionMask = main.Settings.BugDescriptionMask;
                Orchestrator.Current.ActiveSettings.BugTitleMask = main.Settings.BugTitleMask;
                Orchestrator.Current.ActiveSettings.BugAutoSubmit = main.Settings.BugAutoSubmit;

                BugTrackersFactory.Current.ConfigureBugTrackers(Orchestrator.Current.ActiveSettings.BugTrackerPersistableSettings,
                    Orchestrator.Current.ActiveSettings.ActiveBugTrackers);

                PopulateProviders();
                ApplyCurrentConnectionState();

            }
            else
            {
                // On any other result, each loaded tracker gets back the persisted settings stored
                // under its name, or is reset when none are stored.
                foreach (IBugTracker tracker in BugTrackersFactory.Current.LoadedProviders)
                {
                    if (Orchestrator.Current.ActiveSettings.BugTrackerPersistableSettings.Count > 0
                        && Orchestrator.Current.ActiveSettings.BugTrackerPersistableSettings.ContainsKey(tracker.Name))
                    {
                        tracker.ApplyPersistableSettings(
                            Orchestrator.Current.ActiveSettings.BugTrackerPersistableSettings[tracker.Name]);
                    }
                    else
                    {
                        tracker.ResetSettings();
                    }
                }
            }
        }


        #region ModalDialogContentBase Members

        /// <summary>
        /// Only Submit is handled here. The busy indicator goes up and both buttons are disabled so
        /// the bug cannot be submitted twice, then AddBug runs on a background worker whose
        /// completion handler closes the window. Every other button returns false.
        /// </summary>
        public override bool OnPrePrompt(System.Windows.Forms.DialogResult prompt)
        {
            if (prompt == System.Windows.Forms.DialogResult.Yes)
            {
                busyIndicator.IsBusy = true;
                OnButtonStateChanged(System.Windows.Forms.DialogResult.Yes, false);
                OnButtonStateChanged(System.Windows.Forms.DialogResult.Cancel, false);
                BackgroundWorker worker = new BackgroundWorker();
                worker.DoWork += new DoWorkEventHandler(AddBug);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(AddingBugComplete);
                worker.RunWorkerAsync();
                return true;
            }
            return false;
        }

        public override string Title
        {
            get { return "Submit Bug"; }
        }

        /// <summary>
        /// Submit starts disabled. Selecting the first provider marked ShouldSubmit raises
        /// SelectionChanged, which enables it, but the name selects only if it is among the
        /// connected names in the combo box; otherwise the user must pick one.
        /// </summary>
        public override void InitializeButtonStates()
        {
            OnButtonStateChanged(System.Windows.Forms.DialogResult.Yes, false);
            foreach (BugTrackerWrapper wrapper in BugTrackersFactory.Current.ProviderCollection)
            {
                if (wrapper.ShouldSubmit)
                {
                    currentProviderComboBox.SelectedItem = wrapper.Name;
                    break;
                }
            }
        }

        public override System.Windows.Forms.DialogResult[] GetButtons()
        {
            return new System.Windows.Forms.DialogResult[]
            {
                System.Windows.Forms.DialogResult.Yes,
                System.Windows.Forms.DialogResult.Cancel
            };
        }

        /// <summary>
        /// Only Submit gets custom text; every other button gets an empty string.
        /// </summary>
        public override string OverrideButtonText(System.Windows.Forms.DialogResult button)
        {
            if (button == System.Windows.Forms.DialogResult.Yes)
            {
                return "Submit";
            }
            return string.Empty;
        }


        #endregion

        /// <summary>
        /// Runs after AddBug finishes. An exception thrown inside AddBug arrives as e.Error and is
        /// traced and shown, and the window closes whether or not the submission succeeded.
        /// </summary>
        void AddingBugComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            busyIndicator.IsBusy = false;
            if (e.Error != null)
            {
                TraceInfo.TestStudio.ReportException(e.Error, "Unable to submit the bug!");
                MessageBoxes.ShowErrorDialog("Unable to submit the bug! Error: " + e.Error.Message);
            }
            Window window = this.ParentOfType<Window>();
            window.Close();
        }

        /// <summary>
        /// Runs on the worker thread. Every read of a control goes through Dispatcher.Invoke
        /// because WPF controls belong to the UI thread, and the attachment files are written to
        /// the temp folder before the tracker is called.
        /// </summary>
        void AddBug(object sender, DoWorkEventArgs e)
        {
            string attachmentPath;
            _bug = new Bug();
            bool shouldAttachError = false;

            // Copies the title, the description and the attach checkbox in one UI-thread call;
            // shouldAttachError then gates every attachment below.
            Dispatcher.Invoke(new Action(() =>
            {
                _bug.Title = textBoxTitle.Text;
                _bug.Description = textBoxDescription.Text;
                shouldAttachError = checkBoxAttachError.IsChecked.Value;
            }));

            // Add screenshot attachment

            if (_bitmap != null && shouldAttachError)
            {
                // A random file name in the temp folder keeps repeated submissions from
                // overwriting each other's screenshot.
                string bmpAttachPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
                _bitmap.Save(bmpAttachPath, ImageFormat.Png);
                _bug.Attachments.Add(new BugAttachment(bmpAttachPath));
            }

            // Add failure details as attachment when the test result has an exception
            if (_testResult != null && _exception != null && shouldAttachError)
            {
                // This export is marshalled to the UI thread, unlike the step-result export below,
                // and the path it reports becomes the attachment.
                Dispatcher.Invoke(new Action(() =>
                {
                    ExecutionUtils.ExportFailureDetailsToFile(_testResult, _exception, _step, Path.GetTempPath(),
                        out attachmentPath);
                    _bug.Attachments.Add(new BugAttachment(attachmentPath));
                }));
            }

            if (_testResult != null && _stepResult == null && _submitByStepResult)
            {
                _stepResult = _testResult.StepResults.LastOrDefault();
            }

            // Add step failure details to the bug attachment
            if (_stepResult != null && shouldAttachError && _submitByStepResult)
            {
                ExecutionUtils.ExportFailureDetailsToFile(
                    _stepResult,
                    _stepResult.Exception,
                    _step,
                    Path.GetTempPath(),
                    out attachmentPath);
                _bug.Attachments.Add(new BugAttachment(attachmentPath));
            }

            // The tracker lookup reads the combo box, hence the dispatcher call. With no match
            // nothing is submitted and no message is shown.
            IBugTracker tracker = null;
            Dispatcher.Invoke(new Action(() =>
            {
                tracker = BugTracker;
            }));

            if (tracker != null)
            {
                // Success is judged by the tracker's ErrorMessage after submission, not by the
                // returned id; in both cases the message is shown and traced.
                string bugId = tracker.SubmitBug(_bug);
                string error = tracker.ErrorMessage;
                string message;

                if (string.IsNullOrEmpty(error))
                {
                    message = string.Format("Bug #{0}: {1}. submitted to {2}.", bugId, _bug.Title, tracker.Name);
                    MessageBoxes.ShowTopDialog(message,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                }
                else
                {
                    message = string.Format("Unable to submit bug to {0}. Error: {1}.", tracker.Name, error);
                    MessageBoxes.ShowTopDialog(message,
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Error);
                }

                TraceInfo.BugTracking.WriteLine(message);
            }
        }
    }
}

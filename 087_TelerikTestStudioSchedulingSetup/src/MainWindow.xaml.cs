/*
 * Runs the setup steps inside a Telerik RadWindow. On initialization it gets a configuration
 * service proxy from the URL in the app config and picks which step to put in the host element. If
 * the service channel is not open, the database step is shown disabled. If a database already
 * exists, a confirm dialog lets the user create a new one or go to SMTP settings. The database
 * step's DatabaseCreated event leads to the SMTP step, and its SettingsConfigured event closes
 * this window, which the hosting window turns into process exit.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using Telerik.Windows.Controls;
using Telerik.TestStudio.Scheduling.WindowsService.Services;

namespace Telerik.TestStudio.Scheduling.Setup
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : RadWindow
    {
        /// <summary>
        /// Proxy to the configuration service, set in OnInitialized and used here only to ask
        /// whether the database exists.
        /// </summary>
        IConfigurationService _controller;

        public MainWindow()
        {
            // Runs before the XAML loads, and any failure is swallowed so the window still opens.
            SetChromeFlag();
            this.InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            try
            {
                base.OnInitialized(e);

                // A missing ConfigServiceUrl setting makes GetConfigServiceUrl throw, which lands
                // in the catch below and leaves no step shown.
                _controller = Communicator.ConfigurationService(this.GetConfigServiceUrl());

                if (!Communicator.IsConfigServiceChannelOpen)
                {
                    // With no open channel the database step is shown but disabled, and the
                    // existence check below is skipped.
                    this.LaunchDBCreatorDialog(true);
                    return;
                }

                if (_controller.IsDataBaseCreated())
                {
                    DialogParameters parameters = new DialogParameters();
                    parameters.Content = "The Scheduling database is already configured. Create a new database?";
                    parameters.Owner = this.host;
                    parameters.OkButtonContent = "Create New";
                    parameters.CancelButtonContent = "Load Current Settings";
                    parameters.Closed = (object sender1, WindowClosedEventArgs args) =>
                    {
                        // Only a DialogResult of true (Create New) opens the database step. False
                        // from Load Current Settings and null from dismissing the dialog both lead
                        // to the SMTP settings.
                        if (args.DialogResult.GetValueOrDefault() && args.DialogResult.HasValue)
                        {
                            this.LaunchDBCreatorDialog(false);
                        }
                        else
                        {
                            this.LaunchSmtpConfigurator();
                        }
                    };

                    // The next step is chosen only in the Closed callback above, not after this
                    // call.
                    RadWindow.Confirm(parameters);
                }
                else
                {
                    this.LaunchDBCreatorDialog(false);
                }
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("MainWindow OnInitialized exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        protected override void OnActivated(EventArgs args)
        {
            base.OnActivated(args);
            
            // Runs on every activation, so the outer window's title, icon and taskbar entry are
            // set again each time.
            this.ShowInTaskBar();
        }

        private void ShowInTaskBar()
        {
            try
            {
                // The RadWindow sits inside a WPF Window. Header must be a TextBlock and Icon an
                // Image, or the cast throws and the error is only logged.
                var win = this.ParentOfType<Window>();
                win.Title = ((TextBlock)Header).Text;
                win.ShowInTaskbar = true;
                win.Icon = ((Image) Icon).Source;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("MainWindow ShowInTaskBar exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }
        #region LaunchDBCreator, LaunchSmtpConfigurator
        private void LaunchDBCreatorDialog(bool inErrorState)
        {
            try
            {
                // The control creates the database through the communicator's configuration proxy, which is
                // _controller.
                DbConnectionStringBuilder control = new DbConnectionStringBuilder();
                // With inErrorState true the control is still shown in the host but cannot be
                // used.
                control.IsEnabled = !inErrorState;
                control.DatabaseCreated += new EventHandler<EventArgs>(control_DatabaseCreated);

                // Replacing the host content drops the previous step, and the window takes the
                // height of the new control.
                this.host.Content = control;
                this.Height = control.Height;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("MainWindow LaunchDBCreatorDialog exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        private void LaunchSmtpConfigurator()
        {
            try
            {
                var smtpControl = new SMTPSettingsControl();
                // The controller is set up before the event is hooked and the control is placed in
                // the host.
                smtpControl.InitializeController();
                smtpControl.SettingsConfigured += new EventHandler<EventArgs>(control_SettingsConfigured);

                this.host.Content = smtpControl;
                this.Height = smtpControl.Height;
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("MainWindow LaunchSmtpConfigurator exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }
        #endregion

        #region Handle Launched Dialogs' Events
        private void control_DatabaseCreated(object sender, EventArgs e)
        {
            this.LaunchSmtpConfigurator();
        }

        private void control_SettingsConfigured(object sender, EventArgs e)
        {
            try
            {
                // Closing raises Closed, which HostWindow handles by closing all windows and
                // ending the process.
                this.Close();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("MainWindow control_SettingsConfigured exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }
        #endregion

        private string GetConfigServiceUrl()
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Reads the executable's own config file. Settings returns null for a missing key, so
            // reading Value then throws.
            return config.AppSettings.Settings["ConfigServiceUrl"].Value;
        }

        private void SetChromeFlag()
        {
            try
            {
                InstalledBrowsers.OverrideChromeCheck();
            }
            catch
            {
            }
        }
    }
}

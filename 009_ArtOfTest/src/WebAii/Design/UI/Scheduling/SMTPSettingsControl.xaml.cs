/*
 * Shows and edits the scheduling settings of the local machine: service URL, runner interval, root
 * and results folders, SMTP settings and machine registration. InitializeController must run after
 * construction to load the current values from Communicator.ConfigProxy into the text boxes, the
 * interval property and the register button captions. The registration state lives in
 * isMachineRegistered, which decides whether the register button registers or unregisters, and it
 * changes only when the proxy reports success. The Done and shut-down buttons both end by raising
 * SettingsConfigured; Done first writes the interval back in milliseconds and starts the client
 * application.
 */
namespace ArtOfTest.WebAii.Design.UI.Scheduling
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;

    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Execution.Scheduling;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.UI;

    /// <summary>
    /// Setup SMTP settings control.
    /// </summary>
    public partial class SMTPSettingsControl : UserControl, INotifyPropertyChanged
    {
        #region Privates

        /// <summary>
        /// Nested SMTP editor, created once in the constructor and hosted as the SmtpDropDown
        /// content; this control's InitializeController calls its own InitializeController.
        /// </summary>
        private SMTPSettingsContainer _smtpContainer;
        /// <summary>
        /// Read from the proxy in InitializeController and updated after a successful register or
        /// unregister; btnRegister_Click branches on it.
        /// </summary>
        private bool isMachineRegistered;
        /// <summary>
        /// Runner interval in minutes, backing RunnerTickMinutes; btnDone_Click multiplies it by
        /// 60000 before storing it, so 5 minutes is saved as 300000.
        /// </summary>
        private double _timerTickMinutes;

        #endregion

        #region Events

        /// <summary>
        /// Setup event handler.
        /// </summary>
        public event EventHandler<EventArgs> SettingsConfigured;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public SMTPSettingsControl()
        {
            InitializeComponent();
            // Making the control its own DataContext lets the XAML bind to RunnerTickMinutes,
            // whose changes are announced through INotifyPropertyChanged.
            this.DataContext = this;
            this._smtpContainer = new SMTPSettingsContainer();
            this.SmtpDropDown.Content = this._smtpContainer;

            // Collapses the SMTP drop-down whenever the nested container reports that its settings
            // were saved.
            _smtpContainer.SmtpSaved += (x, y) =>
                                            {
                                                SmtpDropDown.IsExpanded = false;
                                            };
        }

        #endregion

        /// <summary>
        /// Raises the SettingsConfigured event.
        /// </summary>
        internal void OnSettingsConfigured()
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a null invocation.
            EventHandler<EventArgs> handler = SettingsConfigured;
            if(handler != null)
            {
                handler(this, new EventArgs());
            }
        }


        #region Properties

        /// <summary>
        /// Set the runner minutes between two consecutive checks for test queue.
        /// </summary>
        public double RunnerTickMinutes
        {
            get
            {
                return this._timerTickMinutes;
            }

            set
            {
                // Any value below 1, including 0 and negatives, throws and leaves the field
                // unchanged; 1 itself is accepted.
                if (value < 1)
                {
                    throw new Exception("The timer minimum tick period is 1 minute!");
                }

                _timerTickMinutes = value;
                OnNotifyPropertyChanged("RunnerTickMinutes");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Initializes the scheduling settings shown by this control.
        /// </summary>
        public void InitializeController()
        {
            // The registration flag must be read before SetDefaultValues, which uses it to choose
            // the register or unregister captions.
            this.tbServiceUrl.Text = Communicator.ConfigProxy.GetServiceUrl();

            this.isMachineRegistered = Communicator.ConfigProxy.IsCurrentMachineRegistered();

            this.resultsFolderSelector.MainLabel = "Select results data output folder: ";
            
            this.SetDefaultValues();

            this._smtpContainer.InitializeController();
        }

        private void SetDefaultValues()
        {
            // Converts the stored interval from milliseconds to minutes, e.g. 300000 / 60000 = 5.
            // It writes the field directly, so the setter's minimum check is not applied here; the
            // numeric box, bound since the constructor, is told of the loaded value.
            this._timerTickMinutes = Communicator.ConfigProxy.GetTimerEllapsedValue() / 60000;
            OnNotifyPropertyChanged("RunnerTickMinutes");
            
            // The root folder box is read back by RegisterCurrentMachine, so whatever is loaded or
            // typed here is what gets saved on registration.
            this.ofs.tbRootFolder.Text = Communicator.ConfigProxy.GetRootFolder();

            this.resultsFolderSelector.tbRootFolder.Text = Communicator.ConfigProxy.GetRunResultsFolder();

            if (this.isMachineRegistered)
            {
                this.SetMachineRegisteredState();
            }
            else
            {
                this.SetMachineNotRegisteredState();
            }
        }

        /// <summary>
        /// Captions for the unregistered state, so the button offers registration; applied on load
        /// and after a successful unregister.
        /// </summary>
        private void SetMachineNotRegisteredState()
        {
            this.RegisterDropDown.Header = "Register the Local Machine";
            this.btnRegister.Content = "Register";
        }

        /// <summary>
        /// Captions for the registered state, applied on load and after a successful registration,
        /// so the same button now unregisters.
        /// </summary>
        private void SetMachineRegisteredState()
        {
            this.RegisterDropDown.Header = "Unregister the Local Machine";
            this.btnRegister.Content = "Unregister";
        }

        private void btnDone_Click(object sender, RoutedEventArgs e)
        {
            // Converts minutes back to milliseconds for storage, e.g. 2.5 minutes becomes 150000.
            Communicator.ConfigProxy.SetTimerEllapsedValue(this._timerTickMinutes * 60000);

            // The client application is started before SettingsConfigured is raised, so an
            // exception from starting it skips the event.
            this.LaunchClientApp();

            OnSettingsConfigured();
        }

        private void btnCopyUrl_Click(object sender, RoutedEventArgs e)
        {
            ClipboardWrapper.SetText(this.tbServiceUrl.Text);
        }

        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both helpers show their own error dialogs and catch their own exceptions, so the
                // drop-down is collapsed after every attempt, whatever the outcome.
                if (this.isMachineRegistered)
                {
                    this.UnregisterCurrentMachine();
                }
                else
                {
                    this.RegisterCurrentMachine();
                }

                this.RegisterDropDown.IsExpanded = false;
            }
            catch(Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to register machine: " + ex.Message);
            }
        }

        /// <summary>
        /// Saves the root folder and then the server URL, stopping at the first step the proxy
        /// rejects, and only then asks the proxy to register the machine description from
        /// MachineInfoResolver. The flag and captions change only when that registration succeeds.
        /// </summary>
        private bool RegisterCurrentMachine()
        {
            try
            {
                string error;
                if (!Communicator.ConfigProxy.SetRootFolder(this.ofs.tbRootFolder.Text, out error))
                {
                    MessageBoxes.ShowErrorDialog("Unable to set the root folder. Error: " + error);
                    return true;
                }
                if (!Communicator.ConfigProxy.SetSchedulingServerUrl(this.tbServiceUrl.Text))
                {
                    MessageBoxes.ShowErrorDialog("Unable to connect to server!");
                    return true;
                }

                Machine currentMachine = MachineInfoResolver.MachineInstance;

                // The entered URL is written onto the machine description, so the address sent
                // with the registration matches the one just saved as the scheduling server URL.
                currentMachine.ServiceUri = this.tbServiceUrl.Text;

                if (Communicator.ConfigProxy.RegisterCurrentMachine(out error, currentMachine))
                {
                    MessageBox.Show("The machine has been registered successfully!");
                    this.isMachineRegistered = true;
                    this.SetMachineRegisteredState();
                    return true;
                }
                else
                {
                    MessageBoxes.ShowErrorDialog("Unable to register machine! Error: " + error);
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBoxes.ShowErrorDialog("Unable to register machine due to error: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Sends the current machine description to the proxy for removal; on success the flag is
        /// cleared and the captions switch back to Register, while on failure or an exception an
        /// error dialog is shown and the state stays as it was.
        /// </summary>
        private bool UnregisterCurrentMachine()
        {
            try
            {
                string error;
                if (Communicator.ConfigProxy.UnregisterMachine(out error, MachineInfoResolver.MachineInstance))
                {
                    MessageBox.Show("The machine is unregistered successfully!");
                    this.isMachineRegistered = false;
                    this.SetMachineNotRegisteredState();
                    return true;
                }
                else
                {
                    MessageBoxes.ShowErrorDialog("Unable to unregister machine! Error: " + error);
                    return false;
                }
            }
            catch (Exception e)
            {
                MessageBoxes.ShowErrorDialog("Unable to unregister machine due to error: " + e.Message);
                return false;
            }
        }

        private void btnSetUrl_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saves the URL typed in the box; the confirmation appears only if the proxy call
                // does not throw.
                Communicator.ConfigProxy.SetServiceUrl(this.tbServiceUrl.Text);
                MessageBox.Show("The new URL has been set!");
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to set service URL: " + ex.Message);
            }
        }

        private void btnResetDefaultUrl_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed event handled stops it from bubbling to parent elements.
            e.Handled = true;
            
            MessageBoxResult result = MessageBox.Show(
                "This action will reset the Service URL to its default value.", 
                "Are your sure?",
                MessageBoxButton.YesNo, 
                MessageBoxImage.Exclamation);

            if (result == MessageBoxResult.Yes)
            {
                // Both the stored setting and the text box receive the default, keeping the
                // displayed URL in step with the saved one; answering No changes nothing.
                Communicator.ConfigProxy.SetServiceUrl(
                    ArtOfTest.WebAii.Design.Execution.Scheduling.Communicator.DefaultServiceUrl);
                this.tbServiceUrl.Text =
                    ArtOfTest.WebAii.Design.Execution.Scheduling.Communicator.DefaultServiceUrl;
            }
        }

        private void LaunchClientApp()
        {
            // The client executable is looked up in the process's current working directory, which
            // is not necessarily the folder of this assembly.
            string clientApp = Path.Combine(Environment.CurrentDirectory,
                            "Telerik.TestStudio.Scheduling.Client.exe");
            Process.Start(clientApp);
            
            // Blocks the calling UI thread for 200 ms after starting the process, before
            // btnDone_Click goes on to raise SettingsConfigured.
            Thread.Sleep(200);
        }

        private void btnShutDown_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // After the server is shut down, SettingsConfigured is raised just as after Done;
                // if the shutdown throws, only an error dialog is shown and the event is not
                // raised.
                Communicator.ConfigProxy.ShutDownServer();
            
                MessageBox.Show("The settings are removed! Start the server setup or the client application to " +
                        "register again.");

                this.OnSettingsConfigured();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog("Unable to shut down the server due to error: " + ex.Message);
            }
        }

        /// <summary>
        /// The shut-down button is hidden while the register drop-down is open and shown again when
        /// the drop-down collapses.
        /// </summary>
        private void registerExpander_Expanded(object sender, RoutedEventArgs e)
        {
            this.btnShutDown.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void registerExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            this.btnShutDown.Visibility = System.Windows.Visibility.Visible;
        }

        private void setResultFolderButn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A false result and an exception both end in a message box with the same error
                // title, the exception case adding the exception text.
                if (Communicator.ConfigProxy.SetRunResultsFolder(this.resultsFolderSelector.tbRootFolder.Text))
                {
                    MessageBox.Show("Results Folder successfully set!");
                }
                else
                {
                    MessageBox.Show("Results Folder set failed!", "Result Folder set error!",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Results Folder set failed: " + ex.Message, "Result Folder set error!",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }


        #region INotifyPropertyChanged Members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called after a property value is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property.</param>
        private void OnNotifyPropertyChanged(string propertyName)
        {
            // Called from the RunnerTickMinutes setter and from SetDefaultValues; when nothing has
            // subscribed, no event is raised.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this,
                    new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion INotifyPropertyChanged Members

        #endregion Methods
    }
}

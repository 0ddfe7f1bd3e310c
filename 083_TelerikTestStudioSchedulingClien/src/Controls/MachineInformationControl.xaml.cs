/*
 * Shows this machine's standing with the scheduling service: whether the service is reachable,
 * whether the machine is registered, whether a test is running, the auto-start registry entry and
 * the app version. On initialization a BackgroundWorker connects to the configuration service,
 * reads the registration state and pushes it to the UI through Dispatcher.Invoke. If that check
 * finds the channel open, it starts a 30-second timer that polls the heartbeat and refreshes the
 * same controls. The busy flag follows IEController.Controller: TestRunArgs sets it, and
 * TestRunResults or Reinitiated clears it. The register button toggles between registering through
 * ConnectDialog and unregistering through configProxy, and isRegistered decides which.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Telerik.Windows.Controls;
using Microsoft.Win32;
using System.ComponentModel;
using Telerik.TestStudio.Scheduling.WindowsService.Services;
using System.Diagnostics;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using System.Configuration;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design;
using System.Timers;
using ArtOfTest.Common.Design.UI;


namespace Telerik.TestStudio.Scheduling.ClientMachine.Controls
{
    /// <summary>
    /// Interaction logic for ClientMachineInformationControl.xaml
    /// </summary>
    public partial class MachineInformationControl : UserControl
    {
        #region Private Members

        /// <summary>
        /// Values under this HKLM Run key are launched by Windows at logon, so the presence of the
        /// "WebUITestClient" value is what the auto-start check box reflects.
        /// </summary>
        const string regKey = @"Software\Microsoft\Windows\CurrentVersion\Run";

        /// <summary>
        /// Null means no connection attempt has started yet. It becomes true when AttemptToConnect
        /// begins connecting, and false if CheckConnectionState caught an exception.
        /// </summary>
        private bool? checkConnections = null;
        private bool isUpdate = false;
        /// <summary>
        /// Chooses the branch in registerButton_Click, and only EnableRegisterButton and
        /// EnableUnRegisterButton change it.
        /// </summary>
        private bool isRegistered = false;

        /// <summary>
        /// Handed to ConnectDialog; it comes from a separate ConfigurationService call made after
        /// the retry loop in WaitToConnect.
        /// </summary>
        private IConfigurationService controller;
        /// <summary>
        /// Used for every status and unregister call (IsCurrentMachineRegistered, HeartBeat,
        /// GetIsServerContext, UnregisterMachine), from the worker, timer and UI threads alike.
        /// </summary>
        private IConfigurationService configProxy;

        private BackgroundWorker worker;
        private Timer timer;

        #endregion

        #region Constructors
        public MachineInformationControl()
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
            // timer_Elapsed reaches the UI only through the Dispatcher; it is started only in
            // AttemptToConnect.
            timer = new Timer(30000); // will run every 30 seconds
            worker = new BackgroundWorker();
            InitializeComponent();
            // These events are handled through Dispatcher.Invoke, so they update the UI correctly
            // even when raised from another thread.
            IEController.Controller.PropertyChanged += new PropertyChangedEventHandler(Controller_PropertyChanged);
            IEController.Controller.Reinitiated += new EventHandler(Controller_Reinitiated);
            // Must follow InitializeComponent, because SetVersion uses the XAML text of
            // versionLabel as its format string.
            SetVersion();
        }

        void Controller_Reinitiated(object sender, EventArgs e)
        {
            Trace.WriteLine("Controller_Reinitiated Event. Reset Busy state!");
            // Invoke blocks the raising thread until ResetBusy has run on the UI thread.
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ResetBusy));
        }

        protected override void OnInitialized(EventArgs e)
        {
            try
            {
                base.OnInitialized(e);
                // Setting IsChecked here raises startCB_Checked, but its IsPressed guard keeps it
                // from rewriting the registry.
                CheckCurrentAutoStartState();
                // The button stays disabled until the worker learns the registration state.
                registerButton.IsEnabled = false;
                connectLabel.Visibility = Visibility.Visible;

                worker.DoWork += new DoWorkEventHandler(this.AttemptToConnect);
                // The work runs off the UI thread because WaitToConnect can sleep for 10 s per
                // attempt.
                worker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MachineInformationControl OnInitialized exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        private void AttemptToConnect(object sender, DoWorkEventArgs e)
        {
            // Only the first run connects; checkConnections is set before the attempt, so a later
            // run skips straight to the channel check.
            if (!checkConnections.HasValue)
            {
                checkConnections = true;
                CheckConnectionState();
            }

            //If we have a non-null configProxy here, this is because the CheckConnectionState has already established a connection for us.

            if (!Communicator.IsConfigServiceChannelOpen)
            {
                // not connected -> disable button            
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                {
                    // The channel is closed, so the user cannot register or unregister and the
                    // warning replaces the connecting label.
                    registerButton.IsEnabled = false;
                    warningLabel.Visibility = Visibility.Visible;
                    connectLabel.Visibility = Visibility.Collapsed;
                }));
                // Returning here means the timer is never started, so no heartbeat polling happens
                // after a failed initial connection.
                return;
            }

            //else check if the machine is already registered and update the UI
            if (!configProxy.IsCurrentMachineRegistered())
            {
                // EnableRegisterButton touches UI elements, so it has to be marshalled to the UI
                // thread.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(EnableRegisterButton));
            }
            else
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(EnableUnRegisterButton));
            }

            // AutoReset defaults to true, so Elapsed repeats every 30 s from here on.
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        /// <summary>
        /// Runs on a thread-pool thread; the heartbeat call happens there, and ConnectedToService
        /// moves the UI changes onto the dispatcher.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            //on each 30 seconds, it checks the heart beat!!!
            ConnectedToService(CheckHeartBeat());
        }

        /// <summary>
        /// Switches the button to unregister mode. Must run on the UI thread, either from a click
        /// handler or through Dispatcher.Invoke.
        /// </summary>
        private void EnableUnRegisterButton()
        {
            isRegisteredTB.Text = "Yes";
            registerButton.IsEnabled = true;
            registerButton.Content = "UnRegister";
            isRegistered = true;
        }

        /// <summary>
        /// Switches the button to register mode; it is also the state shown after any unregister
        /// attempt that returns.
        /// </summary>
        private void EnableRegisterButton()
        {
            isRegisteredTB.Text = "No ";
            registerButton.IsEnabled = true;
            registerButton.Content = "Register";
            isRegistered = false;
        }

        /// <summary>
        /// Any exception from WaitToConnect sets checkConnections to false. The finally block hides
        /// the connecting label whether or not a connection was made.
        /// </summary>
        private void CheckConnectionState()
        {
            try
            {
                WaitToConnect();
            }
            catch (Exception ex)
            {
                checkConnections = false;
                Trace.WriteLine("MachineInformationControl CheckConnectionState exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
            finally
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                {
                    connectLabel.Visibility = Visibility.Collapsed;
                }));
            }
        }

        /// <summary>
        /// Tries up to 10 times while the channel is closed, sleeping 10 s after each null proxy,
        /// so at most about 100 s in all. An exception also waits 10 s before the next attempt.
        /// configProxy can stay null if no attempt returned a proxy.
        /// </summary>
        private void WaitToConnect()
        {
            int attempted = 10;

            IConfigurationService proxy = null;

            // If the channel is already open on entry, no attempt runs and proxy stays null.
            while (!Communicator.IsConfigServiceChannelOpen)
            {
                if (attempted == 0)
                {
                    break;
                }
                attempted--;

                try
                {
                    proxy = Communicator.ConfigurationService(GetConfigServiceURL());
                    if (proxy == null)
                    {
                        System.Threading.Thread.Sleep(10000);
                    }
                    else
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("MachineInformationControl WaitToConnect exception: " + ex.Message);
                    System.Threading.Thread.Sleep(10000);
                }
            }

            configProxy = proxy;

            // Runs after the loop whatever its outcome, and outside its try, so an exception here
            // goes up to CheckConnectionState.
            controller = Communicator.ConfigurationService(GetConfigServiceURL());
        }

        /// <summary>
        /// Gets the config service URL through which this client can send / receive data from the server
        /// </summary>
        /// <returns></returns>
        private string GetConfigServiceURL()
        {
            // Reads the exe's configuration file on every call; the "ConfigServiceUrl" key has to
            // be present in appSettings.
            Configuration scheduler = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            return scheduler.AppSettings.Settings["ConfigServiceUrl"].Value;
        }

        private void Controller_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // The two checks are independent; a run starts busy when TestRunArgs changes and
                // ends when TestRunResults changes.
                if (e.PropertyName == "TestRunArgs")
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(SetBusy));
                }
                if (e.PropertyName == "TestRunResults")
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(ResetBusy));
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MachineInformationControl Controller_PropertyChanged exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Writes the busy text and logs it; callers invoke it on the UI thread.
        /// </summary>
        private void SetBusy()
        {
            try
            {
                busyTB.Text = "Yes";
                Trace.WriteLine("Set Busy!");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MachineInformationControl SetBusy exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Also called from Controller_Reinitiated, so a controller restart clears a busy state
        /// that no TestRunResults event ended.
        /// </summary>
        private void ResetBusy()
        {
            try
            {
                busyTB.Text = "No";
                Trace.WriteLine("Set Not Busy!");
            }
            catch (Exception ex)
            {
                Trace.WriteLine("MachineInformationControl ResetBusy exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        #endregion

        #region Events

        private void registerButton_Click(object sender, RoutedEventArgs e)
        {
            if (!isRegistered)
            {
                // The dialog gets controller, while the queries that follow use configProxy.
                ConnectDialog dlg = new ConnectDialog(controller);
                // ParentOfType walks up the visual tree, so the dialog is owned by the RadWindow
                // that hosts this control.
                dlg.Owner = this.ParentOfType<RadWindow>();

                // modify the UI for client
                if (configProxy.GetIsServerContext())
                {
                    // Only when the service reports a server context is the dialog switched into
                    // its server layout.
                    dlg.SetServerContext();
                }
                dlg.ShowDialog();
                // DialogResult is nullable; only an explicit true counts as a successful
                // registration.
                if (dlg.DialogResult != null && (bool)dlg.DialogResult)
                {
                    isRegisteredTB.Text = "Yes";
                    EnableUnRegisterButton();
                }
            }
            else //unregister
            {
                // CheckHeartBeat also returns false when the call throws, so an unreachable
                // service stops here.
                if (!CheckHeartBeat())
                {
                    MessageBox.Show("Telerik Test Studio Scheduling Service is not responding!", "Error...",
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    return; //no need to proceed any further or unregister anything
                }
                // Starts as false and is set only by the Closed callback below, so anything other
                // than an explicit true skips the manual reconnect.
                bool? result = false;
                if (!configProxy.IsClientConnectedToServer())
                {
                    RadWindow.Confirm(new DialogParameters
                    {
                        OkButtonContent = "Reconnect",
                        Content = " Unable to connect to Scheduling Server! \r\n Either the Server is "
                        + "not working or its URL has been changed. \r\n Reconnect manually? \r\n",
                        Owner = this,
                        Closed = (x, y) => result = y.DialogResult
                     }
                    );

                    if ((result).HasValue && (bool)result)
                    {
                        // unregister manually the current machine
                        ConnectDialog dlg = new ConnectDialog(controller);
                        // Reuses ConnectDialog in its find-server layout, so the user can point
                        // the client at the server again before unregistering.
                        dlg.SetFindServerContext();
                        dlg.Header = "Connect to Scheduling Server";

                        dlg.ShowDialog();
                        // Unregistration goes ahead only if the reconnect dialog closed with true.
                        if (dlg.DialogResult != null && (bool)dlg.DialogResult)
                        {
                            //alright, after successfully conencted, carry on with the unregistration.
                            UnregisterMachine();
                        }
                    }
                }
                else
                {
                    // The server is reachable, so the machine is unregistered straight away.
                    UnregisterMachine();
                }
            }
        }

        /// <summary>
        /// This operation should check if the communication is open with the scheduling service as described here:
        /// http://msdn.microsoft.com/en-us/library/ff384246.aspx.
        /// </summary>
        /// <returns></returns>
        private bool CheckHeartBeat()
        {
            try
            {
                // Any exception, including one from an unusable proxy, is reported as a missing
                // heartbeat.
                return configProxy.HeartBeat();
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void UnregisterMachine()
        {
            try
            {
                string resultMessage; //by reference
                // MachineInfoResolver.MachineInstance identifies this machine to the service, and
                // resultMessage carries the reason when the call returns false.
                bool result = configProxy.UnregisterMachine(out resultMessage, MachineInfoResolver.MachineInstance);
                if (result)
                {
                    MessageBox.Show("The Machine was succesfully Unregistered!");
                    EnableRegisterButton();
                }
                else
                {
                    MessageBox.Show("Unable to Unregister machine server is not connected! Error: " + resultMessage);
                    // Both success and failure put the button back into register mode.
                    EnableRegisterButton();
                }
            }
            catch (Exception ex)
            {
                // An exception leaves the button state unchanged.
                MessageBoxes.ShowErrorDialog("Error thrown unregistering the machine: " + ex.Message);
            }
        }

        /// <summary>
        /// Called from the timer thread, so all UI work is wrapped in Dispatcher.Invoke. When
        /// connected, IsCurrentMachineRegistered runs inside that delegate and therefore on the UI
        /// thread.
        /// </summary>
        private void ConnectedToService(bool isConnected)
        {
            if (!isConnected)
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                {
                    registerButton.IsEnabled = false;
                    warningLabel.Visibility = Visibility.Visible;
                    connectLabel.Visibility = Visibility.Collapsed;
                }));
            }
            else // connected
            {
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new Action(delegate()
                {
                    registerButton.IsEnabled = true;
                    warningLabel.Visibility = Visibility.Collapsed;
                    connectLabel.Visibility = Visibility.Collapsed;
                    if (configProxy.IsCurrentMachineRegistered())
                    {
                        EnableUnRegisterButton();
                    }
                    else
                    {
                        EnableRegisterButton();
                    }
                }));
            }
        }

        #endregion

        #region RegistryMethods

        private void startCB_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // IsPressed is false for programmatic changes, such as the IsChecked assignment in
                // CheckCurrentAutoStartState, so only user clicks write the registry.
                if (!((CheckBox)sender).IsPressed)
                {
                    return;
                }

                // Writing under HKLM needs rights the process may lack; any failure, including a
                // missing key, ends in the error dialog.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(regKey, true);
                // The path depends on the working directory. For example, working directory C:\App
                // with assembly name Client gives C:\App\Client.exe.
                string rootPath = System.IO.Path.Combine(Environment.CurrentDirectory, System.Reflection.Assembly.GetExecutingAssembly().GetName().Name);
                rk.SetValue("WebUITestClient", rootPath + ".exe", RegistryValueKind.String);
                rk.Close();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(ex.Message);
            }
        }

        private void startCB_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!((CheckBox)sender).IsPressed)
                {
                    return;
                }

                RegistryKey rk = Registry.LocalMachine.OpenSubKey(regKey, true);
                // Deleting a value that is not there throws; that error also goes to the error
                // dialog.
                rk.DeleteValue("WebUITestClient");
                rk.Close();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(ex.Message);
            }
        }

        private void CheckCurrentAutoStartState()
        {
            // check current registration !
            try
            {
                // Opened read-only; only whether the value exists is checked, not the path it
                // holds.
                RegistryKey rk = Registry.LocalMachine.OpenSubKey(regKey, false);
                object key = rk.GetValue("WebUITestClient");
                if (key != null)
                {
                    // The box is only ever checked here, never cleared, so its unchecked default
                    // comes from the XAML.
                    startCB.IsChecked = true;
                }
                rk.Close();
            }
            catch (Exception ex)
            {
                MessageBoxes.ShowErrorDialog(ex.Message);
            }
        }

        private void SetVersion()
        {
            try
            {
                var assembly = System.Reflection.Assembly.GetExecutingAssembly();
                versionLabel.Text = string.Format(versionLabel.Text, assembly.GetName().Version.ToString());
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message + ex.StackTrace);
            }
        }

        #endregion

        private void exportBtn_Click(object sender, RoutedEventArgs e)
        {
            // Export and import are delegated entirely to ConfigMigrator.
            ConfigMigrator.ExportConfig();
        }

        private void importBtn_Click(object sender, RoutedEventArgs e)
        {
            ConfigMigrator.ImportConfig();
        }
    }
}

/*
 * Startup host window that gates and launches the client UI. The constructor stops when the
 * process lacks administrator rights or when another process with the same name exists. It then
 * waits for the TestStudioSchedulingService Windows service to reach Running and sets up Trace
 * output before building its components. OnInitialized opens MainWindow. Closing MainWindow closes
 * every window and exits the process, and minimizing it hides this host from the taskbar. The wait
 * time and the tracing mode come from the WaitForService and Tracing appSettings keys.
 */
using System;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using System.Security.Principal;
using System.ServiceProcess;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.Configuration;
using System.IO;

namespace Telerik.TestStudio.Scheduling.ClientMachine
{
    public partial class HostWindow : Window
    {
        public HostWindow()
        {
            // mw_Closed ends in Environment.Exit(0), so failing either check terminates the
            // process with exit code 0.
            if (!CheckForAdminRights())
            {
                MessageBox.Show("The Execution Server must be run with Administrative privileges!",
                    "Error ...", 
                    MessageBoxButton.OK,
                    MessageBoxImage.Stop);
                mw_Closed(null, null);
                return;
            }
            
            if (CheckForServerApp())
            {
                MessageBox.Show("Contoso Test Studio Client application is already running!",
                   "Error ...",
                   MessageBoxButton.OK,
                   MessageBoxImage.Asterisk);

                // We need to close this instance
                mw_Closed(null, null);
                return;
            }

            // The wait happens before InitializeComponent, so the window and MainWindow are built
            // only after the service is running or the retries run out.
            WaitForService(GetWaitTime());
            // Trace listeners are attached before the UI is built, so output from the windows
            // created in OnInitialized reaches them.
            InitializeLog();
			InitializeComponent();
		}

        protected override void OnInitialized(EventArgs e)
        {
            // Call Base Class Implementation
            base.OnInitialized(e);

            // Display main window
            MainWindow mainWindow = new MainWindow();
            // Closing the main window ends the whole application, not just that window.
            mainWindow.Closed += new EventHandler<Telerik.Windows.Controls.WindowClosedEventArgs>(mw_Closed);
            mainWindow.WindowStateChanged += new EventHandler(mw_WindowStateChanged);
            mainWindow.Show();
        }

        /// <summary>
        /// Checks if the application has Admin rights
        /// </summary>
        private bool CheckForAdminRights()
        {
            // Any exception while querying the identity counts as not elevated. Under UAC,
            // IsInRole(Administrator) is true only for an elevated token.
            bool isElevated = false;
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                isElevated = principal.IsInRole(WindowsBuiltInRole.Administrator);

            }
            catch
            {
            }

            return isElevated;
        }

        private void mw_WindowStateChanged(object sender, EventArgs e)
        {
            // The host's taskbar entry follows the main RadWindow: hidden while it is minimized
            // and shown in every other state.
            if(((RadWindow)sender).WindowState == WindowState.Minimized)
                this.ShowInTaskbar = false;
            else
                this.ShowInTaskbar = true;
        }

        private bool CheckForServerApp()
        {
            try
            {
                string processName = Process.GetCurrentProcess().ProcessName;
                Process[] processes = Process.GetProcessesByName(processName);
                // The current process is itself in the list, so a count above 1 means another
                // instance is running; for example, two copies give 2.
                if (processes != null && processes.Count() > 1)
                {
                    return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                Trace.WriteLine("HostWindow CheckForClientApp exception: " + exc.Message + " Stack: " + exc.StackTrace);
                // An error counts as no other instance, so startup continues.
                return false;
            }
        }

        private void mw_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            // Each window is closed first, so its Closing and Closed handlers run before
            // Environment.Exit stops the process.
            foreach (Window win in Application.Current.Windows)
            {
                win.Close();
            }
            
            Environment.Exit(0);
        }

        private void WaitForService(int timeToWait)
        {
            try
            {
                // Up to 10 retries are made. With the default wait of 10000 ms that is at most 100
                // seconds, after which the method returns silently and startup proceeds without
                // the service.
                int retryCount = 10;
                ServiceController serviceController = new ServiceController("TestStudioSchedulingService");

                if (serviceController != null)
                {
                    while (serviceController.Status != ServiceControllerStatus.Running)
                    {
                        if (retryCount == 0)
                            return;

                        Thread.Sleep(timeToWait);
                        serviceController.Refresh();
                        retryCount--;
                    }
                }
            }
            catch (Exception exc)
            {
                Trace.WriteLine("Host Window WaitForService exception: " + exc.Message);
            }
        }

        private int GetWaitTime()
        {
            Configuration _Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            string WaitForService = _Config.AppSettings.Settings["WaitForService"].Value;

            int result;
            // Text that is not an integer falls back to 10000 ms. For example, "5000" waits 5
            // seconds per retry.
            if (Int32.TryParse(WaitForService, out result))
                return result;

            return 10000; // 10 seconds
        }

        private bool GetTracingState()
        {
            Configuration _Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The value is lowercased before comparison, so "True" or "TRUE" enables file logging;
            // any other text selects console output.
            string tracing = _Config.AppSettings.Settings["Tracing"].Value.ToLower();

            if (tracing == "true")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Initialize Client log
        /// </summary>
        private void InitializeLog()
        {
            try
            {
                // GetTracingState runs inside this try, so a failure to read the setting falls
                // back to the console listener in the catch.
                if (GetTracingState())
                {
                    // Create log file 
                    FileStream fs = File.Open("SchedulingClient.log", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                    // OpenOrCreate does not truncate, so new entries overwrite an existing log
                    // from its start. FileShare.Read lets other processes read the file while it
                    // is open.
                    Trace.Listeners.Add(new TextWriterTraceListener(fs));
                }
                else
                    Trace.Listeners.Add(new ConsoleTraceListener());

                // AutoFlush writes each entry through at once, so the log is complete even when
                // the process ends through Environment.Exit.
                Trace.AutoFlush = true;
                Trace.Indent();

                Trace.WriteLine("======  ======");
                Trace.WriteLine("====== Log Started ====== " + DateTime.Now);
            }
            catch (Exception ex)
            {
                // Tracing still works, but only to the console, and the user is told why file
                // logging is off.
                Trace.Listeners.Add(new ConsoleTraceListener());

                MessageBox.Show("SchedulingClient log will be disabled error: " + ex.Message,
                    "There was an error while the log was initalized!",
                    MessageBoxButton.OK,
                    MessageBoxImage.Stop);
            }
        }
    }
}

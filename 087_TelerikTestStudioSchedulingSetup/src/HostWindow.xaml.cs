/*
 * Shows the setup tool only when the process has Administrator rights, writing an appending trace
 * log from the start. When WPF raises OnInitialized, it refuses to go on if another copy of this
 * executable or a scheduling client process is running. Otherwise it opens MainWindow. Closing
 * MainWindow, or failing the admin check, goes through mainWindow_Closed, which closes every
 * window and ends the process. Exceptions are written to Trace rather than thrown.
 */
using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Security.Principal;
using System.Windows;
using ArtOfTest.WebAii.Design.Execution.Scheduling;
using ArtOfTest.WebAii.Design.UI.Scheduling;

namespace Telerik.TestStudio.Scheduling.Setup
{
    /// <summary>
    /// Interaction logic for HostWindow.xaml
    /// </summary>
    public partial class HostWindow : Window
    {
        /// <summary>
        /// The admin check runs before InitializeLog, so a refused start creates no log file.
        /// mainWindow_Closed gets nulls because it ignores both arguments and ends the process
        /// through Environment.Exit, so the return only matters if that call throws first.
        /// </summary>
        public HostWindow()
        {
            // need Administrator rights to manage services
            if (!CheckForAdminRights())
            {
                MessageBox.Show(
                    "The Execution Server must be run with Administrative privileges!", "Error ...",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                mainWindow_Closed(null, null);
                return;
            }

            InitializeLog();

            InitializeComponent();
        }

        protected override void OnInitialized(EventArgs e)
        {
            try
            {
                // The duplicate check runs first, and either check closes this window before
                // MainWindow is created. Both checks return false when process enumeration throws,
                // so an error there lets setup continue.
                if (CheckForServerApp())
                {
                    MessageBox.Show(
                        "The Contoso Test Studio Server application is already running!", "Error ...",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Close();
                    return;
                }

                if (CheckForClientApp())
                {
                    MessageBox.Show(
                        "Please stop the Test Studio Client application first!", "Error ...",
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    Close();
                    return;
                }

                MainWindow mainWindow = new MainWindow();
                // Hooking Closed ties the process lifetime to MainWindow: when it closes,
                // mainWindow_Closed exits the application.
                mainWindow.Closed += new EventHandler<Telerik.Windows.Controls.WindowClosedEventArgs>(mainWindow_Closed);
                mainWindow.Show();
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so a failure here leaves MainWindow
                // unshown.
                Trace.WriteLine("HostWindow OnInitialized exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }

        private bool CheckForClientApp()
        {
            try
            {
                // Matches by process name, which has no .exe extension, and a single match counts
                // as a running client.
                var clientInstances = Process.GetProcessesByName("Telerik.TestStudio.Scheduling.Client");
                if (clientInstances != null && clientInstances.Count() > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("HostWindow CheckForClientApp exception: " + ex.Message + " Stack: " + ex.StackTrace);
                return false;
            }
        }

        private bool CheckForServerApp()
        {
            try
            {
                //Only accepting to run one instance of the sever app
                var processName = Process.GetCurrentProcess().ProcessName;
                // The returned list includes this process itself, so a count of 2 (one earlier
                // copy plus this one) means another instance is running, while 1 means only this
                // one.
                var serverInstances = Process.GetProcessesByName(processName);
                if (serverInstances != null && serverInstances.Count() > 1)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("HostWindow CheckForServerApp exception: " + ex.Message + " Stack: " + ex.StackTrace);
                return false;
            }
        }

        private void mainWindow_Closed(object sender, Telerik.Windows.Controls.WindowClosedEventArgs e)
        {
            try
            {
                //close all the opened windows
                var windows = Application.Current.Windows;
                // All windows are closed before Environment.Exit(0) ends the process with exit
                // code 0. If any Close throws, the exit is skipped and only the log entry remains.
                foreach (Window window in windows)
                {
                    window.Close();
                }

                //Close the application
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("HostWindow mainWindow_Closed exception: " + ex.Message + " Stack: " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Log file for the setup tool
        /// </summary>
        private void InitializeLog()
        {
            try
            {
                // The relative path resolves against the current working directory. OpenOrCreate
                // plus the seek to the end makes each run append to the existing file, and
                // FileShare.Read lets others read the log while it is held open.
                FileStream fs = File.Open("SchedulingServerConfig.log", FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read);
                fs.Seek(0, SeekOrigin.End);
                Trace.Listeners.Add(new TextWriterTraceListener(fs));
                // AutoFlush pushes every entry to the file at once, so entries land without the
                // stream being flushed or closed here.
                Trace.AutoFlush = true;
                Trace.Indent();
                Trace.WriteLine("======  ======");
                Trace.WriteLine("====== Log Started ====== " + DateTime.Now);
            }
            catch (Exception ex)
            {
                // Falls back to console output so later Trace calls still have a listener, and
                // tells the user the file log is off.
                Trace.Listeners.Add(new ConsoleTraceListener());
                MessageBox.Show("SchedulingServerConfig log will be disabled error: " + ex.Message, "There was an error while the log was initalized!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        private bool CheckForAdminRights()
        {
            try
            {
                WindowsIdentity identity = WindowsIdentity.GetCurrent();
                WindowsPrincipal principal = new WindowsPrincipal(identity);
                // Checks the current process token, and any exception counts as lacking rights,
                // which makes the constructor refuse to start.
                return principal.IsInRole(WindowsBuiltInRole.Administrator);
            }
            catch
            {
                return false;
            }
        }
    }
}

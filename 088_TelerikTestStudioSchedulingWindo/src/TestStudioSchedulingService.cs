/*
 * Runs the Windows service itself. On start it may redirect the app config file, writes default
 * URLs and a machine id on first run, and opens the configuration and scheduling WCF hosts. It
 * also starts a timer that asks ScheduleManager.Manager to begin runs once the database exists,
 * and rebuilds that timer whenever ScheduleManager.TimerChanged fires. On stop it unhooks that
 * event, disposes the timer, closes both hosts, and disposes the execution engine and the data
 * handler. The hosts report errors through a static event log set up in the constructor.
 */
using System;
using System.Configuration;
using System.Configuration.Install;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Security.AccessControl;
using Telerik.TestStudio.Scheduling.WindowsService.ServiceHosts;
using Telerik.Licensing;

namespace Telerik.TestStudio.Scheduling.WindowsService
{
    public class TestStudioSchedulingService : ServiceBase
    {
       private ConfigurationHost configHost;
       private SchedulingHost scheduleHost;
        private System.Timers.Timer timer;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Static so the host classes can log through ServiceLog without a service instance.
        /// InitializeLog assigns its source and log.
        /// </summary>
        private static EventLog webUIEventLog = new EventLog();

        internal static EventLog ServiceLog
        {
            get { return TestStudioSchedulingService.webUIEventLog; }
        }

        
        public TestStudioSchedulingService()
        {
           
            InitializeComponent();
            // Must run before OnStart, because OnStart and both hosts write to ServiceLog.
            InitializeLog();
        }

        protected override void OnStart(string[] args)
        {
            
            // Runs first, so any redirect is in place before the settings calls below read
            // configuration.
            OverrideConfigFile();
            // SetInitialSetup is the last step inside SetUpInitialConfig. If an earlier step
            // throws, the flag stays unset and setup is tried again on the next start.
            if (!ScheduleManager.GetIsInitiallySetup())
            {
                SetUpInitialConfig();
            }
            
            ScheduleManager.OverridChromeFlag();
          
            ServiceLog.WriteEntry("Service Started",EventLogEntryType.Information);

            ServiceLog.WriteEntry("Cofiguration Service Host Starting", EventLogEntryType.Information);
            // Start errors are only logged, so the service keeps running even when a host failed
            // to open.
            configHost = new ConfigurationHost();
            configHost.Start();
            ServiceLog.WriteEntry("Cofiguration Service Host Started", EventLogEntryType.Information);

            ServiceLog.WriteEntry("Schedule Service Host Starting", EventLogEntryType.Information);
            scheduleHost = new SchedulingHost();
            scheduleHost.Start();
            ServiceLog.WriteEntry("Schedule Service Host Started", EventLogEntryType.Information);

           
            ScheduleManager.TimerChanged += new EventHandler(ScheduleManager_TimerChanged);
            // Builds the first timer with the interval stored now.
            SetTimer();

        }

        protected override void OnStop()
        {
            // Removal with a new delegate works because delegate equality compares the target and
            // the method.
            ScheduleManager.TimerChanged -= new EventHandler(ScheduleManager_TimerChanged);

            if (timer != null)
            {
                timer.Dispose();
            }

            // Assumes OnStart ran, because both hosts are created there.
            configHost.Stop();
            ServiceLog.WriteEntry("Cofiguration Service Host Stopped", EventLogEntryType.Information);

            scheduleHost.Stop();
            ServiceLog.WriteEntry("Schedule Service Host Stopped", EventLogEntryType.Information);

            ExecutionEngineRunner.Engine.Dispose();
            ServiceLog.WriteEntry("Execution Engine Stopped", EventLogEntryType.Information);

            DataHandler.Dispose();
            ServiceLog.WriteEntry("DataBase  connection closed", EventLogEntryType.Information);

            ServiceLog.WriteEntry("Service Stopped", EventLogEntryType.Information);

            GC.Collect();

        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected  void SetUpInitialConfig()
        {
            ServiceLog.WriteEntry("Setting up default URLs started!",EventLogEntryType.Information);
            try
            {
                // The client and server URLs both point at this machine on port 8009, so a fresh
                // install acts as its own scheduling server.
                ScheduleManager.SetSchedulingServerUrl("http://" +
                    System.Environment.MachineName + ":8009/TestStudio/SchedulingService");
                ScheduleManager.SetServiceUrl("http://" +
                    System.Environment.MachineName + ":8009/TestStudio/SchedulingService");
                // A new random id for this machine; it is generated only during first-run setup.
                ScheduleManager.SetMachineId(Guid.NewGuid());
                ScheduleManager.SetInitialSetup();
                ServiceLog.WriteEntry("Setting up default URLs successful!", EventLogEntryType.Information);
            }
            catch (Exception ex)
            {
                ServiceLog.WriteEntry("Setting up default URLs Failed: " + ex.Message, EventLogEntryType.Error);
            }
        }

        private void InitializeLog()
        {
            // Creating an event source needs administrative rights. The source and log are created
            // once and reused on later starts.
            if (!EventLog.SourceExists("TelerikWebUIServiceSource"))
            {
               
                EventLog.CreateEventSource("TelerikWebUIServiceSource",
                    "TelerikWebUIServiceSourceLog");
            }

            webUIEventLog.Source = "TelerikWebUIServiceSource";
            webUIEventLog.Log = "TelerikWebUIServiceSourceLog";
        }

        static bool CheckForLicense(out bool fileNotFound)
        {
            LicenseManager licenseManager = new LicenseManager();

            return licenseManager.SchedulingCheckForLicense(out fileNotFound);
        }

        /// <summary>
        /// Runs on a thread-pool thread at each interval. Until the database exists, the ticks do
        /// nothing.
        /// </summary>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (ScheduleManager.IsDataBaseCreated())
            {
                ScheduleManager.Manager.BeginRunOnTimer();
            }
        }

        private  void SetTimer()
        {
            // Disposing the old timer stops its ticks; without this, the old and new timers would
            // both keep firing.
            if (timer != null)
            {
                timer.Dispose();
            }

            // AutoReset defaults to true, so Elapsed repeats; an interval of 60000 gives one tick
            // a minute. The constructor throws if the interval is not positive.
            timer = new System.Timers.Timer(ScheduleManager.GetTimerMilliseconds());
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.Start();
        }

        /// <summary>
        /// Rebuilds the timer so a changed interval takes effect.
        /// </summary>
        void ScheduleManager_TimerChanged(object sender, EventArgs e)
        {
            SetTimer();
        }

        #region Appconfig Override

      
        /// <summary>
        /// This function sets the app.config file to an updated one if present in 
        /// C:\Program Data\Telerik\Configs\Telerik.TestStudio.Scheduling.WindowsService.exe.Config
        /// </summary>
        /// <remarks> 
        /// The purpose of this function is to bypass the install blocker that does not allow 
        /// installer changes to be overwritten during an update. 
        /// </remarks>
        private static void OverrideConfigFile()
        {

            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

            string overridenConfigFilePath = Path.Combine(
                Path.Combine(commonAppData, @"Telerik\Configs"),
                    "Telerik.TestStudio.Scheduling.WindowsService.exe.Config");
            
            // Redirects only when the file exists; otherwise the installed config stays in use.
            if (File.Exists(overridenConfigFilePath))
            {
                // APP_CONFIG_FILE is the AppDomain data key from which the configuration system
                // reads the config file path.
                AppDomain.CurrentDomain.SetData("APP_CONFIG_FILE", overridenConfigFilePath);
            }
        
        }
        #endregion
        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ServiceName must match the name the service is installed under.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "TestStudioSchedulingService";

        }

        #endregion
    }
}

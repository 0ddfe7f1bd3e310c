using System.ComponentModel;
using System.Configuration;
using System.Linq;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Core
{
    /// <summary>
    /// Maps to the xml definition of the web test section in the config file
    /// </summary>
    public class SettingsConfigSectionHandler : ConfigurationSection
    {
        /// <summary>
        /// Creates a log file for this automation run
        /// </summary>
        [ConfigurationProperty("createLogFile", IsRequired = false, DefaultValue = true)]
        public bool CreateLogFile
        {
            // Values are read through the base ConfigurationSection indexer, so an attribute left
            // out of the config file yields the DefaultValue declared on the property and the cast
            // never meets null.
            get { return (bool)this["createLogFile"]; }
            set { this["createLogFile"] = value; }
        }

        /// <summary>
        /// The WebAii does snap shots. You can control if you want to snap all actions (All)
        /// which are any action on the mouse or keyboard. You can also choose (Asserts) which will
        /// parse. Or you can set to none so not snap shots are taken.
        /// </summary>
        [ConfigurationProperty("annotationMode", IsRequired = false, DefaultValue = AnnotationMode.All)]
        public AnnotationMode AnnotationMode
        {
            // The stored value is the enum parsed from the attribute text; a name that matches no
            // member of AnnotationMode fails when the section is loaded, not here.
            get { return (AnnotationMode)this["annotationMode"]; }
            set { this["annotationMode"] = value; }
        }

        /// <summary>
        /// If you enable annotations then WebAii will mark elements and action when those actions are
        /// executed. Example is if you click on a button. WebAii will draw a red rectangle around the button.
        /// If logAnnotations is set to true then these snapshots will be log file and shown as part of the analysis
        /// </summary>
        [ConfigurationProperty("logAnnotations", IsRequired = false, DefaultValue = false)]
        public bool LogAnnotations
        {
            // Only takes effect together with annotations; on its own this flag does not turn
            // annotation on.
            get { return (bool)this["logAnnotations"]; }
            set { this["logAnnotations"] = value; }
        }

        /// <summary>
        /// The location (folder) where log files should be placed
        /// </summary>
        [ConfigurationProperty("logLocation", IsRequired = false, DefaultValue = "C:\\WebAiiLog\\")]
        public string LogLocation
        {
            get
            {
                // The default ends with a path separator, so any replacement folder is best given
                // the same way if callers join file names onto it directly.
                return (string)this["logLocation"];
            }

            set
            { this["logLocation"] = value; }
        }

        /// <summary>
        /// What should happen if an unexpected dialog is encountered.
        /// </summary>
        [ConfigurationProperty("unexpectedDialogAction", IsRequired = false, DefaultValue = UnexpectedDialogAction.HandleAndFailTest)]
        public UnexpectedDialogAction UnexpectedDialogAction
        {
            // Defaults to HandleAndFailTest, so an unexpected dialog is dealt with and the test is
            // still marked as failed unless the config says otherwise.
            get { return (UnexpectedDialogAction)this["unexpectedDialogAction"]; }
            set { this["unexpectedDialogAction"] = value; }
        }

        /// <summary>
        /// Disabled dialog script injection of monitoring
        /// </summary>
        [ConfigurationProperty("disableDialogMonitoring", IsRequired = false, DefaultValue = false)]
        public bool DisableDialogMonitoring
        {
            get { return (bool)this["disableDialogMonitoring"]; }
            set { this["disableDialogMonitoring"] = value; }
        }

        /// <summary>
        /// The timeout between execution calls to the other browser
        /// This happens when the automation issues a command to Automate
        /// the other browser
        /// </summary>
        [ConfigurationProperty("executionTimeout", IsRequired = false, DefaultValue = 20000)]
        public int ExecutionTimeout
        {
            // Milliseconds; the default of 20000 allows 20 seconds for each command sent to the
            // browser.
            get { return (int)this["executionTimeout"]; }
            set { this["executionTimeout"] = value; }
        }

        /// <summary>
        /// The timeout on initial browser launch and client ready signal
        /// </summary>
        [ConfigurationProperty("clientReadyTimeout", IsRequired = false, DefaultValue = 30000)]
        public int ClientReadyTimeout
        {
            // Milliseconds; the default of 30000 allows 30 seconds for the browser to start and
            // signal that it is ready, which is longer than the execution timeout.
            get { return (int)this["clientReadyTimeout"]; }
            set { this["clientReadyTimeout"] = value; }
        }

        /// <summary>
        /// Setting this option will cause WebAii to query the windows event log on the computer where WebAii.exe is running. This
        /// operation is performed after shutting down the browser in order to capture errors. The browser may fire
        /// security/other errors while being closed and hence we provide this option to be able to detect these possible errors.
        /// </summary>
        [ConfigurationProperty("queryEventLogErrorsOnExit", IsRequired = false, DefaultValue = false)]
        public bool QueryEventLogErrorsOnExit
        {
            get
            {
                // The event log is queried after the browser is shut down, so errors raised while
                // it closes can still be caught.
                return (bool)this["queryEventLogErrorsOnExit"];
            }

            set
            {
                this["queryEventLogErrorsOnExit"] = value;
            }
        }

        /// <summary>
        /// This adds delay before every item in the browser is executed. The delay value is in milliseconds.
        /// </summary>
        [ConfigurationProperty("executionDelay", IsRequired = false, DefaultValue = 0)]
        public int ExecutionDelay
        {
            get
            {
                // Milliseconds added before every executed item, so the total cost grows with the
                // step count: a value of 200 over 50 steps adds 10 seconds.
                return (int)this["executionDelay"];
            }

            set
            {
                this["executionDelay"] = value;
            }
        }

        /// <summary>
        /// Whether to highlight actions on the element with a flash highlight.
        /// </summary>
        [ConfigurationProperty("annotateExecution", IsRequired = false, DefaultValue = false)]
        public bool AnnotateExecution
        {
            get
            {
                return (bool)this["annotateExecution"];
            }

            set
            {
                this["annotateExecution"] = value;
            }
        }

        /// <summary>
        /// The speed of the simulated mouse move in WebAii in seconds.
        /// </summary>
        [ConfigurationProperty("simulatedMouseMoveSpeed", IsRequired = false, DefaultValue = 0.3f)]
        public float SimulatedMouseMoveSpeed
        {
            get
            {
                // Seconds, held as a float; the default 0.3f is three tenths of a second for each
                // simulated mouse move.
                return (float)this["simulatedMouseMoveSpeed"];
            }

            set
            {
                this["simulatedMouseMoveSpeed"] = value;
            }
        }

        /// <summary>
        /// Change the time in milliseconds of how often does automation verify a condition during a Wait API.
        /// </summary>
        [ConfigurationProperty("waitCheckInterval", IsRequired = false, DefaultValue = 500)]
        public int WaitCheckInterval
        {
            get
            {
                // Milliseconds between checks in a Wait; with the default 500 a 15000 ms element
                // wait checks its condition about 30 times.
                return (int)this["waitCheckInterval"];
            }

            set
            {
                this["waitCheckInterval"] = value;
            }
        }

        /// <summary>
        /// True to enable processing multiple pages/windows simultaneously when the test program is
        /// set to process 1 page at a time.
        /// </summary>
        [ConfigurationProperty("xMultiMgr", IsRequired = false, DefaultValue = false)]
        public bool XMultiMgr
        {
            get
            {
                return (bool)this["xMultiMgr"];
            }

            set
            {
                this["xMultiMgr"] = value;
            }
        }

        /// <summary>
        /// The time in milliseconds to wait for an element. The default value is 15000.
        /// </summary>
        [ConfigurationProperty("elementWaitTimeout", IsRequired = false, DefaultValue = 15000)]
        public int ElementWaitTimeout
        {
            get
            {
                // Milliseconds; the default of 15000 gives 15 seconds.
                return (int)this["elementWaitTimeout"];
            }

            set
            {
                this["elementWaitTimeout"] = value;
            }
        }

        /// <summary>
        /// Whether to enable recording of all actions and sessions. If set to RecordAll you will
        /// overwrite any settings set in the config file programmatically through the API.
        /// This mode has a performance impact.
        /// </summary>
        [ConfigurationProperty("recordingMode", IsRequired = false, DefaultValue = RecordingMode.Off)]
        public RecordingMode RecordingMode
        {
            get
            {
                // When set to RecordAll, this config value takes precedence over recording
                // settings made through the API, and it has a performance cost.
                return (RecordingMode)this["recordingMode"];
            }

            set
            {
                this["recordingMode"] = value;
            }
        }
        
        /// <summary>
        /// The codec used to record high fidelity video.
        /// </summary>
        [ConfigurationProperty("recordingCodec", IsRequired = false, DefaultValue = RecordingCodec.MJPEG)]
        public RecordingCodec RecordingCodec
        {
            get
            {
                return (RecordingCodec)this["recordingCodec"];
            }

            set
            {
                this["recordingCodec"] = value;
            }
        }

        /// <summary>
        /// Scaling of the video recording. The scale attribute specifies how much to resize the image width and height. 
        /// For example sat 50 for cutting the image in half.
        /// </summary>
        [ConfigurationProperty("recordingScale", IsRequired = false, DefaultValue = 100)]
        public int RecordingScale
        {
            get
            {
                // A percentage applied to both width and height: 100 keeps the full size, and 50
                // halves each side, which leaves a quarter of the pixels.
                return (int)this["recordingScale"];
            }

            set
            {
                this["recordingScale"] = value;
            }
        }

        /// <summary>
        /// Frames per second of the video recording.
        /// </summary>
        [ConfigurationProperty("recordingFPS", IsRequired = false, DefaultValue = 5)]
        public int RecordingFPS
        {
            get
            {
                return (int)this["recordingFPS"];
            }

            set
            {
                this["recordingFPS"] = value;
            }
        }

        /// <summary>
        /// The output location of the recordings.
        /// </summary>
        [ConfigurationProperty("recordingOutputLocation", IsRequired = false, DefaultValue = "")]
        public string RecordingOutputLocation
        {
            get
            {
                // Defaults to an empty string rather than null, so code reading it gets a string
                // value even when the attribute is absent.
                return (string)this["recordingOutputLocation"];
            }

            set
            {
                this["recordingOutputLocation"] = value;
            }
        }


        /// <summary>
        /// Defines the maximal size in MB of a recording. Default is 0 meaning unlimited.
        /// </summary>
        [ConfigurationProperty("recordingSizeLimit", IsRequired = false, DefaultValue = 0)]
        public int RecordingSizeLimit
        {
            get
            {
                // Megabytes; 0 is the default and means no limit.
                return (int)this["recordingSizeLimit"];
            }

            set
            {
                this["recordingSizeLimit"] = value;
            }
        }

        /// <summary>
        /// Defines which version of the Telerik components should the test run against. The default is Latest.
        /// If set to Legacy, a different script for legacy components will be used, which however doesn't support for RadDateTimePicker.
        /// </summary>
        [ConfigurationProperty("telerikComponentsVersion", IsRequired = false, DefaultValue = TelerikComponentsVersion.Latest)]
        public TelerikComponentsVersion TelerikComponentsVersion
        {
            get
            {
                // Legacy switches to a separate script for older components, and that script has
                // no RadDateTimePicker support.
                return (TelerikComponentsVersion)this["telerikComponentsVersion"];
            }

            set
            {
                this["telerikComponentsVersion"] = value;
            }
        }
    }
}

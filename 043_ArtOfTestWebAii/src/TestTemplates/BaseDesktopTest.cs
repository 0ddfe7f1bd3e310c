using System;
using System.Configuration;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.EventsArgs;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Test class that can be used to initialize a test
    /// class that uses desktop automation. This test class 
    /// can be used with many various platforms. This class
    /// is not dependent on any specific test framework.
    /// </summary>
    /// <example> 
    /// <code>
    ///public class MyTest : <see cref="BaseDesktopTest"/>
    /// </code>
    /// </example>
    public abstract class BaseDesktopTest : IDisposable
    {
        private Manager currentMgr;
        private TestContextWriteLine vsWriteLineDelegate;

        /// <summary>
        /// Gets the settings from app.config file
        /// </summary>
        /// <returns></returns>
        public static Settings GetSettings()
        {
            // Reads the "WebAii.Settings" section of the application config; when the section is
            // absent a default Settings is built and reset instead of returning null.
            SettingsConfigSectionHandler s = (SettingsConfigSectionHandler)ConfigurationManager.GetSection("WebAii.Settings");
            if (s == null)
            {
                Settings r = new Settings();
                r.Reset();
                return r;
            }

            return new Settings(s);
        }

        /// <summary>
        /// Ensures the test manager is initialized
        /// </summary>
        public void Initialize()
        {
            // A null delegate means the Manager log is not forwarded to the test runner output.
            TestContextWriteLine vsWriteLineDelegate = null;
            this.Initialize(vsWriteLineDelegate);
        }


        /// <summary>
        /// Performs initialization of the test manager
        /// </summary>
        /// <param name="vsWriteLineDelegate">Optional delegate to be used to log to VS output</param>
        public void Initialize(TestContextWriteLine vsWriteLineDelegate)
        {
            this.Initialize(GetSettings(), vsWriteLineDelegate);
        }

        /// <summary>
        /// Performs initialization with a different log folder.
        /// </summary>
        /// <param name="logLocation"></param>
        public void Initialize(string logLocation)
        {
            this.Initialize(logLocation, null);
        }

        /// <summary>
        /// Only the log folder is overridden; every other value still comes from the config
        /// section.
        /// </summary>
        public void Initialize(string logLocation, TestContextWriteLine vsWriteLineDelegate)
        {
            Settings settings = GetSettings();
            settings.LogLocation = logLocation;

            this.Initialize(settings, vsWriteLineDelegate);
        }

        /// <summary>
        /// Runs once per instance: while a Manager exists, later calls are ignored, including new
        /// settings or a new delegate. Call CleanUp first to start again.
        /// </summary>
        public void Initialize(Settings settings, TestContextWriteLine vsWriteLineDelegate)
        {
            if (currentMgr == null)
            {
                currentMgr = new Manager(settings);
                currentMgr.Start();

                if (vsWriteLineDelegate != null)
                {
                    // The handler is attached only when a delegate is given, so Log_LogWriteLine
                    // never runs with a null delegate.
                    currentMgr.Log.LogWrite += new EventHandler<LogWriteEventArgs>(Log_LogWriteLine);
                    this.vsWriteLineDelegate = vsWriteLineDelegate;
                }
            }
        }

        public void Initialize(Settings settings)
        {
            this.Initialize(settings, null);
        }

        /// <summary>
        /// Sets the current test method, very usefull for NUnit based tests
        /// where we need the settings custom attributes to be loaded.
        /// </summary>
        /// <param name="testObject"></param>
        /// <param name="testMethodName"></param>
        public void SetTestMethod(object testObject, string testMethodName)
        {
            // The method is looked up by name with public binding, so a missing or overloaded name
            // fails here. Requires Initialize to have run, since currentMgr is used directly.
            System.Reflection.MemberInfo minfo = testObject.GetType().GetMethod(testMethodName);
            currentMgr.SetMethodCustomAttributes(minfo.GetCustomAttributes(true));
            currentMgr.SetGlobalCustomAttributes(testObject.GetType().GetCustomAttributes(true));
        }

        /// <summary>
        /// This methods performs cleanup tasks for the aii components. This
        /// includes killing browsers created in the context of this Manager instance,
        /// disposing BrowserWindows and Desktop components.
        /// </summary>
        public void CleanUp()
        {
            if (currentMgr != null)
            {
                currentMgr.Dispose();
                // Clearing the Manager lets a later Initialize create a fresh one.
                currentMgr = null;
                vsWriteLineDelegate = null;
            }
        }

        /// <summary>
        /// Static, so a ShutDown on any thread stops CleanUp in Dispose for every instance from
        /// then on, and nothing resets it.
        /// </summary>
        private static bool disposeCalled = false;
        /// <summary>
        /// Performs WebAii shutdown needed in specific test environment.
        /// </summary>
        public static void ShutDown()
        {
            // Disposes the Manager found through Manager.Current, which may differ from this
            // instance's currentMgr.
            if (Manager.Current != null)
            {
                Manager.Current.Dispose();
                disposeCalled = true;
            }
        }

        private void Log_LogWriteLine(object sender, LogWriteEventArgs e)
        {
            // The message is passed as a format argument, so braces inside it are not read as
            // placeholders.
            vsWriteLineDelegate("{0}", e.Message);
        }

        /// <summary>
        /// The WaitSync singleton
        /// </summary>
        public WaitSync Wait { get { return currentMgr.Wait; } }


        /// <summary>
        /// The default (singleton) elementFinder used by the manager instance
        /// found on the currentThread.
        /// </summary>
        public ElementFinder Elements { get { return currentMgr.Elements; } }

        /// <summary>
        /// The log instance for this Manager.
        /// </summary>
        public Log Log { get { return currentMgr.Log; } }

        /// <summary>
        /// Gets the current Manager instance for this thread.
        /// </summary>
        public Manager Manager { get { return currentMgr; } }

        /// <summary>
        /// Gets the current Desktop instance for this thread.
        /// </summary>
        public ArtOfTest.WebAii.Core.Desktop Desktop { get { return currentMgr.Desktop; } }

        /// <summary>
        /// Implementation of the generic IDisposable.Dispose() interface
        /// </summary>
        public virtual void Dispose()
        {
            // After ShutDown has disposed the current Manager, Dispose skips CleanUp and leaves
            // currentMgr set.
            if (!disposeCalled)
            {
                CleanUp();
            }
        }
    }
}

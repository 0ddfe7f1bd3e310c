using System;
using System.Configuration;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.EventsArgs;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Base class of browser tests, for any test framework: Initialize starts a Manager (settings
    /// from the configuration file or given), CleanUp disposes it, and the test reaches the
    /// active browser's Find and Actions, the Log and the Desktop through it.
    /// </summary>
    public abstract class BaseTest : IDisposable
    {
        private Manager currentMgr;
        private TestContextWriteLine writeLineDelegate;
        private static bool disposeCalled = false;

        /// <summary>
        /// The settings of the configuration file's WebAii.Settings section, or the defaults.
        /// </summary>
        public static Settings GetSettings()
        {
            SettingsConfigSectionHandler s = (SettingsConfigSectionHandler)ConfigurationManager.GetSection("WebAii.Settings");
            if (s == null)
            {
                Settings r = new Settings();
                r.Reset();
                return r;
            }

            return new Settings(s);
        }

        public void Initialize()
        {
            Initialize(true, null);
        }

        public void Initialize(TestContextWriteLine writeLineDelegate)
        {
            Initialize(true, writeLineDelegate);
        }

        /// <summary>
        /// With readSettingsFromConfig the settings come from the configuration file, otherwise
        /// they are the defaults.
        /// </summary>
        public void Initialize(bool readSettingsFromConfig)
        {
            Initialize(readSettingsFromConfig, null);
        }

        public void Initialize(bool readSettingsFromConfig, TestContextWriteLine writeLineDelegate)
        {
            Settings settings;
            if (readSettingsFromConfig)
            {
                settings = GetSettings();
            }
            else
            {
                settings = new Settings();
                settings.Reset();
            }
            Initialize(settings, writeLineDelegate);
        }

        public void Initialize(string logLocation)
        {
            Initialize(logLocation, null);
        }

        public void Initialize(string logLocation, TestContextWriteLine writeLineDelegate)
        {
            Settings settings = GetSettings();
            settings.LogLocation = logLocation;
            Initialize(settings, writeLineDelegate);
        }

        public void Initialize(Settings settings)
        {
            Initialize(settings, null);
        }

        public void Initialize(Settings settings, TestContextWriteLine writeLineDelegate)
        {
            if (currentMgr == null)
            {
                currentMgr = new Manager(settings);
                currentMgr.Start();
                disposeCalled = false;

                if (writeLineDelegate != null)
                {
                    currentMgr.Log.LogWrite += new EventHandler<LogWriteEventArgs>(Log_LogWriteLine);
                    this.writeLineDelegate = writeLineDelegate;
                }
            }
        }

        public void SetTestMethod(object testObject, string testMethodName)
        {
            System.Reflection.MemberInfo minfo = testObject.GetType().GetMethod(testMethodName);
            currentMgr.SetMethodCustomAttributes(minfo.GetCustomAttributes(true));
            currentMgr.SetGlobalCustomAttributes(testObject.GetType().GetCustomAttributes(true));
        }

        public void CleanUp()
        {
            if (currentMgr != null)
            {
                currentMgr.Dispose();
                currentMgr = null;
                writeLineDelegate = null;
            }
        }

        /// <summary>
        /// Disposes the Current manager (the end of a test run).
        /// </summary>
        public static void ShutDown()
        {
            if (Manager.Current != null)
            {
                Manager.Current.Dispose();
                disposeCalled = true;
            }
        }

        private void Log_LogWriteLine(object sender, LogWriteEventArgs e)
        {
            writeLineDelegate("{0}", e.Message);
        }

        public Manager Manager { get { return currentMgr; } }

        public Browser ActiveBrowser { get { return currentMgr.ActiveBrowser; } }

        public Find Find { get { return currentMgr.ActiveBrowser.Find; } }

        public Actions Actions { get { return currentMgr.ActiveBrowser.Actions; } }

        public Log Log { get { return currentMgr.Log; } }

        public ElementFinder Elements { get { return currentMgr.Elements; } }

        public Desktop Desktop { get { return currentMgr.Desktop; } }

        public virtual void Dispose()
        {
            if (!disposeCalled)
            {
                CleanUp();
            }
        }
    }
}

/*
 * Sets up the viewer at startup: it applies the Office Black theme and hands any command-line
 * arguments to FakeHost.Paths as the result files to open. Unhandled exceptions, whether raised on
 * the app domain or on the dispatcher, are written as Error log entries for the Orchestrator
 * component.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.External;

namespace Telerik.TestStudio.ResultsViewer
{
    public partial class App : System.Windows.Application
    {

        #region Methods

        protected override void OnStartup(StartupEventArgs e)
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            StyleManager.ApplicationTheme = new Office_BlackThemeExternal();

            // Paths is left untouched when no arguments are passed.
            if (e.Args.Count() > 0)
            {
                FakeHost.Paths = e.Args.ToList();
            }
        }
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogUnhandledException(e.ExceptionObject as Exception);
        }
        private void Application_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            LogUnhandledException(e.Exception);
        }

        private void LogUnhandledException(Exception exc)
        {
            string desc = "Unhandled exception from Test Studio. Exception: " + exc.Message + "\r\n" + exc.StackTrace;
            new LogEntriesList().Add(new LogEntry(ArtOfTest.Common.Design.LogEntryType.Error, ComponentType.Orchestrator, desc));
            // Each inner exception becomes its own log entry, outermost first, until the chain
            // ends.
            if (exc.InnerException != null)
                LogUnhandledException(exc.InnerException);
        }

        #endregion

    }
}

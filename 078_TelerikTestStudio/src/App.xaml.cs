/*
 * Starts the application by logging unhandled app-domain exceptions, applying a theme, running
 * base startup, then showing a splash screen kept in a static field. Logged exceptions become
 * error entries, one per inner exception.
 */
using System;
using System.Windows;
using ArtOfTest.Common.Design;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.External;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Holds the startup splash so other code can reach it; null until OnStartup has run.
        /// </summary>
        public static QASplashScreen SplashScreen;

        /// <summary>
        /// The handler is attached first so failures in the later startup steps also get logged.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Set unhandled exception handling
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            // Set the application theme.
            StyleManager.ApplicationTheme = new Office_BlackThemeExternal();

            // Call base:
            base.OnStartup(e);

            // Let's show our splash screen
            var splash = new QASplashScreen();
            splash.Show();
            SplashScreen = splash;
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogUnhandledException(e.ExceptionObject as Exception);
        }

        void Current_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            LogUnhandledException(e.Exception);
        }

        private void LogUnhandledException(Exception exc)
        {
            string message = "Unhandled exception from Test Studio. Exception: " + exc.Message + "\r\n" + exc.StackTrace;
            new ArtOfTest.WebAii.Design.LogEntriesList().Add(new LogEntry(LogEntryType.Error, ComponentType.Orchestrator, message));

            if (exc.InnerException != null)
            {
                // Recursion walks the inner-exception chain: an exception with two nested inners
                // yields three entries, outermost first.
                LogUnhandledException(exc.InnerException);
            }
        }
    }
}

/*
 * Applies an application-wide theme at startup and installs two last-chance exception handlers.
 * Exceptions raised on the UI dispatcher are marked handled, so the app keeps running. Exceptions
 * that reach the AppDomain are written to Trace, and then IEController.Controller.Restart is
 * called.
 */
using System;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.External;
using System.Diagnostics;

namespace Telerik.TestStudio.Scheduling.ClientMachine
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Protected Methods

        protected override void OnStartup(StartupEventArgs e)
        {
            // The theme is assigned before base.OnStartup, so it is already in place when the
            // Startup event is raised.
            StyleManager.ApplicationTheme = new Telerik.Windows.Controls.External.Office_BlackThemeExternal();
            base.OnStartup(e);
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exc = (Exception)e.ExceptionObject;
            
            Trace.Write(exc.Message + exc.StackTrace);

            IEController.Controller.Restart();
        }

        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking the exception handled stops WPF from terminating the process, but it is
            // dropped without being logged.
            e.Handled = true;
        }
        #endregion     
    }
}

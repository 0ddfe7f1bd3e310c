using System;
using System.Collections.Generic;

namespace GoogleAnalytics
{
    /// <summary>
    /// The process-wide entry point: creates the default tracker and sends its hits through the
    /// service manager unless the user opted out.
    /// </summary>
    public sealed class AnalyticsManager : ServiceManager
    {
        private static AnalyticsManager current;
        private bool reportUncaughtExceptions;

        private AnalyticsManager()
        {
        }

        public static AnalyticsManager Current
        {
            get
            {
                if (current == null)
                {
                    current = new AnalyticsManager();
                }

                return current;
            }
        }

        /// <summary>
        /// While true, hits are dropped before they reach the service.
        /// </summary>
        public bool AppOptOut { get; set; }

        public SimpleTracker DefaultTracker { get; private set; }

        /// <summary>
        /// When true, an exception that nothing caught is sent as a fatal exception hit.
        /// </summary>
        public bool ReportUncaughtExceptions
        {
            get { return reportUncaughtExceptions; }
            set
            {
                if (reportUncaughtExceptions == value)
                {
                    return;
                }

                reportUncaughtExceptions = value;
                if (value)
                {
                    AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
                }
                else
                {
                    AppDomain.CurrentDomain.UnhandledException -= OnUnhandledException;
                }
            }
        }

        /// <summary>
        /// The first tracker created becomes the default tracker.
        /// </summary>
        public SimpleTracker CreateTracker(string propertyId, string appName, string appVersion)
        {
            var tracker = new SimpleTracker(propertyId, this);
            tracker.AppName = appName;
            tracker.AppVersion = appVersion;
            if (DefaultTracker == null)
            {
                DefaultTracker = tracker;
            }

            return tracker;
        }

        public override void EnqueueHit(IDictionary<string, string> @params)
        {
            if (!AppOptOut)
            {
                base.EnqueueHit(@params);
            }
        }

        private void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (DefaultTracker != null)
            {
                var ex = e.ExceptionObject as Exception;
                var description = ex != null ? ex.GetType().FullName + ": " + ex.Message : Convert.ToString(e.ExceptionObject);
                DefaultTracker.Send(HitBuilder.CreateException(description, e.IsTerminating).Build());
            }
        }
    }
}

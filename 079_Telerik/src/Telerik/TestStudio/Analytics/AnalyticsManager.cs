/*
 * Wraps a Google Analytics manager as a single shared instance that sends screen, page-view and
 * event hits for the application. Start reads the opt-out setting from the registry and configures
 * a tracker whose client id is kept in the registry. It then builds the custom dimensions attached
 * to every later hit, sends the opening screen, page view and system-info events, and starts a
 * keepalive timer. Stop disposes the timer that Start created, so Start must run first. Tracking
 * calls do nothing while the underlying manager or its default tracker is absent.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;
using Telerik.TestStudio.Analytics.ApplicationData;

namespace Telerik.TestStudio.Analytics
{
    public class AnalyticsManager
    {
        private static AnalyticsManager instance = null;
        /// <summary>
        /// Created on first access and reused after that.
        /// </summary>
        public static AnalyticsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AnalyticsManager();
                }

                return instance;
            }
        }

        private GoogleAnalytics.AnalyticsManager Manager
        {
            get
            {
                return GoogleAnalytics.AnalyticsManager.Current;
            }
        }

        /// <summary>
        /// Starts as true, so the getter reads the registry only after the field has been set to
        /// null.
        /// </summary>
        private bool? isTrackingEnabled = true;

        public bool? IsTrackingEnabled
        {
            get
            {
                if (!isTrackingEnabled.HasValue)
                {
                    // CheckOptoutState also stores the registry value in the field when one
                    // exists, so a later get skips the registry.
                    isTrackingEnabled = CheckOptoutState();
                }

                if (!isTrackingEnabled.HasValue)
                {
                    return null;
                }
                else
                {
                    return isTrackingEnabled.Value;
                }
            }
            set
            {
                isTrackingEnabled = value;
                // The manager takes the inverse flag: enabled true means AppOptOut false.
                Manager.AppOptOut = !isTrackingEnabled.Value;
            }
        }

        /// <summary>
        /// Empty until Start fills it, so hits sent before Start carry no custom dimensions.
        /// </summary>
        private Dictionary<int, string> customDimensionsPerHit = new Dictionary<int, string>();
        private System.Timers.Timer timer;

        private AnalyticsManager()
        {

        }
        
        public void Start(string appPageView, IApplicationDataProvider appData)
        {
            // Three cases: no registry value turns tracking on; a stored false turns it off; a
            // stored true has already been written to the field by CheckOptoutState.
            var isEnabled = CheckOptoutState();
            if (!isEnabled.HasValue)
            {
                isTrackingEnabled = true;
            }
            else
            {
                if (!isEnabled.Value)
                {
                    isTrackingEnabled = false;
                }
            }
            Manager.AppOptOut = !isTrackingEnabled.Value;
            Manager.ReportUncaughtExceptions = true;
            Manager.CreateTracker("UA-XXXXXX-XX", appData.AppName, appData.AppVersion);
            // The client id is read from the registry, or generated and saved on first use, so it
            // stays the same across runs.
            Manager.DefaultTracker.ClientId = GetDomainSid();
            Manager.DefaultTracker.AnonymizeIP = true;
            // Dimensions are built before the first hits so the screen, page-view and system
            // events all carry them.
            CreateCustomDimensions(appData);
            TrackScreen(appPageView);
            TrackPageview(appPageView);
            SendSystemInfo();

            // 1200000 ms equals 20 minutes.
            timer = new System.Timers.Timer(1200000); //send keepalive hits every 20 mins for the duration of the session
            timer.Elapsed += OnTimerElapsed;
            timer.AutoReset = true;
            timer.Start();
        }

        public void Stop()
        {
            timer.Dispose();
            timer = null;
        }

        public void TrackEvent(string category, string action, string label, int value)
        {
            if (Manager == null || Manager.DefaultTracker == null)
            {
                return;
            }

            var builder =
                GoogleAnalytics.HitBuilder.CreateCustomEvent(category, action, label, value);

            // SetCustomDimension's returned builder replaces the local one on each pass, which is
            // why the builder is passed by ref.
            AppendCustomDimensions(ref builder);
            var eventHit = builder.Build();
            Manager.DefaultTracker.Send(eventHit);
        }

        public void TrackScreen(string screen)
        {
            if (Manager == null || Manager.DefaultTracker == null)
            {
                return;
            }

            var builder = GoogleAnalytics.HitBuilder.CreateScreenView(screen);
            AppendCustomDimensions(ref builder);
            var screenHit = builder.Build();
            Manager.DefaultTracker.Send(screenHit);
        }

        public void TrackPageview(string page)
        {
            if (Manager == null || Manager.DefaultTracker == null)
            {
                return;
            }

            var builder = GoogleAnalytics.HitBuilder.CreatePageView(page);
            AppendCustomDimensions(ref builder);
            var pageviewHit = builder.Build();
            Manager.DefaultTracker.Send(pageviewHit);
        }

        public void PersistOptoutState()
        {
            // Saves the current flag, which CheckOptoutState reads back on the next Start.
            RegistryConstants.SetOptoutTrackingFlag(isTrackingEnabled.Value);
        }

        public string Obfuscate(Guid id)
        {
            // Joins the client id with the guid's text and returns the string's hash code as
            // decimal text; it may create and store a client id as a side effect.
            return (GetDomainSid() + id.ToString()).GetHashCode().ToString();
        }

        private bool? CheckOptoutState()
        {
            var optoutSetting = RegistryConstants.AnalyticsEnabledFlag;
            if (!string.IsNullOrEmpty(optoutSetting))
            {
                // Convert.ToBoolean accepts "true" or "false" in any letter case; any other text
                // throws a FormatException.
                isTrackingEnabled = Convert.ToBoolean(optoutSetting);
                return isTrackingEnabled;
            }

            return null;
        }
        
        private string GetDomainSid()
        {
            var id = RegistryConstants.AnalyticsDomainSid;
            if (!string.IsNullOrEmpty(id))
            {
                return id;
            }

            // A lowercase new guid becomes the client id and is stored so later calls return the
            // same value.
            id = Guid.NewGuid().ToString().ToLower();
            RegistryConstants.SetDomainSid(id);
            return id;
        }
        
        private void SendSystemInfo()
        {
            TrackEvent("System", "DotNet", Environment.Version.ToString(), 1);
            TrackEvent("System", "CpuCores", Environment.ProcessorCount.ToString(), 1);
            // The OS platform name is the action and the version part is the numeric value, so
            // major, minor and build arrive as three separate events.
            TrackEvent("System", Environment.OSVersion.Platform.ToString(), "MajorVersion", Environment.OSVersion.Version.Major);
            TrackEvent("System", Environment.OSVersion.Platform.ToString(), "MinorVersion", Environment.OSVersion.Version.Minor);
            TrackEvent("System", Environment.OSVersion.Platform.ToString(), "BuildNumber", Environment.OSVersion.Version.Build);
        }

        private void AppendCustomDimensions(ref GoogleAnalytics.HitBuilder builder)
        {
            foreach (var dim in customDimensionsPerHit)
            {
                builder = builder.SetCustomDimension(dim.Key, dim.Value);
            }
        }
        
        private void CreateCustomDimensions(IApplicationDataProvider appData)
        {
            // Replaces the dictionary instead of adding to it, so calling Start again overwrites
            // the previous dimensions.
            customDimensionsPerHit = new Dictionary<int, string>()
            {
                {1, appData.OrderType.ToString()},
                {2, appData.IdeType.ToString()},
                {3, appData.Sku.ToString()},
                {4, Core.Win32.OSInformation.Name}
            };
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Any failure of the keepalive send is ignored, and AutoReset keeps the timer
                // firing every interval.
                TrackEvent("KeepSessionAlive", "KeepSessionAlive", "KeepSessionAlive", 1);
            }
            catch (Exception)
            {
            }
        }
    }
}

/*
 * Keeps usage metrics for the process in one static instance, with general counters plus
 * per-project counters keyed by project Guid, and sends feature, value and exception tracking
 * straight to ActivityLog. A project must be chosen through SelectProject before project
 * increments or sets have any effect; if its stored timestamp is not old, the current project is
 * cleared and those updates are dropped. Submitting sends the chosen counters and then saves
 * MetricsSettings, which also holds one-time log markers, per-group log statuses and per-project
 * timestamps.
 */
using System;
using System.Collections.Generic;
using Telerik.TestStudio.Analytics.Metrics;

namespace Telerik.TestStudio.Analytics
{
    internal class MetricsMap
    {
        private static readonly MetricsMap INSTANCE;

        private readonly ValueMetricsList _generalMetrics;
        private readonly Dictionary<Guid, ValueMetricsList> _projectMetrics; //metrics per project (by project guid)

        /// <summary>
        /// Null when no project is selected or the last selected one was refused; the project
        /// setters check for this.
        /// </summary>
        private ValueMetricsList _currentProject; //currently selected project metrics

        /// <summary>
        /// Building the instance loads MetricsSettings first, so the settings exist before
        /// MetricsNameHelper.Initialize runs.
        /// </summary>
        static MetricsMap()
        {
            INSTANCE = new MetricsMap();
            MetricsNameHelper.Initialize();
        }

        private MetricsMap()
        {
            _generalMetrics = new ValueMetricsList();
            _projectMetrics = new Dictionary<Guid, ValueMetricsList>();

            MetricsSettings.Load();
        }

        internal static bool CanSubmit
        {
            get { return ActivityLog.SubmitMessages; }
        }

        internal static void SetUserContext(string user, bool overrideUserSet, string machineInfoKey, bool? isTrial)
        {
            ActivityLog.SetUserContext(user, overrideUserSet, machineInfoKey, isTrial);
        }

        internal static bool SelectProject(Guid projectGuid)
        {
            return INSTANCE.InstanceSelectProject(projectGuid);
        }

        internal static void IncrementProjectValue(string metricName, int value)
        {
            // Without a current project the increment is silently discarded rather than queued for
            // later.
            if (INSTANCE._currentProject != null)
                INSTANCE._currentProject.IncrementValue(metricName, value);
        }

        internal static void IncrementGeneralValue(string metricName, int value)
        {
            INSTANCE._generalMetrics.IncrementValue(metricName, value);
        }

        internal static void SetProjectValue(string metricName, int newValue)
        {
            if (INSTANCE._currentProject != null)
                INSTANCE._currentProject.SetValue(metricName, newValue);
        }

        internal static void SetFeatureUseOption(string metricName, string metricOption)
        {
            ActivityLog.TrackFeature(metricName, metricOption);
        }

        internal static void SetFeatureUseOption(string fullMetricName)
        {
            ActivityLog.TrackFeature(fullMetricName);
        }

        internal static void SetFeatureValue(string metricName, long value)
        {
            ActivityLog.TrackFeatureValue(metricName, value);
        }

        /// <summary>
        /// Returns true only the first time a name is missing from OneTimeLog; this method adds the
        /// marker but does not save the settings itself, so it persists only on a later save.
        /// </summary>
        internal static bool LogOneTimeFeatureUse(string metricName, string metricOption)
        {
            if (!MetricsSettings.Instance.OneTimeLog.Contains(metricName))
            {
                ActivityLog.TrackFeature(metricName, metricOption);
                MetricsSettings.Instance.OneTimeLog.Add(metricName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// An unknown group gets a new LogStatus stored in the settings, so later calls return the
        /// same object and its counts accumulate.
        /// </summary>
        internal static LogStatus GetFeatureStatus(string groupName)
        {
            LogStatus status;
            if (!MetricsSettings.Instance.LogStatuses.TryGetValue(groupName, out status))
            {
                status = new LogStatus();
                MetricsSettings.Instance.LogStatuses.Add(groupName, status);
            }

            return status;
        }

        /// <summary>
        /// The attempt count always rises; the timestamp moves only when no predicate is given or
        /// the predicate accepts the status, and it uses local time, unlike the UTC project
        /// timestamps.
        /// </summary>
        internal static void RegisterFeatureLogAttempt(LogStatus status, Predicate<LogStatus> registerTimeStampPredicate = null)
        {
            status.NumberOfLogAttempts++;
            if (registerTimeStampPredicate == null || registerTimeStampPredicate(status))
                status.TimeStamp = DateTime.Now;
        }

        internal static void LogMetricException(string metricName, Exception ex, string contextMessage = "")
        {
            // The helper may return null, in which case nothing is tracked.
            var metricException = MetricsNameHelper.GetMetricException(metricName, ex);
            if (metricException != null)
            {
                ActivityLog.TrackException(metricException, contextMessage);
            }
        }

        internal static void LogException(Exception ex, string contextMessage = "")
        {
            ActivityLog.TrackException(ex, contextMessage);
        }

        internal static void TrackFeatureStart(string metricName)
        {
            ActivityLog.TrackFeatureStart(metricName);
        }

        internal static void TrackFeatureStop(string metricName)
        {
            ActivityLog.TrackFeatureStop(metricName);
        }

        internal static void SubmitProjectSession()
        {
            INSTANCE.InstanceSubmit(true);
        }

        internal static void SubmitGeneralSession()
        {
            INSTANCE.InstanceSubmit(false);
        }

        internal static void StopTracking()
        {
            ActivityLog.Close();
        }

        private void InstanceSubmit(bool isProjectSession)
        {
            if (isProjectSession)
            {
                foreach (var pair in _projectMetrics)
                {
                    // Only a list whose Submit returns true gets a new timestamp, so a project
                    // that fails to submit keeps its older timestamp for the next
                    // InstanceSelectProject check.
                    if (pair.Value.Submit())
                    {
                        MetricsSettings.Instance.ProjectTimeStamps[pair.Key] = DateTime.UtcNow;
                    }
                }
            }
            else
            {
                _generalMetrics.Submit();
            }

            // Settings are saved after both kinds of submit, which also persists one-time markers
            // and log statuses changed since the last save.
            MetricsSettings.Save();
        }

        private bool InstanceSelectProject(Guid projectGuid)
        {
            // A project seen for the first time starts with a timestamp one day in the past rather
            // than the current time.
            if (!MetricsSettings.Instance.ProjectTimeStamps.ContainsKey(projectGuid))
                MetricsSettings.Instance.ProjectTimeStamps[projectGuid] = DateTime.UtcNow.AddDays(-1);
            if (MetricsNameHelper.IsTimeStampOld(MetricsSettings.Instance.ProjectTimeStamps[projectGuid]))
            {
                // Lists are created on first acceptance and kept, so reselecting a project
                // continues its earlier counts.
                if (!_projectMetrics.ContainsKey(projectGuid))
                    _projectMetrics.Add(projectGuid, new ValueMetricsList());
                _currentProject = _projectMetrics[projectGuid];
                return true;
            }
            else
            {
                _currentProject = null;
                return false;
            }
        }
    }
}

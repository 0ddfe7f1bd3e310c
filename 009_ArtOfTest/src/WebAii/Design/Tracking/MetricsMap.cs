using System;
using System.Collections.Generic;
using Telerik.Licensing.Log;
using Telerik.Licensing.Log.Metrics;

namespace ArtOfTest.WebAii.Design.Tracking
{
    /// <summary>
    /// This a map of all metrics supported by the framework.
    /// </summary>
    internal class MetricsMap
    {
        /// <summary>
        /// Single shared instance created eagerly. Every static member below works on it, and its
        /// constructor loads the metrics settings.
        /// </summary>
        static MetricsMap INSTANCE = new MetricsMap();

        /// <summary>
        /// The list that stores all metrics that are not project specific. 
        /// </summary>
        readonly MetricsList _generalMetrics;

        /// <summary>
        /// Null when no project is selected or the selected project's timestamp is still recent.
        /// Project setters then do nothing.
        /// </summary>
        MetricsList _currentProject;
        readonly Dictionary<Guid, MetricsList> _projectMetrics;

        /// <summary>
        /// Runs before the instance initializer is used, so the name helper is initialized before
        /// any metric is set or looked up.
        /// </summary>
        static MetricsMap()
        {
            MetricsNameHelper.Initialize();
        }

        MetricsMap()
        {
            _generalMetrics = new MetricsList();

            _projectMetrics = new Dictionary<Guid, MetricsList>();

            MetricsSettings.Load();
        }

        #region Public Methods

        
        /// <summary>
        /// Returns a Boolean value indicating whether metrics should be logged for the specified project.
        /// Ensure this is called when a project is loaded before attempting to set project metrics. 
        /// </summary>
        internal static bool SelectProject(ProjectModel.Project project)
        {
            return INSTANCE.InstanceSelectProject(project);
        }

        /// <summary>
        /// Sets the project metrics to the corresponding value based on the metric name.
        /// </summary>
        internal static void SetProjectValue(string metricName, int value)
        {
            // Project values are dropped silently until SelectProject has returned true for the
            // current project.
            if(INSTANCE._currentProject != null)
                INSTANCE._currentProject.SetValue(metricName, value);
        }

        /// <summary>
        /// Sets the general metrics to the corresponding value based on the metric name.
        /// </summary>
        internal static void SetGeneralValue(string metricName, int value)
        {
            INSTANCE._generalMetrics.SetValue(metricName, value);
        }

        /// <summary>
        /// Sets the metric to a value of 1.
        /// </summary>
        internal static void SetFeatureUse(string metricName)
        {
            INSTANCE._generalMetrics.SetFeature(metricName);
        }

        /// <summary>
        /// Sets the maximum value of general metrics based on the metric name.
        /// </summary>
        internal static void SetOrOverrideGeneralValue(string metricName, int newValue)
        {
            INSTANCE._generalMetrics.SetOrOverrideValue(metricName, newValue);
        }

        /// <summary>
        /// Sets the maximum value of project metrics to the argument based on the metric name.
        /// </summary>
        internal static void SetOrOverrideProjectValue(string metricName, int newValue)
        {
            if (INSTANCE._currentProject != null)
                INSTANCE._currentProject.SetOrOverrideValue(metricName, newValue);
        }

        /// <summary>
        /// Returns a Boolean value indicating if the Metric has already been logged.
        /// </summary>
        internal static bool CheckOneTimeFeatureUse(string metricName)
        {
            // One-time tracking is keyed by group name, so two metrics in the same group count as
            // one logged feature.
            var group = MetricsNameHelper.GetGroupName(metricName);
            return (MetricsSettings.Instance.OneTimeLog.Contains(group));
        }

        /// <summary>
        /// Logs a feature a single time. If it has been logged before, then the task 
        /// will not be performed. 
        /// </summary>
        internal static bool LogOneTimeFeatureUse(string metricName)
        {
            var group = MetricsNameHelper.GetGroupName(metricName);

            // An empty or null group is never logged, and a group already present in OneTimeLog is
            // not logged again.
            if (!string.IsNullOrEmpty(group) && !MetricsSettings.Instance.OneTimeLog.Contains(group))
            {
                ActivityLog.TrackFeature(metricName);
                // Recorded in memory only. It persists when SubmitAll saves the settings.
                MetricsSettings.Instance.OneTimeLog.Add(group);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Logs Custom Error events for exceptions on the designer-side. 
        /// </summary>
        internal static void LogMetricException(string metricName, Exception ex)
        {
            var thrownEx = MetricsNameHelper.GetMetricException(metricName, ex);
            // Nothing is tracked when the helper yields no exception for this metric name.
            if (thrownEx != null)
            {
                ActivityLog.TrackException(thrownEx, "");
            }
        }


        /// <summary>
        /// Submits all metrics in the map
        /// </summary>
        internal static void SubmitAll()
        {
            INSTANCE.InstanceSubmitAll();
        }

        #endregion
        #region Private methods

        /// <summary>
        /// General metrics are submitted first. A project's timestamp moves to now only when its
        /// submission reports success.
        /// </summary>
        private void InstanceSubmitAll()
        {
            _generalMetrics.SubmitMap();

            foreach (var kv in _projectMetrics)
            {
               if( kv.Value.SubmitMap())
                   MetricsSettings.Instance.ProjectTimeStamps[kv.Key] = DateTime.UtcNow;
            }
            // Saving last persists both the new timestamps and any one-time log entries added
            // since the previous save.
            MetricsSettings.Save();
        }

        private bool InstanceSelectProject(ProjectModel.Project project)
        {
            // Assumes project is non-null, because ProjectGuid is read without a check.
            var projectGuid = project.ProjectGuid;

            // If the project timestamp is null, we initialize it to an old date
            // to submit metrics immediately
            if (!MetricsSettings.Instance.ProjectTimeStamps.ContainsKey(projectGuid))
                MetricsSettings.Instance.ProjectTimeStamps[projectGuid] = DateTime.UtcNow.AddDays(-1);

            // Check if time stamps are old
            if(MetricsNameHelper.IsTimeStampOld(MetricsSettings.Instance.ProjectTimeStamps[projectGuid]))
            {
                // Reuses the existing list, so values gathered earlier for this project in the
                // session are kept.
                if (!_projectMetrics.ContainsKey(projectGuid))
                    _projectMetrics.Add(projectGuid, new MetricsList());

                _currentProject = _projectMetrics[projectGuid];
                return true;
            }

            // Clearing here stops later project values from landing in a previously selected
            // project.
            _currentProject = null;
            return false;
        }

        #endregion
    }
}

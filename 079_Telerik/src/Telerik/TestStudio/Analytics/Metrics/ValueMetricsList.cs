/*
 * Collects named integer metric values under a lock on the map and flushes them to ActivityLog as
 * feature values. IncrementValue and SetValue first create a missing name at zero, so incrementing
 * "x" by 3 twice gives 6.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.Common;

namespace Telerik.TestStudio.Analytics.Metrics
{
	internal class ValueMetricsList
	{
		private readonly Dictionary<string, int> _map = new Dictionary<string, int>();

		internal void IncrementValue(string metricName, int value)
		{
			lock (_map)
			{
				EnsureMetricName(metricName);
				_map[metricName] += value;
			}
		}

		internal void SetValue(string metricName, int value)
		{
			lock (_map)
			{
				EnsureMetricName(metricName);
				_map[metricName] = value;
			}
		}

		/// <summary>
		/// Returns true once any pair has been sent. If tracking throws, the error is reported and
		/// the map is not cleared, so its values stay for the next Submit.
		/// </summary>
		internal bool Submit()
		{
			var added = false;
			lock (_map)
			{
				try
				{
					foreach (var pair in _map)
					{
						added = true;
						ActivityLog.TrackFeatureValue(pair.Key, pair.Value);
					}
					_map.Clear();
				}
				catch (Exception e)
				{
					TraceInfo.Analytics.ReportException(e);
				}
			}

			return added;
		}

		private void EnsureMetricName(string metricName)
		{
			if (!_map.ContainsKey(metricName))
				_map.Add(metricName, 0);
		}
	}
}

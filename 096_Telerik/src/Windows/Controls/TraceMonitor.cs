/*
 * Turns control-level tracking calls into feature names and passes them to whatever ITraceMonitor
 * is stored in AnalyticsMonitor. Every Track method first asks GetFeatureName for a "name.event"
 * string and does nothing when it gets null. A call therefore reports only when a monitor is set,
 * the event is not blank, and the control carries a non-blank analytics name.
 */
using System;
using System.Windows;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Holds the global monitoring context. This allows Analytics to attach custom instances for monitoring.
	/// </summary>
	public static class TraceMonitor
	{
		#region Properties

		///<summary>
		/// Gets or sets the <see cref="ITraceMonitor"/> used to retrieve data about features being used.
		///</summary>
		public static ITraceMonitor AnalyticsMonitor
        {
            // Until this is assigned it stays null, and every Track method stays silent.
            get;
            set;
        }
		#endregion

		#region Methods

		internal static void TrackAtomicFeature(DependencyObject control, string traceEvent, object value)
		{
			string feature = GetFeatureName(control, traceEvent);
			if (feature != null)
			{
				// The value is appended as a third segment: control "Grid", event "Sort", value 3
				// gives "Grid.Sort.3". A null or whitespace value gives "Grid.Sort.NULL".
				string valueName = value == null ? null : Convert.ToString(value);
				if (string.IsNullOrWhiteSpace(valueName))
				{
					feature = string.Format("{0}.NULL", feature);
				}
				else
				{
					feature = string.Format("{0}.{1}", feature, valueName);
				}

				TraceMonitor.AnalyticsMonitor.TrackAtomicFeature(feature);
			}
		}

		internal static void TrackAtomicFeature(DependencyObject control, string traceEvent)
		{
			string feature = GetFeatureName(control, traceEvent);
			if (feature != null)
			{
				TraceMonitor.AnalyticsMonitor.TrackAtomicFeature(feature);
			}
		}

		internal static void TrackFeatureStart(DependencyObject control, string traceEvent)
		{
			string feature = GetFeatureName(control, traceEvent);
			if(feature!= null)
			{
				TraceMonitor.AnalyticsMonitor.TrackFeatureStart(feature);
			}
		}

		internal static void TrackFeatureStop(DependencyObject control, string traceEvent)
		{
			string feature = GetFeatureName(control, traceEvent);
			if (feature != null)
			{
				TraceMonitor.AnalyticsMonitor.TrackFeatureEnd(feature);
			}
		}

		internal static void TrackErrorCore(DependencyObject control, string traceEvent, Exception exception)
		{
			string controlName = null;
            // A null exception is dropped before the name is looked up.
            if (exception != null)
            {
                if ((controlName = GetFeatureName(control, traceEvent)) != null)
                {
                    TraceMonitor.AnalyticsMonitor.TrackError(controlName, exception);
                }
            }
		}

		internal static void TrackValueCore(DependencyObject control, string traceEvent, long value)
		{
			string feature = GetFeatureName(control, traceEvent);
			if (feature != null)
			{
				TraceMonitor.AnalyticsMonitor.TrackValue(feature, value);
			}
		}

		private static string GetFeatureName(DependencyObject control, string traceEvent)
		{
			string controlName = null;
			// The short-circuit order means the control's attached name is read only after the
			// monitor and event checks pass.
			if(AnalyticsMonitor == null || string.IsNullOrWhiteSpace(traceEvent) || string.IsNullOrWhiteSpace(controlName = Analytics.GetName(control)))
			{
				return null;
			}

			return string.Format("{0}.{1}", controlName, traceEvent);
		}

		#endregion
	}
}

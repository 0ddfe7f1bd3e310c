using System;

namespace Telerik.Windows.Controls
{
	/// <summary>
	/// Receives the features that the controls report for usage analytics.
	/// </summary>
	public interface ITraceMonitor
	{
		void TrackAtomicFeature(string featureName);

		void TrackFeatureStart(string featureName);

		void TrackFeatureEnd(string featureName);

		void TrackFeatureCancel(string featureName);

		void TrackValue(string featureName, long value);

		void TrackError(string featureName, Exception exception);
	}
}

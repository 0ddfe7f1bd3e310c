using System;
using System.ComponentModel;

namespace Telerik.Windows.Controls.AnalyticsTest
{
	/// <summary>
	/// Represents an <see cref="ITraceMonitor"/> implementation used for testing only.
	/// </summary>
	[DesignTimeVisible(false)]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class TestTraceMonitor : ITraceMonitor
	{
		private static TestTraceMonitor monitorInstance;
		private string currentFeature;

		/// <summary>
		/// The constructor is private so that Initialize is the only way to get the instance.
		/// </summary>
		private TestTraceMonitor()
		{ 
		}

		///<summary>
		/// Occurs when a feature is reported. The reported feature is available through <see cref="CurrentFeature"/>
		/// and is made of the control name and event name (or the atomic feature).
		///</summary>
		public event EventHandler TrackFeature;

		///<summary>
		/// Gets the last reported feature.
		///</summary>
		public string CurrentFeature
		{
			get
			{
				return this.currentFeature;
			}
		}

		///<summary>
		/// Initializes the tesing monitor and sets it to global Analytics monitor(<see cref="TraceMonitor.AnalyticsMonitor"/>).
		///</summary>
		public static TestTraceMonitor Initialize()
		{
            // The first call creates the instance and installs it as the global monitor. Later
            // calls return that instance and never reinstall it, even if AnalyticsMonitor was
            // replaced in between.
            if (monitorInstance == null)
            {
                monitorInstance = new TestTraceMonitor();
                TraceMonitor.AnalyticsMonitor = monitorInstance;
            }
			return monitorInstance;
		} 

		/// <summary>
		/// Raises the <see cref="TrackFeature"/> event
		/// </summary>
		/// <param name="feature"></param>
		private void RaiseEvent(string feature)
		{
			// The feature is stored before the event is raised, so handlers can read
			// CurrentFeature.
			this.currentFeature = feature;

			if (this.TrackFeature != null)
				this.TrackFeature(this, EventArgs.Empty);
		}

        #region Interface implementation
		void ITraceMonitor.TrackAtomicFeature(string featureName)
		{
			this.RaiseEvent(string.Format("TrackAtomicFeature: {0}", featureName));
		}

		void ITraceMonitor.TrackFeatureStart(string featureName)
		{
			this.RaiseEvent(string.Format("TrackFeatureStart: {0}", featureName));
		}

		void ITraceMonitor.TrackFeatureEnd(string featureName)
		{
			this.RaiseEvent(string.Format("TrackFeatureEnd: {0}", featureName));
		}

		void ITraceMonitor.TrackFeatureCancel(string featureName)
		{
			this.RaiseEvent(string.Format("TrackFeatureCancel: {0}", featureName));
		}

		void ITraceMonitor.TrackValue(string featureName, long value)
		{
			// Only the feature name is recorded here; the value is not part of the text.
			this.RaiseEvent(string.Format("TrackValue: {0}", featureName));
		}

		void ITraceMonitor.TrackError(string featureName, Exception exception)
		{
			// A null exception is reported with an empty message rather than throwing.
			this.RaiseEvent(string.Format("TrackException: {0}, ExceptionMessage: {1}", featureName, exception != null ? exception.Message : string.Empty));
		}
        #endregion
    }
}

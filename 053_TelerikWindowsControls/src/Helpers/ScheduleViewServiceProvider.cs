using System;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls.Helpers
{
	/// <summary>
	/// Represents the <see cref="ScheduleViewBase"/> service provider.
	/// </summary>
	class ScheduleViewServiceProvider : IServiceProvider
	{
		/// <summary>
		/// The schedule view itself is the only service.
		/// </summary>
		private ScheduleViewBase scheduleView;

		/// <summary>
		/// Initializes a new instance of the ScheduleViewServiceProvider class.
		/// </summary>
		/// <param name="scheduleView">The schedule view.</param>
		public ScheduleViewServiceProvider(ScheduleViewBase scheduleView)
		{
			this.scheduleView = scheduleView;
		}

        #region IServiceProvider implementation

        /// <summary>
        /// Retrieves service by the given type.
        /// </summary>
        /// <typeparam name="T">The type of service to retrieve.</typeparam>
        /// <returns>A service of the specified type.</returns>
        public T GetService<T>() where T : class
		{
			// Returns the schedule view when it is, or derives from, the requested type; otherwise
			// null.
			return this.scheduleView as T;
		}
		
        /// <summary>
        /// Checks if a service with the given type is registered.
        /// </summary>
        /// <typeparam name="T">The type of service.</typeparam>
        /// <returns>True is registered, False otherwise.</returns>
		public bool HasService<T>() where T : class
		{
			// Matches GetService: true exactly when the view can be cast to the type.
			return this.scheduleView is T;
		}

        #endregion
	}
}

/*
 * Snapshot of appointment selection that AppointmentSelectionHelper builds and
 * AppointmentSelectionBehavior changes in place. Anchor, ranges and currency are read back
 * afterwards, while the modifier flags and the current selected set can only be set internally.
 */
using System;
using System.Collections.Generic;


namespace Telerik.Windows.Controls.ScheduleView
{
	public class AppointmentSelectionState
	{
		public AppointmentSelectionState(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public bool IsMultipleSelection { get; internal set; }

		public bool IsContiguousSelection { get; internal set; }

		public IOccurrence Anchor
		{ get; set; }

		public IDateSpan AnchorRange
		{ get; set; }

		public IDateSpan TargetRange
		{ get; set; }

		public IEnumerable<IOccurrence> CurrentSelectedAppointments
		{ get; internal set; }

		public IAppointment CurrentAppointment
		{ get; set; }

		public IOccurrence CurrentSelected
		{ get; set; }

		public IServiceProvider ServiceProvider
		{ get; private set; }
	}
}

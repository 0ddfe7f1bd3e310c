/*
 * Carries the anchor, current selection and modifier flags that SlotSelectionBehavior reads.
 * GetSelection replaces Anchor on plain clicks.
 */
using System;

namespace Telerik.Windows.Controls.ScheduleView
{
	public class SlotSelectionState
	{
		public SlotSelectionState(IServiceProvider serviceProvider)
		{
			this.ServiceProvider = serviceProvider;
		}

		public bool IsRecurringSelection
		{ get; internal set; }

		public bool IsContiguousSelection
		{ get; internal set; }

		public Slot Anchor
		{ get; internal set; }

		public Slot CurrentSelection
		{ get; internal set; }

		internal IServiceProvider ServiceProvider 
		{ get; private set; }
	}
}

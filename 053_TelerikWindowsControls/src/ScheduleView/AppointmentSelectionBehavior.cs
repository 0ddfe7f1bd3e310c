/*
 * Works out which appointment occurrences are selected after a click, from an
 * AppointmentSelectionState snapshot, the clicked occurrence and the clicked range.
 * GetNewAppointmentSelection first normalises the target, then builds the new set through
 * GetSelectedAppointments. It then moves the anchor and target range on the state, and finally
 * sets the current selection and, when synchronized, the current appointment. Non-recurring
 * occurrences are replaced by their appointment before any comparison, so they match the items
 * kept in the selection. The state object is changed in place, and the caller reads the anchor and
 * currency back from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Telerik.Windows.Controls.ScheduleView
{
	/// <summary>
	/// Represents a class that holds the current state of AppointmentSelection and determines new selection state 
	/// depending on the current state, selected item and modifier keys.
	/// </summary>
	public class AppointmentSelectionBehavior : Freezable
	{
		/// <summary>
		/// Gets or sets whether the current appointment is kept in sync with the selected appointment.
		/// </summary>
		public bool IsSynchronizedWithCurrentItem
		{ get; set; }

		/// <summary>
		/// Calculates the new selection state.
		/// </summary>
		public IEnumerable<IOccurrence> GetNewAppointmentSelection(AppointmentSelectionState state, IOccurrence target, IDateSpan clickedRange)
		{
			// Non-recurring occurrences become their appointment here, so equality checks against
			// the stored selection match.
			target = this.GetItemToSelect(state, target);

			IEnumerable<IOccurrence> newSelection = GetSelectedAppointments(state, target);
			
			// While extending with shift the anchor stays fixed. Otherwise it moves to the target
			// only if the target ended up selected, so a ctrl-click that deselects an item keeps
			// the old anchor.
			if(!state.IsContiguousSelection || state.Anchor == null)
			{
				if (newSelection.Contains(target))
				{
					state.Anchor = target;
					state.AnchorRange = clickedRange;
				}
			}

			state.TargetRange = clickedRange;

			UpdateCurrencyAndSelection(state, newSelection);

			return newSelection;
		}

		protected virtual IEnumerable<IOccurrence> GetSelectedAppointments(AppointmentSelectionState state, IOccurrence target)
		{
			IEnumerable<IOccurrence> newSelection = Enumerable.Empty<IOccurrence>();
			if (state.Anchor != null && state.IsContiguousSelection)
			{
				// ToArray materialises the range once because it is enumerated by both Intersect
				// and Union.
				IEnumerable<IOccurrence> occurrences = this.GetOccurrenceIterationProvider(state).GetOccurrencesBetween(state.Anchor, target).Select(o => this.GetItemToSelect(state, o)).ToArray();
				// The set equals the occurrences between anchor and target. Items already selected
				// come first in their existing order, which decides the next CurrentSelected.
				newSelection = state.CurrentSelectedAppointments.Intersect(occurrences).Union(occurrences);
			}
			else
			{
				newSelection = this.GetItemToSelect(state, target).ToEnumerable();
			}

			if (state.IsMultipleSelection)
			{
				// A ctrl-click on a selected item without shift toggles it off. Any other ctrl
				// selection adds to the current set.
				if (state.CurrentSelectedAppointments.Contains(target) && !state.IsContiguousSelection)
				{
					newSelection = state.CurrentSelectedAppointments.Except(newSelection);
				}
				else
				{
					newSelection = state.CurrentSelectedAppointments.Union(newSelection);
				}
			}

			return newSelection;
		}

		protected virtual void UpdateCurrencyAndSelection(AppointmentSelectionState state, IEnumerable<IOccurrence> newSelection)
		{
			// An empty selection clears CurrentSelected, and the first item of the set becomes the
			// current one.
			state.CurrentSelected = newSelection.FirstOrDefault();
			if (this.IsSynchronizedWithCurrentItem && state.CurrentSelected != null)
			{
				state.CurrentAppointment = state.CurrentSelected.GetMaster();
			}
		}

		protected virtual IOccurrence GetItemToSelect(AppointmentSelectionState state, IOccurrence occurrence)
		{
			// Recurring occurrences are kept as they are, so each occurrence of a series stays
			// distinct.
			if (!occurrence.IsRecurring())
			{
				return occurrence.GetAppointment();
			}

			return occurrence;
		}

		protected IOccurrenceIterationProvider GetOccurrenceIterationProvider(AppointmentSelectionState state)
		{
			return state.ServiceProvider.GetServiceOrThrow<IOccurrenceIterationProvider>();
		}

		protected override Freezable CreateInstanceCore()
		{
			return new AppointmentSelectionBehavior();
		}
	}
}

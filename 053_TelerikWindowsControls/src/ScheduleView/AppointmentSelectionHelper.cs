/*
 * Keeps a schedule view's selected-appointments collection, SelectedAppointment and
 * CurrentAppointment consistent with each other. Attach subscribes to the view's SelectionChanger.
 * ShouldExtendSelectionWithMouse and ExtendSelectionOver then snapshot the current state into an
 * AppointmentSelectionState, let AppointmentSelectionBehavior compute the new selection, and write
 * the result back. Three nestable scope flags mark writes made by the helper itself, so that the
 * notifications those writes cause are not fed back into the selection. The anchor occurrence and
 * range persist between calls, and PrepareState drops them when they lie outside the visible
 * range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Telerik.Windows.Controls.ScheduleView
{
	internal class AppointmentSelectionHelper : IAppointmentSelectionHelper
	{
		/// <summary>
		/// Each flag is active while the helper is writing the matching value; handlers check
		/// IsActive to skip changes the helper caused.
		/// </summary>
		private IScopeFlag supressUpdateCurrent = new NestedScopeFlag();
		private IScopeFlag supressUpdateSelection = new NestedScopeFlag();
		private IScopeFlag supressUpdateSelectedAppointment = new NestedScopeFlag();

		private ISelectionAndCurrency scheduleView;
		private SelectionChanger<IOccurrence> selectionHelper;

		#region Properties

		public IList<IOccurrence> SelectedAppointments
		{
			get { return this.selectionHelper; }
		}

		private IOccurrence SelectedOccurrence
		{
			get { return this.scheduleView.SelectedAppointment; }
			set { this.scheduleView.SelectedAppointment = value; }
		}

		private IAppointment CurrentAppointment
		{
			get { return this.scheduleView.CurrentAppointment; }
			set { this.scheduleView.UpdateCurrentAppointment(value); }
		}

		private AppointmentSelectionBehavior AppointmentSelectionBehavior
		{
			get { return this.scheduleView.AppointmentSelectionBehavior; }
		}

		private IServiceProvider ServiceProvider
		{
			get { return this.scheduleView.GetServiceProvider(); }
		}

		private IOccurrence AnchorOccurrence
		{
			get;
			set;
		}

		private IDateSpan AnchorRange
		{
			get;
			set;
		}

		#endregion Properties

		#region Interface methods

		public void Attach(ISelectionAndCurrency scheduleView)
		{
			this.scheduleView = scheduleView;
			// Requires the view's collection to be a SelectionChanger; with any other type the
			// cast gives null and the subscription throws.
			this.selectionHelper = scheduleView.SelectedAppointments as SelectionChanger<IOccurrence>;
			this.selectionHelper.SelectionChanged += OnSelectedAppointmentsChanged;
		}

		public void Detach()
		{
			this.scheduleView = null;
			this.selectionHelper.SelectionChanged -= OnSelectedAppointmentsChanged;
			this.selectionHelper = null;
		}

		public void UpdateSelectionOnSelectedItemChanged()
		{
			// Marks this change as coming from SelectedAppointment, so a resulting currency change
			// is not pushed back into SelectedAppointment.
			using (this.supressUpdateSelectedAppointment.BeginScope())
			{
				// Skipped while the helper itself is writing the selection or the selected item,
				// which prevents a feedback loop.
				if (!this.supressUpdateSelection.IsActive)
				{
					DateSpan range;
					if (this.SelectedOccurrence != null)
					{
						range = new DateSpan(this.SelectedOccurrence);
					}
					else
					{
						range = null;
					}

					// Acts as a plain click with no modifier keys, so the behavior replaces the
					// selection with this item and may move the anchor to it.
					this.ExtendSelectionOver(this.SelectedOccurrence, range, false, false);
				}
			}
		}

		public void UpdateSelectionOnCurrentChanged()
		{
			using (this.supressUpdateCurrent.BeginScope())
			{
				// Pushes the current appointment into SelectedAppointment only when
				// synchronization is on and the change did not start from a selected-item update.
				if (!this.supressUpdateSelectedAppointment.IsActive && this.AppointmentSelectionBehavior.IsSynchronizedWithCurrentItem)
				{
					this.scheduleView.SelectedAppointment = CurrentAppointment;
				}
			}
		}

		public bool ShouldExtendSelectionWithMouse(IOccurrence item, bool shift, bool ctrl, bool left, bool down)
		{
			bool isExtending = shift || ctrl;
			bool isSelected = this.IsSelected(item);

			// On press, only an unselected item without shift or ctrl acts. On left release, an
			// unselected item with a modifier or any selected item acts. Example: ctrl-press on an
			// unselected item gives false, and the ctrl left-release then gives true.
			return down && !isSelected && !isExtending || !down && left && !isSelected && isExtending || !down && left && isSelected;
		}

		public void ExtendSelectionOver(IOccurrence item, IDateSpan duration, bool shift, bool ctrl)
		{
			AppointmentSelectionState state = this.PrepareState(item, duration, shift, ctrl);

			// The behavior updates anchor and currency on the state, which are then copied back.
			IEnumerable<IOccurrence> newSelection = this.AppointmentSelectionBehavior.GetNewAppointmentSelection(state, item, duration);
			this.UpdateCurrencySelectionAndAnchor(state, newSelection);
		}

		public IDisposable BeginChangeSelection()
		{
			return selectionHelper.BeginChangeSelection();
		}
		#endregion Interface methods

		private bool IsSelected(IOccurrence occurrence)
		{
			// Checks the master appointment too, because non-recurring items are stored as their
			// appointment.
			return this.SelectedAppointments.Contains(occurrence) || this.SelectedAppointments.Contains(occurrence.GetAppointment());
		}

		private void UpdateCurrencySelectionAndAnchor(AppointmentSelectionState state, IEnumerable<IOccurrence> selected)
		{
			// Every flag is active and the collection is changed inside one BeginChangeSelection
			// batch, so the Update handlers ignore these writes.
			using (supressUpdateSelection.BeginScope())
			using (supressUpdateSelectedAppointment.BeginScope())
			using (supressUpdateCurrent.BeginScope())
			using (this.BeginChangeSelection())
			{
				this.SelectedAppointments.Clear();
				this.SelectedAppointments.AddRange(selected);

				this.CurrentAppointment = state.CurrentAppointment;
				this.SelectedOccurrence = state.CurrentSelected;
			}

			// Stored outside the scopes; PrepareState reads it on the next call.
			this.AnchorOccurrence = state.Anchor;
			this.AnchorRange = state.AnchorRange;
		}

		private AppointmentSelectionState PrepareState(IOccurrence item, IDateSpan range, bool shift, bool ctrl)
		{
			// Anchor and selected item become null when they are not visible, and only visible
			// selected items are kept. Ctrl means multiple selection and shift means contiguous.
			return new AppointmentSelectionState(this.ServiceProvider)
			{
				Anchor = this.ValidateWithVisibleRange(this.AnchorOccurrence),
				CurrentAppointment = this.CurrentAppointment,
				CurrentSelected = this.ValidateWithVisibleRange(this.SelectedOccurrence),
				CurrentSelectedAppointments = new List<IOccurrence>(SelectedAppointments.Where(this.IsInVisibleRange)),
				IsMultipleSelection = ctrl,
				IsContiguousSelection = shift,
				AnchorRange = this.AnchorRange,
				TargetRange = range
			};
		}

		private bool IsInVisibleRange(IOccurrence occurrence)
		{
			// The visible span is rebuilt from IRangeData on every call, once per occurrence when
			// used as a filter.
			IRangeData rangeData = this.ServiceProvider.GetServiceOrThrow<IRangeData>();
			return occurrence.IntersectsWith(new DateSpan(rangeData.VisibleRangeStart, rangeData.VisibleRangeDuration));
		}

		private IOccurrence ValidateWithVisibleRange(IOccurrence occurrence)
		{
			IRangeData rangeData = this.ServiceProvider.GetServiceOrThrow<IRangeData>();
			if (!occurrence.IntersectsWith(new DateSpan(rangeData.VisibleRangeStart, rangeData.VisibleRangeDuration)))
			{
				return null;
			}

			return occurrence;
		}

		private void OnSelectedAppointmentsChanged(object sender, SelectionChangedEventArgs e)
		{
			var removedItems = e.RemovedItems.Cast<object>();

			using (this.supressUpdateSelection.BeginScope())
			{
				// If there is no selected item or it was removed, the first remaining item (or
				// null) takes its place. The flag stops this write from rebuilding the selection.
				if (this.SelectedOccurrence == null || removedItems.Any(this.SelectedOccurrence.Equals))
				{
					this.SelectedOccurrence = this.SelectedAppointments.FirstOrDefault();
				}
			}

			// Forwarded to the view only after SelectedOccurrence has been corrected.
			this.NotifySelectionChanged(e);
		}

		private void NotifySelectionChanged(SelectionChangedEventArgs e)
		{
			this.scheduleView.NotifySelectionChanged(e);
		}

		#region Testhooks

		/// <summary>
		/// Exposes the private anchor and IsSelected for tests.
		/// </summary>
		internal class InternalTestHook
		{
			public InternalTestHook(AppointmentSelectionHelper helper)
			{
				this.Helper = helper;
			}

			public AppointmentSelectionHelper Helper
			{
				get;
				private set;
			}

			public IOccurrence AnchorOccurrence
			{
				get
				{
					return this.Helper.AnchorOccurrence;
				}
				set
				{
					this.Helper.AnchorOccurrence = value;
				}
			}

			public bool IsSelected(IOccurrence occurrence)
			{
				return this.Helper.IsSelected(occurrence);
			}
		}
		#endregion Testhooks
	}
}

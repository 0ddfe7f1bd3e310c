using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView {
	/// <summary>
	/// Representation of a time interval in a resource context.
	/// </summary>
	public class Slot : DateSpan, ICopyable<Slot> {
		private RecurrencePattern recurrencePatern;
		private ObservableCollection<object> resources = new ObservableCollection<object>();
		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class.
		/// </summary>
		public Slot() {
			this.TimeZone = TimeZoneInfo.Local;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with the specified start and end time.
		/// </summary>
		/// <param name="start">The start time</param>
		/// <param name="end">The end time</param>
		public Slot(DateTime start, DateTime end)
			: base(start, end) {
			this.TimeZone = TimeZoneInfo.Local;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with the specified start time, end time and resources.
		/// </summary>
		/// <param name="start">The start time</param>
		/// <param name="end">The end time</param>
		/// <param name="resources">The resources tied to this instance.</param>
		public Slot(DateTime start, DateTime end, IEnumerable resources)
			: base(start, end) {
			this.TimeZone = TimeZoneInfo.Local;
			this.resources.AddRange(resources);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with the specified start time, end time, resources and time zone.
		/// </summary>
		/// <param name="start">The start time</param>
		/// <param name="end">The end time</param>
		/// <param name="resources">The resources tied to this instance.</param>
		/// <param name="timeZone">The time zone.</param>
		public Slot(DateTime start, DateTime end, IEnumerable resources, TimeZoneInfo timeZone)
			: base(start, end) {
			this.TimeZone = timeZone;
			this.resources.AddRange(resources);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with IDateSpan.
		/// </summary>
		/// <param name="other">IDateSpan collection </param>
		public Slot(IDateSpan other)
			: base(other) {
			this.TimeZone = TimeZoneInfo.Local;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with IDateSpan.
		/// </summary>
		/// <param name="occurence">Occurrence collection </param>
		public Slot(IOccurrence occurence) : base(occurence) {
			// An appointment supplies the recurrence pattern. A plain occurrence supplies only its
			// parent appointment's time zone and resources, not the pattern.
			var appointment = occurence as IAppointment;

			if (appointment != null) {
				if (appointment.RecurrenceRule != null) {
					this.RecurrencePattern = appointment.RecurrenceRule.Pattern;
				}
			} else {
				var dragDropSlot = occurence as Occurrence;
				if (dragDropSlot != null) {
					appointment = dragDropSlot.Appointment;
				}
			}

			// Without an appointment the slot falls back to the local time zone and no resources.
			TimeZoneInfo timeZone = TimeZoneInfo.Local;

			if (appointment != null) {
				timeZone = appointment.TimeZone;
				this.Resources.AddRange((IEnumerable)appointment.Resources);
			}

			this.TimeZone = timeZone;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with IDateSpan.
		/// </summary>
		/// <param name="other">IDateSpan collection </param>
		/// <param name="resources">The resources tied to this instance.</param>
		public Slot(IDateSpan other, IEnumerable resources)
			: this(other.Start, other.End, resources) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class with IDateSpan and resources and time zone.
		/// </summary>
		/// <param name="other">IDateSpan collection</param>
		/// <param name="resources">The resources tied to this instance.</param>
		/// <param name="timeZone">The time zone.</param>
		public Slot(IDateSpan other, IEnumerable resources, TimeZoneInfo timeZone)
			: this(other.Start, other.End, resources) {
			// This overrides the local time zone set by the chained constructor.
			this.TimeZone = timeZone;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Slot"/> class from another slot.
		/// </summary>
		/// <param name="other">Other slot object to copy.</param>
		public Slot(Slot other)
			: base(other) {
			// The pattern is copied rather than shared, so later edits to this slot's pattern
			// leave the source untouched.
			this.RecurrencePattern = other.RecurrencePattern == null ? null : other.RecurrencePattern.Copy();
			// The resource list is cleared before copying, so the copy holds exactly the source's
			// resources.
			this.Resources.Clear();
			this.resources.AddRange(other.Resources);
			this.IsReadOnly = other.IsReadOnly;
			this.TimeZone = other.TimeZone;
		}

		/// <summary>
		/// Gets or sets the recurrence pattern of the <see cref="Slot"/> object.
		/// </summary>
		/// <value>The recurrence pattern.</value>
		public RecurrencePattern RecurrencePattern {
			get {
				return recurrencePatern;
			}
			set {
				// Change notification is raised only when a different pattern object is assigned.
				if (recurrencePatern != value) {
					recurrencePatern = value;
					OnPropertyChanged(() => this.RecurrencePattern);
				}
			}
		}

		/// <summary>
		/// Gets the collection of resources that are bound to this appointment.
		/// </summary>
		public ObservableCollection<object> Resources {
			get {
				return this.resources;
			}
		}

		/// <summary>
		/// Gets or sets the time zone of the current <see cref="Slot"/> object.
		/// </summary>
		/// <value>The time zone.</value>
		public TimeZoneInfo TimeZone { get; set; }

		/// <summary>
		/// Gets or sets whether the slot is read only.
		/// </summary>
		/// <value><c>true</c> if this slot is read only; otherwise, <c>false</c>.</value>
		public bool IsReadOnly { get; set; }

		internal List<IDecorationBlock> Infos { get; set; }

		#region ICopyable<Slot> Members

		/// <summary>
		/// Creates a new slot object which contains the same data as this instance.
		/// </summary>
		/// <returns></returns>
		public virtual Slot Copy() {
			var result = new Slot();
			result.CopyFrom(this);
			return result;
		}

		/// <summary>
		/// Copies the values from the specified slot.
		/// </summary>
		/// <param name="other">The other.</param>
		public virtual void CopyFrom(Slot other) {
			Slot value = other;
			if (value == null) {
				return;
			}

			this.Start = other.Start;
			this.End = other.End;

			this.IsReadOnly = other.IsReadOnly;

			// An existing pattern is updated in place rather than replaced. If the source has
			// none, the pattern is set to null.
			if (other.RecurrencePattern == null) {
				this.RecurrencePattern = null;
			} else if (this.RecurrencePattern == null) {
				this.RecurrencePattern = other.RecurrencePattern.Copy();
			} else {
				this.RecurrencePattern.CopyFrom(other.RecurrencePattern);
			}

			// Resource references are copied, so both slots refer to the same resource objects.
			this.Resources.Clear();
			this.Resources.AddRange(other.Resources);
			this.TimeZone = other.TimeZone;
		}

		#endregion

		/// <summary>
		/// Determines whether two slots have the same value.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(object obj) {
			var other = obj as Slot;
			// Recurrence patterns are compared with ==, and resources are compared by membership
			// regardless of order. Objects that are not slots fall back to the base comparison.
			return other != null ? this.Start == other.Start
				&& this.End == other.End
				&& this.TimeZone == other.TimeZone
				&& this.RecurrencePattern == other.RecurrencePattern
				&& this.Resources.HaveSameElements<object>(other.Resources) : base.Equals(obj);
		}

		internal void SetResources(IEnumerable<object> parentKeys) {
			this.SetResources(parentKeys, true);
		}

		internal void SetResources(IEnumerable<object> parentResources, bool overrideOldResources) {
			// A null among the incoming resources forces the existing resources to be cleared even
			// when overriding is off. The null itself is never added.
			if (overrideOldResources || parentResources.Contains(null)) {
				this.Resources.Clear();
			}

			// Nulls and resources already present are skipped, so repeated keys do not create
			// duplicates.
			this.Resources.AddRange(parentResources.Where(key => key != null && !this.Resources.Contains(key)));
		}

		internal bool IsIntersectWithAnotherSlot(Slot slotToCompareWith, DateTime end, bool compareResources,
			IEnumerable<IResourceType> resourcesToExclude) {
			bool isIntersected = false;

			// Two non-recurring slots are compared directly as spans; occurrence expansion is
			// needed only when at least one side recurs.
			if (slotToCompareWith.RecurrencePattern == null && this.RecurrencePattern == null) {
				isIntersected = this.IntersectsWith(slotToCompareWith);
			} else {
				// Occurrences are generated from the slot's own start up to the given end, so a
				// recurring series is checked only within that window; a non-recurring side
				// contributes just its own start.
				IEnumerable<DateTime> occurrencesToCompare = slotToCompareWith.RecurrencePattern != null
					? slotToCompareWith.RecurrencePattern.GetOccurrences(slotToCompareWith.Start, slotToCompareWith.Start, end)
					: new[] { slotToCompareWith.Start };
				IEnumerable<DateTime> thisOccurrences = this.RecurrencePattern != null
					? this.RecurrencePattern.GetOccurrences(this.Start, this.Start, end)
					: new[] { this.Start };

				isIntersected = false;

				foreach (DateTime occurrence in thisOccurrences) {
					// Each occurrence keeps the duration of its slot. For example, an occurrence
					// at 10:00 of a 90-minute slot spans 10:00 to 11:30.
					var thisOccurrenceSpan = new DateSpan(occurrence, occurrence.Add(this.Duration()));
					// The other side's occurrences are re-enumerated for every occurrence of this
					// slot. The loop stops at the first overlap found.
					isIntersected = occurrencesToCompare.Any(occ =>
						new DateSpan(occ, occ.Add(slotToCompareWith.Duration())).IntersectsWith(thisOccurrenceSpan));

					if (isIntersected) {
						break;
					}
				}
			}

			if (!compareResources) {
				return isIntersected;
			}

			// When resources are compared, the slots must overlap in time and share a resource,
			// with the given resource types left out. Resources that are not IResource are ignored
			// here.
			return isIntersected && ScheduleViewBase.AreResourcesCollectionIntersect(
				this.Resources.OfType<IResource>(), slotToCompareWith.Resources.OfType<IResource>(), resourcesToExclude);
		}
	}

	/// <summary>
	/// Specifies an object type that contains information about the appointment being dragged.
	/// </summary>
	public class DragDropSlot : Slot {
		/// <summary>
		/// Initializes a new instance of the <see cref="DragDropSlot"/> class.
		/// </summary>
		public DragDropSlot() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="DragDropSlot"/> class.
		/// </summary>
		/// <param name="item">The item.</param>
		public DragDropSlot(IOccurrence item)
			: base(item) {
			// The same lookup as the base constructor: a direct appointment is used first, then
			// the parent appointment of an occurrence.
			var appointment = item as IAppointment;
			if (appointment == null) {
				var occurrence = item as Occurrence;
				if (occurrence != null) {
					appointment = occurrence.Appointment;
				}
			}

			this.Appointment = appointment;
		}

		/// <summary>
		/// Gets the dragged appointment.
		/// </summary>
		/// <value>The appointment.</value>
		public IAppointment Appointment { get; internal set; }

		#region ICopyable<Slot> Overrides

		/// <summary>
		/// Copy this instance.
		/// </summary>
		/// <returns></returns>
		public override Slot Copy() {
			var result = new DragDropSlot();
			result.CopyFrom(this);
			return result;
		}

		/// <summary>
		/// Copies the values from the specified slot.
		/// </summary>
		/// <param name="other">The other.</param>
		public override void CopyFrom(Slot other) {
			// Copying from a slot that is not a DragDropSlot leaves this instance unchanged,
			// including its times and resources.
			DragDropSlot value = other as DragDropSlot;
			if (value == null) {
				return;
			}

			base.CopyFrom(other);

			// The appointment reference is shared, not copied.
			this.Appointment = value.Appointment;
		}

		#endregion
	}
}

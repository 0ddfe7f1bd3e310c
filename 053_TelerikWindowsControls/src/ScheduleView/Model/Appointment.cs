using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// An appointment: while it is edited, its values are read and written on a copy that
    /// EndEdit keeps and CancelEdit drops.
    /// </summary>
    public class Appointment : EditableObjectBase<IAppointment>, IExtendedAppointment
    {
        private DateTime start;
        private DateTime end;
        private string subject;
        private string body;
        private bool isAllDayEvent;
        private TimeZoneInfo timeZone = TimeZoneInfo.Local;
        private IRecurrenceRule recurrenceRule;
        private ICategory category;
        private ITimeMarker timeMarker;
        private Importance importance;
        private ObservableCollection<object> resources = new ObservableCollection<object>();

        public Appointment()
        {
            this.start = DateTime.Now;
            this.end = this.start.AddHours(1);
        }

        public DateTime Start
        {
            get { return this.Storage<Appointment>().start; }
            set { this.Set(ref this.Storage<Appointment>().start, value, "Start"); }
        }

        public DateTime End
        {
            get { return this.Storage<Appointment>().end; }
            set { this.Set(ref this.Storage<Appointment>().end, value, "End"); }
        }

        public string Subject
        {
            get { return this.Storage<Appointment>().subject; }
            set { this.Set(ref this.Storage<Appointment>().subject, value, "Subject"); }
        }

        public string Body
        {
            get { return this.Storage<Appointment>().body; }
            set { this.Set(ref this.Storage<Appointment>().body, value, "Body"); }
        }

        public bool IsAllDayEvent
        {
            get { return this.Storage<Appointment>().isAllDayEvent; }
            set { this.Set(ref this.Storage<Appointment>().isAllDayEvent, value, "IsAllDayEvent"); }
        }

        public TimeZoneInfo TimeZone
        {
            get { return this.Storage<Appointment>().timeZone; }
            set { this.Set(ref this.Storage<Appointment>().timeZone, value, "TimeZone"); }
        }

        public IRecurrenceRule RecurrenceRule
        {
            get { return this.Storage<Appointment>().recurrenceRule; }
            set { this.Set(ref this.Storage<Appointment>().recurrenceRule, value, "RecurrenceRule"); }
        }

        public ICategory Category
        {
            get { return this.Storage<Appointment>().category; }
            set { this.Set(ref this.Storage<Appointment>().category, value, "Category"); }
        }

        public ITimeMarker TimeMarker
        {
            get { return this.Storage<Appointment>().timeMarker; }
            set { this.Set(ref this.Storage<Appointment>().timeMarker, value, "TimeMarker"); }
        }

        public Importance Importance
        {
            get { return this.Storage<Appointment>().importance; }
            set { this.Set(ref this.Storage<Appointment>().importance, value, "Importance"); }
        }

        public IList Resources
        {
            get { return this.Storage<Appointment>().resources; }
        }

        /// <summary>
        /// Whether the appointment is selected in the view.
        /// </summary>
        public bool IsSelected { get; set; }

        public virtual IRecurrenceRule CreateRecurrenceRule(RecurrencePattern pattern)
        {
            return new RecurrenceRule(pattern);
        }

        public override IAppointment Copy()
        {
            var copy = (IAppointment)Activator.CreateInstance(this.GetType());
            copy.CopyFrom(this);
            return copy;
        }

        public override void CopyFrom(IAppointment other)
        {
            this.Start = other.Start;
            this.End = other.End;
            this.Subject = other.Subject;
            this.IsAllDayEvent = other.IsAllDayEvent;
            this.TimeZone = other.TimeZone;
            this.RecurrenceRule = other.RecurrenceRule == null ? null : other.RecurrenceRule.Copy();
            var extended = other as IExtendedAppointment;
            if (extended != null)
            {
                this.Body = extended.Body;
                this.Category = extended.Category;
                this.TimeMarker = extended.TimeMarker;
                this.Importance = extended.Importance;
            }

            var storage = this.Storage<Appointment>();
            storage.resources = new ObservableCollection<object>(other.Resources.Cast<object>());
            this.OnPropertyChanged("Resources");
        }

        public override string ToString()
        {
            return this.Subject;
        }

        private void Set<TValue>(ref TValue field, TValue value, string propertyName)
        {
            if (!Equals(field, value))
            {
                field = value;
                this.OnPropertyChanged(propertyName);
            }
        }
    }
}

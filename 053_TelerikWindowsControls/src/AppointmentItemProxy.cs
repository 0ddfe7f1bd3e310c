using System;
using System.Collections.Generic;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// Defines the appointment proxy that carries appointment information and occurrence state.
    /// </summary>
    public class AppointmentItemProxy : DependencyObject
    {
        /// <summary>
        /// Identifies the <see cref="RecurrenceState"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty RecurrenceStateProperty =
            DependencyProperty.Register("RecurrenceState", typeof(RecurrenceState), typeof(AppointmentItemProxy), new PropertyMetadata(RecurrenceState.Master));

        /// <summary>
        /// Identifies the <see cref="End"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty EndProperty = DependencyProperty.Register(
            "End", typeof(DateTime), typeof(AppointmentItemProxy), new PropertyMetadata(new DateTime(1000, 1, 1, 1, 0, 0)));

        /// <summary>
        /// Identifies the <see cref="IsAllDayEvent"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty IsAllDayEventProperty = DependencyProperty.Register(
            "IsAllDayEvent", typeof(bool), typeof(AppointmentItemProxy), new PropertyMetadata(false));

        /// <summary>
        /// Identifies the <see cref="Start"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty StartProperty = DependencyProperty.Register(
            "Start", typeof(DateTime), typeof(AppointmentItemProxy), new PropertyMetadata(new DateTime(1000, 1, 1)));

        /// <summary>
        /// Identifies the <see cref="Subject"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty SubjectProperty =
            DependencyProperty.Register(
                "Subject", typeof(string), typeof(AppointmentItemProxy), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="TimeMarker"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty TimeMarkerProperty =
            DependencyProperty.Register(
                "TimeMarker", typeof(ITimeMarker), typeof(AppointmentItemProxy), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Category"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty CategoryProperty =
            DependencyProperty.Register("Category", typeof(ICategory), typeof(AppointmentItemProxy), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="Importance"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty ImportanceProperty =
            DependencyProperty.Register("Importance", typeof(Importance), typeof(AppointmentItemProxy), new PropertyMetadata(Importance.None));

        /// <summary>
        /// Identifies the <see cref="Body"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty BodyProperty =
            DependencyProperty.Register("Body", typeof(string), typeof(AppointmentItemProxy), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the <see cref="Appointment"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty AppointmentProperty =
           DependencyProperty.Register("Appointment", typeof(IAppointment), typeof(AppointmentItemProxy), new PropertyMetadata(null));

        /// <summary>
        /// Identifies the <see cref="GroupResources"/> <see cref="DependencyProperty"/>.
        /// </summary>
        public static readonly DependencyProperty GroupResourcesProperty =
            DependencyProperty.Register("GroupResources", typeof(IEnumerable<IResource>), typeof(AppointmentItemProxy), null);

        /// <summary>
        /// Initializes a new instance of the <see cref="AppointmentItemProxy"/> class.
        /// </summary>
        public AppointmentItemProxy()
        {
        }

        /// <summary>
        /// Gets or sets the occurrence's recurrence state.
        /// </summary>
        public RecurrenceState RecurrenceState
        {
            get { return (RecurrenceState)this.GetValue(AppointmentItemProxy.RecurrenceStateProperty); }
            set { this.SetValue(AppointmentItemProxy.RecurrenceStateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the end date of the underlying item.
        /// </summary>
        public DateTime End
        {
            get { return (DateTime)this.GetValue(AppointmentItemProxy.EndProperty); }
            set { this.SetValue(AppointmentItemProxy.EndProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is all day event].
        /// </summary>
        public bool IsAllDayEvent
        {
            get { return (bool)this.GetValue(AppointmentItemProxy.IsAllDayEventProperty); }
            set { this.SetValue(AppointmentItemProxy.IsAllDayEventProperty, value); }
        }

        /// <summary>
        /// Gets or sets the start date of the underlying item.
        /// </summary>
        public DateTime Start
        {
            get { return (DateTime)this.GetValue(AppointmentItemProxy.StartProperty); }
            set { this.SetValue(AppointmentItemProxy.StartProperty, value); }
        }

        /// <summary>
        /// Gets or sets the subject of the underlying item.
        /// </summary>
        public string Subject
        {
            get { return (string)this.GetValue(AppointmentItemProxy.SubjectProperty); }
            set { this.SetValue(AppointmentItemProxy.SubjectProperty, value); }
        }

        /// <summary>
        /// Gets or sets the time marker of the underlying item.
        /// </summary>
        public ITimeMarker TimeMarker
        {
            get { return (ITimeMarker)this.GetValue(AppointmentItemProxy.TimeMarkerProperty); }
            set { this.SetValue(AppointmentItemProxy.TimeMarkerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the category of the underlying item.
        /// </summary>
        public ICategory Category
        {
            get { return (ICategory)this.GetValue(AppointmentItemProxy.CategoryProperty); }
            set { this.SetValue(AppointmentItemProxy.CategoryProperty, value); }
        }

        /// <summary>
        /// Gets or sets the importance of the underlying item.
        /// </summary>
        public Importance Importance
        {
            get { return (Importance)this.GetValue(AppointmentItemProxy.ImportanceProperty); }
            set { this.SetValue(AppointmentItemProxy.ImportanceProperty, value); }
        }

        /// <summary>
        /// Gets or sets the body of the underlying item.
        /// </summary>
        public string Body
        {
            get { return (string)this.GetValue(AppointmentItemProxy.BodyProperty); }
            set { this.SetValue(AppointmentItemProxy.BodyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the wrapped appointment.
        /// </summary>
        public IAppointment Appointment
        {
            get { return (IAppointment)this.GetValue(AppointmentItemProxy.AppointmentProperty); }
            set { this.SetValue(AppointmentItemProxy.AppointmentProperty, value); }
        }

        /// <summary>
        /// Gets or sets the group resources.
        /// </summary>
        public IEnumerable<IResource> GroupResources
        {
            get { return (IEnumerable<IResource>)this.GetValue(AppointmentItemProxy.GroupResourcesProperty); }
            set { this.SetValue(AppointmentItemProxy.GroupResourcesProperty, value); }
        }

        /// <summary>
        /// Provides string representation of this appointment proxy.
        /// </summary>
        /// <returns>String representation of this appointment proxy.</returns>
        public override string ToString()
        {
            // Start and End are formatted with the current culture.
            return string.Format("{0} : {1} - {2}", this.Subject, this.Start, this.End);
        }

        /// <summary>
        /// Takes the occurrence's own Start and End, not the appointment's, so each recurring
        /// instance shows its own times.
        /// </summary>
        internal void CopyFrom(AppointmentsHelper.OccurrenceInfo occurrenceInfo)
        {
            this.GroupResources = occurrenceInfo.GroupResources;
            Occurrence occurrence = occurrenceInfo.Occurrence;
            // RecurrenceState is read from the occurrence, so an exception or occurrence keeps its
            // state instead of the master default.
            this.RecurrenceState = occurrence.State;
            IAppointment appointment = occurrence.Appointment;

            this.Appointment = appointment;
            this.IsAllDayEvent = appointment.IsAllDayEvent;
            this.Start = occurrence.Start;
            this.End = occurrence.End;
            this.Subject = appointment.Subject;

            // Category, TimeMarker and Importance are copied only from extended appointments;
            // otherwise they keep whatever values they held before.
            var extendedAppointment = appointment as IExtendedAppointment;
            if (extendedAppointment != null)
            {
                this.Category = extendedAppointment.Category;
                this.TimeMarker = extendedAppointment.TimeMarker;
                this.Importance = extendedAppointment.Importance;
            }

            // Body is filled only for the concrete Appointment type, so a reused proxy can still
            // show a previous body.
            var dataBoundAppointment = appointment as Appointment;
            if (dataBoundAppointment != null)
            {
                this.Body = dataBoundAppointment.Body;
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// The rule of a recurring appointment.
    /// </summary>
    public class RecurrenceRule : ViewModelBase, IRecurrenceRule
    {
        private RecurrencePattern pattern;
        private readonly ObservableCollection<IExceptionOccurrence> exceptions = new ObservableCollection<IExceptionOccurrence>();

        public RecurrenceRule()
        {
        }

        public RecurrenceRule(RecurrencePattern pattern)
        {
            this.pattern = pattern;
        }

        public RecurrencePattern Pattern
        {
            get { return this.pattern; }
            set
            {
                if (this.pattern != value)
                {
                    this.pattern = value;
                    this.OnPropertyChanged("Pattern");
                }
            }
        }

        public ICollection<IExceptionOccurrence> Exceptions
        {
            get { return this.exceptions; }
        }

        public virtual IAppointment CreateExceptionAppointment(IAppointment master)
        {
            var exception = master.Copy();
            exception.RecurrenceRule = null;
            return exception;
        }

        public void AddException(DateTime exceptionDate, IAppointment appointment)
        {
            this.exceptions.Add(new ExceptionOccurrence { ExceptionDate = exceptionDate, Appointment = appointment });
        }

        public void AddException(DateTime exceptionDate)
        {
            this.AddException(exceptionDate, null);
        }

        public bool RemoveException(IAppointment appointment)
        {
            var exception = this.exceptions.FirstOrDefault(e => e.Appointment == appointment);
            return exception != null && this.exceptions.Remove(exception);
        }

        public bool RestoreException(DateTime exceptionDate)
        {
            var exception = this.exceptions.FirstOrDefault(e => e.ExceptionDate == exceptionDate);
            return exception != null && this.exceptions.Remove(exception);
        }

        public IRecurrenceRule Copy()
        {
            var copy = new RecurrenceRule();
            copy.CopyFrom(this);
            return copy;
        }

        public void CopyFrom(IRecurrenceRule other)
        {
            this.Pattern = other.Pattern == null ? null : other.Pattern.Copy();
            this.exceptions.Clear();
            foreach (var exception in other.Exceptions)
            {
                this.exceptions.Add(new ExceptionOccurrence { ExceptionDate = exception.ExceptionDate, Appointment = exception.Appointment });
            }
        }
    }

    /// <summary>
    /// A changed or deleted occurrence of a series.
    /// </summary>
    public class ExceptionOccurrence : IExceptionOccurrence
    {
        public DateTime ExceptionDate { get; set; }

        public IAppointment Appointment { get; set; }
    }
}

using System;
using System.Globalization;
using System.Windows;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The dialog that asks whether a change applies to one occurrence or to the whole series.
    /// </summary>
    public class RecurrenceChoiceDialogViewModel : SchedulerDialogViewModel
    {
        public RecurrenceChoiceDialogViewModel(IScheduleViewDialogHost dialogHost, Occurrence occurrence, RecurrenceChoiceDialogMode mode, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose)
            : this(dialogHost, occurrence, mode, confirmDialogClose, null)
        {
        }

        public RecurrenceChoiceDialogViewModel(IScheduleViewDialogHost dialogHost, Occurrence occurrence, RecurrenceChoiceDialogMode mode, Func<SchedulerDialogViewModel, bool?, bool> confirmDialogClose, CultureInfo culture)
            : base(dialogHost, confirmDialogClose)
        {
            this.Occurrence = occurrence;
            this.RecurrenceChoiceDialogMode = mode;
            this.Culture = culture ?? CultureInfo.CurrentCulture;
            this.SelectedRecurrenceMode = RecurrenceMode.Occurrence;
        }

        public Occurrence Occurrence { get; private set; }

        public RecurrenceChoiceDialogMode RecurrenceChoiceDialogMode { get; private set; }

        public CultureInfo Culture { get; private set; }

        public RecurrenceMode SelectedRecurrenceMode { get; set; }

        /// <summary>
        /// The occurrence the choice applies to.
        /// </summary>
        public Occurrence GetUpdatedOccurrence()
        {
            return this.Occurrence;
        }
    }
}

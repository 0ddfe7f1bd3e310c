using System;
using ArtOfTest.WebAii.Design.UI.Scheduling;
using Telerik.TestStudio.Shared.Communication.Transports;
using Telerik.Windows.Controls.ScheduleView;
using Xunit;

namespace ArtOfTest.WebAii.Design.Tests
{
    /// <summary>
    /// The scheduling wizard's recurrence: a job's schedule read as a recurrence pattern (an update shows it, the
    /// start-time check walks it) and the pattern written back into the schedule the job is queued with.
    /// </summary>
    public class SchedulingRecurrenceTests
    {
        [Fact]
        public void ScheduleToPatternAndBack_KeepsEveryRecurrenceField()
        {
            var schedule = new Schedule
            {
                IsRecurring = true,
                TimeToRun = new DateTime(2026, 1, 5, 9, 30, 0),
                Frequency = (int)RecurrenceFrequency.Weekly,
                Interval = 2,
                DaysOfWeekMask = (int)(RecurrenceDays.Monday | RecurrenceDays.Wednesday),
                FirstDayOfWeek = DayOfWeek.Monday,
                MaxOccurrences = 4
            };

            RecurrencePattern pattern = SchedulingRecurrenceViewModel.CreatePatternByRunSchedule(schedule);

            Assert.Equal(new[] { new DateTime(2026, 1, 5, 9, 30, 0), new DateTime(2026, 1, 7, 9, 30, 0), new DateTime(2026, 1, 19, 9, 30, 0), new DateTime(2026, 1, 21, 9, 30, 0) },
                pattern.GetOccurrences(schedule.TimeToRun, schedule.TimeToRun, DateTime.MaxValue));

            Schedule written = SchedulingRecurrenceViewModel.UpdateScheduleRecurringInfo(pattern, new Schedule { TimeToRun = schedule.TimeToRun });

            Assert.True(written.IsRecurring);
            Assert.Equal(schedule.Frequency, written.Frequency);
            Assert.Equal(schedule.Interval, written.Interval);
            Assert.Equal(schedule.DaysOfWeekMask, written.DaysOfWeekMask);
            Assert.Equal(schedule.FirstDayOfWeek, written.FirstDayOfWeek);
            Assert.Equal(schedule.MaxOccurrences, written.MaxOccurrences);
            Assert.Null(written.DayOfMonth);
            Assert.Null(written.RecursUntil);
        }
    }
}

using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Telerik.Windows.Controls.ScheduleView;
using Xunit;

namespace Telerik.Windows.Controls.ScheduleView.Tests
{
    public class RecurrenceTests
    {
        private static readonly CultureInfo Culture = CultureInfo.InvariantCulture;

        private static DateTime D(int month, int day, int hour = 9)
        {
            return new DateTime(2026, month, day, hour, 0, 0);
        }

        [Fact]
        public void WeeklyPatternGivesTheMaskedDaysOfEveryOtherWeek()
        {
            // Thursday 1 Jan 2026; weeks start on Sunday in the invariant culture.
            var pattern = new RecurrencePattern(Culture)
            {
                Frequency = RecurrenceFrequency.Weekly,
                Interval = 2,
                DaysOfWeekMask = RecurrenceDays.Monday | RecurrenceDays.Friday,
            };

            var starts = pattern.GetOccurrences(D(1, 1), D(1, 1), D(1, 31)).ToArray();

            Assert.Equal(new[] { D(1, 2), D(1, 12), D(1, 16), D(1, 26), D(1, 30) }, starts);
        }

        [Theory]
        [InlineData(-1, RecurrenceDays.Friday, 30)]   // last Friday of January 2026
        [InlineData(2, RecurrenceDays.WeekDays, 2)]   // second working day
        [InlineData(3, RecurrenceDays.Sunday, 18)]
        public void MonthlyNthPatternPicksTheOrdinalDay(int ordinal, RecurrenceDays days, int expectedDay)
        {
            var pattern = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Monthly, DayOrdinal = ordinal, DaysOfWeekMask = days };

            Assert.Equal(D(1, expectedDay), pattern.GetOccurrences(D(1, 1), D(1, 1), D(1, 31)).Single());
        }

        [Fact]
        public void YearlyPatternSkipsYearsWithoutTheDay()
        {
            var start = new DateTime(2024, 2, 29, 8, 0, 0);
            var pattern = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Yearly, MonthOfYear = 2, DaysOfMonth = new[] { 29 } };

            var starts = pattern.GetOccurrences(start, start, new DateTime(2033, 1, 1)).ToArray();

            Assert.Equal(new[] { start, start.AddYears(4), start.AddYears(8) }, starts);
        }

        [Fact]
        public void MaxOccurrencesCountsFromTheSeriesStart()
        {
            var pattern = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Daily, MaxOccurrences = 5 };

            var starts = pattern.GetOccurrences(D(3, 1), D(3, 4), DateTime.MaxValue).ToArray();

            Assert.Equal(new[] { D(3, 4), D(3, 5) }, starts);
        }

        [Fact]
        public void RecursUntilIsTheLastPossibleStart()
        {
            var pattern = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Hourly, Interval = 6, RecursUntil = D(3, 2, 3) };

            Assert.Equal(new[] { D(3, 1, 9), D(3, 1, 15), D(3, 1, 21), D(3, 2, 3) }, pattern.GetOccurrences(D(3, 1, 9), DateTime.MinValue, DateTime.MaxValue));
        }

        [Fact]
        public void OpenEndedSeriesRunsUpToTheLastDate()
        {
            // The scheduler asks for all starts up to DateTime.MaxValue and takes what it needs.
            var pattern = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Minutely, Interval = 30 };

            Assert.Equal(D(1, 1).AddMinutes(90), pattern.GetOccurrences(D(1, 1), D(1, 1), DateTime.MaxValue).Skip(3).First());
            var late = new DateTime(9999, 12, 30);
            var daily = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Daily };
            Assert.Equal(new[] { late }, daily.GetOccurrences(late, late, DateTime.MaxValue).ToArray());
        }

        [Fact]
        public void AppointmentOccurrencesLeaveOutDeletedAndReplaceChangedOnes()
        {
            var appointment = new Appointment { Subject = "Nightly run", Start = D(5, 4, 22), End = D(5, 4, 23) };
            appointment.RecurrenceRule = appointment.CreateRecurrenceRule(new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Daily });
            appointment.RecurrenceRule.AddException(D(5, 5, 22));
            var moved = appointment.RecurrenceRule.CreateExceptionAppointment(appointment);
            moved.Start = D(5, 6, 20);
            moved.End = D(5, 6, 21);
            appointment.RecurrenceRule.AddException(D(5, 6, 22), moved);

            var occurrences = appointment.GetOccurrences(D(5, 4, 0), D(5, 8, 0));

            Assert.Equal(new[] { D(5, 4, 22), D(5, 6, 20), D(5, 7, 22) }, occurrences.Select(o => o.Start));
            Assert.Equal(new[] { RecurrenceState.Occurrence, RecurrenceState.Exception, RecurrenceState.Occurrence }, occurrences.Select(o => o.State).ToArray());
            Assert.Equal(D(5, 6, 22), occurrences[1].OriginalStart);
            Assert.Same(moved, occurrences[1].GetAppointment());
            Assert.Same(appointment, occurrences[1].GetMaster());
            Assert.Null(moved.RecurrenceRule);
            Assert.True(occurrences[1].IsRecurring());
        }

        [Fact]
        public void OccurrenceStartedBeforeTheRangeStillShows()
        {
            var appointment = new Appointment { Start = D(5, 4, 22), End = D(5, 5, 2) };
            appointment.RecurrenceRule = new RecurrenceRule(new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Daily, MaxOccurrences = 2 });

            Assert.Equal(new[] { D(5, 4, 22), D(5, 5, 22) }, appointment.GetOccurrences(D(5, 5, 0), D(5, 9, 0)).Select(o => o.Start));
            Assert.Empty(new Appointment { Start = D(5, 4, 22), End = D(5, 4, 23) }.GetOccurrences(D(5, 4, 23), D(5, 5, 0)));
        }

        [Fact]
        public void EditingAppointmentKeepsEndedChangesAndDropsCancelledOnes()
        {
            var appointment = new Appointment { Subject = "Run", Start = D(6, 1), End = D(6, 1, 10) };
            IEditableObject editable = appointment;

            editable.BeginEdit();
            appointment.Subject = "Changed";
            Assert.Equal("Changed", appointment.Subject);
            editable.CancelEdit();
            Assert.Equal("Run", appointment.Subject);

            editable.BeginEdit();
            appointment.End = D(6, 1, 11);
            editable.EndEdit();
            Assert.Equal(D(6, 1, 11), appointment.End);
        }
    
        [Theory]
        [InlineData(RecurrenceFrequency.Weekly, 1, RecurrenceDays.Monday, null, true)]
        [InlineData(RecurrenceFrequency.Weekly, 1, RecurrenceDays.None, null, false)]  // a week without days
        [InlineData(RecurrenceFrequency.Daily, 0, RecurrenceDays.EveryDay, null, false)] // no interval
        [InlineData(RecurrenceFrequency.Monthly, 1, RecurrenceDays.Friday, 0, false)]   // no such ordinal
        [InlineData(RecurrenceFrequency.None, 1, RecurrenceDays.None, null, false)]
        public void DialogAcceptsOnlyPatternsThatMakeASeries(RecurrenceFrequency frequency, int interval, RecurrenceDays days, int? ordinal, bool valid)
        {
            var pattern = new RecurrencePattern(Culture) { Frequency = frequency, Interval = interval, DaysOfWeekMask = days, DayOrdinal = ordinal };

            Assert.Equal(valid, RecurrencePattern.IsValidPattern(pattern));
        }

        [Fact]
        public void OccurrenceMayNotOutlastTheGapToTheNextOne()
        {
            var weekly = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Weekly, DaysOfWeekMask = RecurrenceDays.Monday | RecurrenceDays.Thursday };
            var hourly = new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Hourly, Interval = 4 };

            Assert.Equal(TimeSpan.FromDays(3), weekly.GetMaxDaysDuration());
            Assert.Equal(TimeSpan.FromHours(4), hourly.GetMaxDaysDuration());
        }

        [Theory]
        [InlineData(RecurrenceFrequency.Monthly, 1, 28)]  // Feb 28 to Mar 1
        [InlineData(RecurrenceFrequency.Yearly, 1, 2)]    // Jan 1 to Jan 2
        public void OccurrenceMayNotOutlastTheGapBetweenChosenDaysOrTheWrapToTheNextPeriod(RecurrenceFrequency frequency, int first, int last)
        {
            var pattern = new RecurrencePattern(Culture) { Frequency = frequency, DaysOfMonth = new[] { last, first }, MonthOfYear = 1 };

            Assert.Equal(TimeSpan.FromDays(1), pattern.GetMaxDaysDuration());
        }

        [Fact]
        public void RestoringAnExceptionBringsTheOccurrenceBack()
        {
            var appointment = new Appointment { Start = D(7, 1), End = D(7, 1, 10) };
            appointment.RecurrenceRule = new RecurrenceRule(new RecurrencePattern(Culture) { Frequency = RecurrenceFrequency.Daily });
            appointment.RecurrenceRule.AddException(D(7, 2));

            Assert.DoesNotContain(D(7, 2), appointment.GetOccurrences(D(7, 1, 0), D(7, 4, 0)).Select(o => o.Start));
            Assert.True(appointment.RecurrenceRule.RestoreException(D(7, 2)));
            Assert.Contains(D(7, 2), appointment.GetOccurrences(D(7, 1, 0), D(7, 4, 0)).Select(o => o.Start));
        }
    }
}

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.ScheduleView;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The timeline view: the visible days laid out along a horizontal time ruler, appointments in rows under it.
    /// </summary>
    public class TimelineViewDefinition : MultidayViewDefinition
    {
        public static readonly DependencyProperty StretchAppointmentsProperty =
            DependencyProperty.Register("StretchAppointments", typeof(bool), typeof(TimelineViewDefinition), new PropertyMetadata(false));

        public static readonly DependencyProperty ApplyStartEndTimeToEachDayProperty =
            DependencyProperty.Register("ApplyStartEndTimeToEachDay", typeof(bool), typeof(TimelineViewDefinition), new PropertyMetadata(false, OnApplyStartEndTimeToEachDayChanged));

        static TimelineViewDefinition()
        {
            TitleProperty.OverrideMetadata(typeof(TimelineViewDefinition), new FrameworkPropertyMetadata("Timeline"));
            OrientationProperty.OverrideMetadata(typeof(TimelineViewDefinition), new FrameworkPropertyMetadata(Orientation.Horizontal));
        }

        /// <summary>
        /// Whether appointments fill the height of their row rather than keeping their own height.
        /// </summary>
        public bool StretchAppointments
        {
            get { return (bool)this.GetValue(StretchAppointmentsProperty); }
            set { this.SetValue(StretchAppointmentsProperty, value); }
        }

        /// <summary>
        /// Whether the day start and end times cut every day of the timeline, instead of only the first and last.
        /// </summary>
        public bool ApplyStartEndTimeToEachDay
        {
            get { return (bool)this.GetValue(ApplyStartEndTimeToEachDayProperty); }
            set { this.SetValue(ApplyStartEndTimeToEachDayProperty, value); }
        }

        /// <summary>
        /// The ticks of the time ruler's group row: one a day.
        /// </summary>
        internal ITickProvider GetGroupTickLength()
        {
            return new FixedTickProvider(new DateTimeInterval(0, 1));
        }

        protected override Freezable CreateInstanceCore()
        {
            return new TimelineViewDefinition();
        }

        private static void OnApplyStartEndTimeToEachDayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TimelineViewDefinition)d).OnPropertyChanged(new PropertyChangedEventArgs("ApplyStartEndTimeToEachDay"));
        }
    }
}

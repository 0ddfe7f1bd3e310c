using System;
using System.Windows;

namespace Telerik.Windows.Controls.ScheduleView
{
    /// <summary>
    /// Exposes the data of a time ruler item through read-only dependency properties.
    /// </summary>
    public sealed class TimerRulerItemProxy : DependencyObject, ITimeRange, ITimePoint
    {
        /// <summary>
        /// The keys stay private, so only this class can write the values. Outside code sees
        /// read-only properties.
        /// </summary>
        private static readonly DependencyPropertyKey DateTimePropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("DateTime",
            typeof(DateTime), typeof(TimerRulerItemProxy), null);

        private static readonly DependencyPropertyKey DurationPropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("Duration",
            typeof(TimeSpan), typeof(TimerRulerItemProxy), null);

        private static readonly DependencyPropertyKey FormattedValuePropertyKey =
            DependencyPropertyExtensions.RegisterReadOnly("FormattedValue",
            typeof(string), typeof(TimerRulerItemProxy), null);

        /// <summary>
        /// Identifies the <see cref="DateTime"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DateTimeProperty =
            DateTimePropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="Duration"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DurationProperty =
            DurationPropertyKey.DependencyProperty;

        /// <summary>
        /// Identifies the <see cref="FormattedValue"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty FormattedValueProperty =
            FormattedValuePropertyKey.DependencyProperty;

        /// <summary>
        /// <see cref="TimerRulerItemProxy"/> constructor.
        /// </summary>
        internal TimerRulerItemProxy()
        {
        }

        /// <summary>
        /// Gets the point in time the current item represents.
        /// </summary>
        /// <value>
        /// The point in time the current item represents.
        /// </value>
        public DateTime DateTime
        {
            get { return (DateTime)this.GetValue(TimerRulerItemProxy.DateTimeProperty); }
            private set { this.SetValue(TimerRulerItemProxy.DateTimePropertyKey, value); }
        }

        /// <summary>
        /// Gets the time span (duration) the current item represents.
        /// </summary>
        /// <value>
        /// The time span (duration) the current item represents.
        /// </value>
        public TimeSpan Duration
        {
            get { return (TimeSpan)this.GetValue(TimerRulerItemProxy.DurationProperty); }
            private set { this.SetValue(TimerRulerItemProxy.DurationPropertyKey, value); }
        }

        /// <summary>
        /// Gets the formatted <see cref="TimerRulerItemProxy"/> instance.
        /// </summary>
        /// <value>
        /// The formatted <see cref="TimerRulerItemProxy"/> instance.
        /// </value>
        public string FormattedValue
        {
            get { return (string)this.GetValue(TimerRulerItemProxy.FormattedValueProperty); }
            private set { this.SetValue(TimerRulerItemProxy.FormattedValuePropertyKey, value); }
        }

        /// <summary>
        /// Changing Data has no effect on the exposed properties until UpdateData runs.
        /// </summary>
        internal ITimeRange Data { get; set; }

        /// <summary>
        /// Copies Data into the dependency properties so bindings refresh. FormattedValue is
        /// computed from Data, not from the values just set, so the three assignments can run in
        /// any order.
        /// </summary>
        internal void UpdateData(IFormatProvider formatInfo, ViewDefinitionBase tickFormatProvider)
        {
            // A null Data keeps the previous values instead of clearing them.
            if (this.Data == null)
            {
                return;
            }

            this.DateTime = Data.DateTime;
            this.Duration = Data.Duration;
            // tickFormatProvider is dereferenced whenever Data is set, so it must be non-null
            // then.
            this.FormattedValue = tickFormatProvider.FormatTimerulerItemContent(
                formatInfo, this.Data);
        }
    }
}

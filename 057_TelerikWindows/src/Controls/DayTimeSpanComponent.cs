namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Represents a time picker component that holds days.
    /// </summary>
    public sealed class DayTimeSpanComponent : StepTimeSpanComponentBase
    {
        static DayTimeSpanComponent()
        {
            // Days default to 0 to 30 with the base step of 1.
            MaximumProperty.OverrideMetadata(typeof(DayTimeSpanComponent), new PropertyMetadata(30m));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DayTimeSpanComponent"/> class.
        /// </summary>
        public DayTimeSpanComponent()
        {
            // Set within the scope so the localized default does not count as a user header.
            using (this.ResetDefaultHeaderScope = new InternalScope())
            {
                this.SetCurrentValue(HeaderProperty, LocalizationManager.GetString("TimeSpanPicker_Days"));
            }
        }

        /// <summary>
        /// Gets the ticks from an item.
        /// </summary>
        public override long GetTicksFromItem(object item)
        {
            if (item != null)
            {
                decimal resultAmountOfTime;
                // Parses the item's text with the UI culture. Items that fail to parse give 0
                // ticks, as does null.
                if (decimal.TryParse(item.ToString(), NumberStyles.Any, Thread.CurrentThread.CurrentUICulture, out resultAmountOfTime))
                {
                    // Goes through double, so fractional days like 1.5 give 36 hours of ticks,
                    // with double rounding.
                    return TimeSpan.FromDays((double)resultAmountOfTime).Ticks;
                }
            }

            return 0;
        }

        internal override string GetDefaultHeader()
        {
            return LocalizationManager.GetString("TimeSpanPicker_Days");
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable" /> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            return new DayTimeSpanComponent();
        }
    }
}

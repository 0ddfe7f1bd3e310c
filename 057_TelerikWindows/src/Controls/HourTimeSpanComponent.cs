namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Represents a time picker component that holds hours.
    /// </summary>
    public sealed class HourTimeSpanComponent : StepTimeSpanComponentBase
    {
        static HourTimeSpanComponent()
        {
            // Hours default to 0 to 24 in steps of 1, so 24 itself is an item.
            MaximumProperty.OverrideMetadata(typeof(HourTimeSpanComponent), new PropertyMetadata(24m));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HourTimeSpanComponent"/> class.
        /// </summary>
        public HourTimeSpanComponent()
        {
            // Inside the scope the localized header is not taken as user-set, so it can later be
            // relocalized.
            using (this.ResetDefaultHeaderScope = new InternalScope())
            {
                this.SetCurrentValue(HeaderProperty, LocalizationManager.GetString("TimeSpanPicker_Hours"));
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
                // Parsing uses the UI culture; any text that fails yields 0 ticks.
                if (decimal.TryParse(item.ToString(), NumberStyles.Any, Thread.CurrentThread.CurrentUICulture, out resultAmountOfTime))
                {
                    // Half an hour (0.5) gives 18,000,000,000 ticks.
                    return TimeSpan.FromHours((double)resultAmountOfTime).Ticks;
                }
            }

            return 0;
        }

        internal override string GetDefaultHeader()
        {
            return LocalizationManager.GetString("TimeSpanPicker_Hours");
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable" /> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            return new HourTimeSpanComponent();
        }
    }
}

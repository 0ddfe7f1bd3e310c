namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Represents a time picker component that holds minutes.
    /// </summary>
    public sealed class MinuteTimeSpanComponent : StepTimeSpanComponentBase
    {
        static MinuteTimeSpanComponent()
        {
            // Minutes default to 0 to 60 in steps of 10, seven items, 60 included.
            MaximumProperty.OverrideMetadata(typeof(MinuteTimeSpanComponent), new PropertyMetadata(60m));
            StepProperty.OverrideMetadata(typeof(MinuteTimeSpanComponent), new PropertyMetadata(10m));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MinuteTimeSpanComponent"/> class.
        /// </summary>
        public MinuteTimeSpanComponent()
        {
            // The scope keeps this header from being marked as user-set.
            using (this.ResetDefaultHeaderScope = new InternalScope())
            {
                this.SetCurrentValue(HeaderProperty, LocalizationManager.GetString("TimeSpanPicker_Minutes"));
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
                // Parses with the UI culture; failure or null gives 0 ticks.
                if (decimal.TryParse(item.ToString(), NumberStyles.Any, Thread.CurrentThread.CurrentUICulture, out resultAmountOfTime))
                {
                    // Item 10 gives 6,000,000,000 ticks.
                    return TimeSpan.FromMinutes((double)resultAmountOfTime).Ticks;
                }
            }

            return 0;
        }

        internal override string GetDefaultHeader()
        {
            return LocalizationManager.GetString("TimeSpanPicker_Minutes");
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable" /> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            return new MinuteTimeSpanComponent();
        }
    }
}

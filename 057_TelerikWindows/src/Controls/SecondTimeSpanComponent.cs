namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Represents a time picker component that holds seconds.
    /// </summary>
    public sealed class SecondTimeSpanComponent : StepTimeSpanComponentBase
    {
        static SecondTimeSpanComponent()
        {
            // Seconds default to 0 to 60 in steps of 10, with 60 included.
            MaximumProperty.OverrideMetadata(typeof(SecondTimeSpanComponent), new PropertyMetadata(60m));
            StepProperty.OverrideMetadata(typeof(SecondTimeSpanComponent), new PropertyMetadata(10m));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SecondTimeSpanComponent"/> class.
        /// </summary>
        public SecondTimeSpanComponent()
        {
            // The scope keeps this header from being marked as user-set.
            using (this.ResetDefaultHeaderScope = new InternalScope())
            {
                this.SetCurrentValue(HeaderProperty, LocalizationManager.GetString("TimeSpanPicker_Seconds"));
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
                    // Item 10 gives 100,000,000 ticks.
                    return TimeSpan.FromSeconds((double)resultAmountOfTime).Ticks;
                }
            }

            return 0;
        }

        internal override string GetDefaultHeader()
        {
            return LocalizationManager.GetString("TimeSpanPicker_Seconds");
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable" /> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            return new SecondTimeSpanComponent();
        }
    }
}

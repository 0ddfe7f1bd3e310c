namespace Telerik.Windows.Controls
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Windows;

    /// <summary>
    /// Represents a time picker component that holds milliseconds.
    /// </summary>
    public sealed class MillisecondTimeSpanComponent : StepTimeSpanComponentBase
    {
        static MillisecondTimeSpanComponent()
        {
            // Milliseconds default to 0 to 1000 in steps of 100, eleven items.
            MaximumProperty.OverrideMetadata(typeof(MillisecondTimeSpanComponent), new PropertyMetadata(1000m));
            StepProperty.OverrideMetadata(typeof(MillisecondTimeSpanComponent), new PropertyMetadata(100m));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MillisecondTimeSpanComponent"/> class.
        /// </summary>
        public MillisecondTimeSpanComponent()
        {
            // The scope keeps this default header eligible for later localized resets.
            using (this.ResetDefaultHeaderScope = new InternalScope())
            {
                this.SetCurrentValue(HeaderProperty, LocalizationManager.GetString("TimeSpanPicker_Milliseconds"));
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
                // Null or unparsable items count as zero ticks.
                if (decimal.TryParse(item.ToString(), NumberStyles.Any, Thread.CurrentThread.CurrentUICulture, out resultAmountOfTime))
                {
                    // One millisecond is 10,000 ticks, so item 100 gives 1,000,000 ticks.
                    return TimeSpan.FromMilliseconds((double)resultAmountOfTime).Ticks;
                }
            }

            return 0;
        }

        internal override string GetDefaultHeader()
        {
            return LocalizationManager.GetString("TimeSpanPicker_Milliseconds");
        }

        /// <summary>
        /// When implemented in a derived class, creates a new instance of the <see cref="T:System.Windows.Freezable" /> derived class.
        /// </summary>
        /// <returns>
        /// The new instance.
        /// </returns>
        protected override Freezable CreateInstanceCore()
        {
            return new MillisecondTimeSpanComponent();
        }
    }
}

/*
 * Stores a nullable bubble size for a categorical point through the chart property system. The
 * setter only calls SetValue with the registered key, and OnPropertyChanged copies the new value
 * into the field. It then marks the point empty when either the value or the bubble size is empty.
 * The tooltip and the default label both read that cached size.
 */
using System;
using System.ComponentModel;
using Telerik.Windows.Controls.Charting;
using Telerik.Windows.Controls.Converters;

namespace Telerik.Charting
{
    /// <summary>
    /// Default data point used in <see cref="T:BubbleSeriesModel"/>
    /// </summary>
    public class BubbleDataPoint : CategoricalDataPoint, IBubbleDataPoint
    {
        /// <summary>
        /// Registered with the All invalidate flag, so a bubble size change is reported to the
        /// chart area with every invalidate flag set.
        /// </summary>
        internal static readonly int BubbleSizePropertyKey = PropertyKeys.Register(typeof(BubbleDataPoint), "BubbleSize", ChartAreaInvalidateFlags.All);

        /// <summary>
        /// Placeholders are {0} bubble size, {1} value, {2} category and {3} the environment
        /// newline.
        /// </summary>
        const string DefaultFormatString = "BubbleSize: {0}{3}Value: {1}{3}Category: {2}";

        private double? bubbleSize;

        /// <summary>
        /// Gets or sets the size of the bubble.
        /// </summary>
        [TypeConverter(typeof(StringToDoubleConverter))]
        public double? BubbleSize
        {
            get
            {
                return this.bubbleSize;
            }
            set
            {
                // The field is not written here; it is updated only when OnPropertyChanged
                // receives this key.
                this.SetValue(BubbleSizePropertyKey, value);
            }
        }

        internal override void OnPropertyChanged(RadPropertyEventArgs e)
        {
            if (e.Key == BubbleSizePropertyKey)
            {
                this.bubbleSize = (double?)e.NewValue;
                // With no explicit label, a change notification is raised for the label key so
                // that a label shown from GetDefaultLabel, which is the bubble size, is refreshed.
                if (this.label == null)
                {
                    this.RaisePropertyChanged(null, LabelPropertyKey);
                }
            }
            base.OnPropertyChanged(e);
            // Runs after the base handler for every key; for example, Value 5 with a null bubble
            // size leaves the point empty.
            this.isEmpty = CheckIsEmpty(this.Value) || CheckIsEmpty(this.bubbleSize);
        }

        internal override object GetTooltipValue()
        {
            // No tooltip until both the categorical and numerical plots are assigned.
            if (this.categoricalPlot == null || this.numericalPlot == null)
            {
                return null;
            }
            object category = this.GetDisplayCategoryForTooltip();
            return string.Format(DefaultFormatString, this.BubbleSize, this.Value, category, System.Environment.NewLine);
        }

        internal override object GetDefaultLabel()
        {
            return this.bubbleSize;
        }
    }
}

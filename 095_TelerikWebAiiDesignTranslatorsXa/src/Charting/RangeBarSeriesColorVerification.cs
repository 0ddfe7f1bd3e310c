/*
 * Verifies the color value of a range bar series as a string property. The "rangebar" tag and the
 * ChartSeriesRangeBar type go to the base. GetValueByProperty reads RangeBarSeriesColorValue from
 * the element cast with CastAs<ChartSeriesRangeBar>(), and GetQuickTasks offers one color task.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// DataContract Name fixes the serialized name "RadChartRangeBarSeriesColorVerification"
    /// independently of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartRangeBarSeriesColorVerification")]
    public class RangeBarSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RangeBarSeriesColorVerification()
            : base("rangebar", typeof(ChartSeriesRangeBar))
        {

        }

        /// <summary>
        /// The description is always "RangeBar series color"; the other values come from the
        /// caller.
        /// </summary>
        public RangeBarSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("rangebar", element, value, typeof(ChartSeriesRangeBar), propertyName, "RangeBar series color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesRangeBar rangeBarSeries = this.ControlElement.CastAs<ChartSeriesRangeBar>();
            // Only "RangeBarSeriesColorValue" is handled, matched exactly. Any other name, null
            // included, throws InvalidOperationException naming it.
            switch (name)
            {
                case "RangeBarSeriesColorValue":
                    return rangeBarSeries.RangeBarSeriesColorValue;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new array with one color quick task is created on each call.
            return new IQuickTask[] { new RangeBarSeriesColorQuickTask() };
        }

        #endregion
    }
}

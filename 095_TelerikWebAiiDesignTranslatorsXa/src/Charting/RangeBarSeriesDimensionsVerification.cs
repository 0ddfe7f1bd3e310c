/*
 * Verifies a range bar series' bar height and bar width as double properties. The property name
 * chooses which of the two GetValueByProperty reads from the element cast to ChartSeriesRangeBar.
 * GetQuickTasks offers a height task followed by a width task.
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
    /// The base is the double-property descriptor, matching the numeric BarHeight and BarWidth
    /// values.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartRangeBarSeriesDimensionsVerification")]
    public class RangeBarSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public RangeBarSeriesDimensionsVerification()
            : base("rangebar", typeof(ChartSeriesRangeBar))
        {

        }

        /// <summary>
        /// The description comes from the caller, because one class serves both dimensions.
        /// </summary>
        public RangeBarSeriesDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("rangebar", element, value, typeof(ChartSeriesRangeBar), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesRangeBar setRangeBarSeries = this.ControlElement.CastAs<ChartSeriesRangeBar>();
            // "BarHeight" and "BarWidth" are matched exactly and case-sensitively.
            switch (name)
            {
                case "BarHeight":
                    return setRangeBarSeries.BarHeight;

                case "BarWidth":
                    return setRangeBarSeries.BarWidth;

                // Any other name, null included, throws with the name in brackets.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The order is fixed, height before width, and a new array is built on each call.
            return new IQuickTask[] { new RangeBarSeriesBarHeightQuickTask(), new RangeBarSeriesBarWidthQuickTask() };
        }

        #endregion
    }
}

/*
 * Verifies the chart type reported by a range bar series. The constructors bind the base to the
 * "rangebar" tag and ChartSeriesRangeBar. GetValueByProperty reads ChartType from the element cast
 * with CastAs<ChartSeriesRangeBar>(), and GetQuickTasks offers one type quick task.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// DataContract Name fixes the serialized name "RadChartRangeBarSeriesTypeVerification"
    /// independent of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartRangeBarSeriesTypeVerification")]
    public class RangeBarSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RangeBarSeriesTypeVerification()
            : base("rangebar", typeof(ChartSeriesRangeBar))
        {

        }

        /// <summary>
        /// The description is always "Series type"; the element, value and property name are
        /// supplied by the caller.
        /// </summary>
        public RangeBarSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("rangebar", element, value, typeof(ChartSeriesRangeBar), propertyName, "Series type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesRangeBar rangeBarSeries = this.ControlElement.CastAs<ChartSeriesRangeBar>();
            // Only "ChartType" is accepted. Any other name, null included, throws with the name in
            // brackets.
            switch (name)
            {
                case "ChartType":
                    return rangeBarSeries.ChartType;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A fresh one-element array is returned per call.
            return new IQuickTask[] { new RangeBarSeriesTypeQuickTask() };
        }

        #endregion
    }
}

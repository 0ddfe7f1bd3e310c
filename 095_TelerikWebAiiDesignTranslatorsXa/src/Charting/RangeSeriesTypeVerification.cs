/*
 * Verifies the chart type reported by a range series. The base is bound to the "range" tag and
 * ChartSeriesRange. GetValueByProperty reads ChartType from the element cast with
 * CastAs<ChartSeriesRange>(), and GetQuickTasks offers one type quick task.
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
    /// DataContract Name keeps the serialized name "RadChartRangeSeriesTypeVerification" fixed
    /// regardless of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartRangeSeriesTypeVerification")]
    public class RangeSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RangeSeriesTypeVerification()
            : base("range", typeof(ChartSeriesRange))
        {

        }

        /// <summary>
        /// The description is always "Series type"; only the element, value and property name vary.
        /// </summary>
        public RangeSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("range", element, value, typeof(ChartSeriesRange), propertyName, "Series type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesRange rangeSeries = this.ControlElement.CastAs<ChartSeriesRange>();
            // "ChartType" is the only handled name. Any other name, null included, throws with the
            // name shown in brackets.
            switch (name)
            {
                case "ChartType":
                    return rangeSeries.ChartType;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new one-element array is returned on each call.
            return new IQuickTask[] { new RangeSeriesTypeQuickTask() };
        }

        #endregion
    }
}

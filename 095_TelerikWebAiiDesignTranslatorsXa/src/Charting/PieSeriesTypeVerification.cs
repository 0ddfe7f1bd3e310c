/*
 * Verifies the chart type reported by a pie series. The constructors bind the base descriptor to
 * the "pie" tag and ChartSeriesPie. GetValueByProperty reads ChartType from the element cast with
 * CastAs<ChartSeriesPie>(), and GetQuickTasks offers one type quick task.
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
    /// The serialized contract name is "RadChartPieSeriesTypeVerification" regardless of the class
    /// name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartPieSeriesTypeVerification")]
    public class PieSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public PieSeriesTypeVerification()
            : base("pie", typeof(ChartSeriesPie))
        {

        }

        /// <summary>
        /// The description is always "Series type"; only the element, value and property name vary.
        /// </summary>
        public PieSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("pie", element, value, typeof(ChartSeriesPie), propertyName, "Series type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesPie pieSeries = this.ControlElement.CastAs<ChartSeriesPie>();
            // "ChartType" is the only handled name. Anything else, null included, throws with the
            // name in brackets.
            switch (name)
            {
                case "ChartType":
                    return pieSeries.ChartType;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Builds a new one-element array per call.
            return new IQuickTask[] { new PieSeriesTypeQuickTask() };
        }

        #endregion
    }
}

/*
 * Verifies the chart type reported by a line series. The constructors bind the base descriptor to
 * the "line" tag and ChartSeriesLine. GetValueByProperty reads ChartType from the element cast
 * with CastAs<ChartSeriesLine>(), and GetQuickTasks exposes one matching quick task.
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
    /// The DataContract Name is the serialized type name: renaming the class keeps it, and editing
    /// the string changes it.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartLineSeriesTypeVerification")]
    public class LineSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public LineSeriesTypeVerification()
            : base("line", typeof(ChartSeriesLine))
        {

        }

        /// <summary>
        /// The description is always "Series type", the same text used by the pie, range bar, range
        /// and spline area type verifications.
        /// </summary>
        public LineSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("line", element, value, typeof(ChartSeriesLine), propertyName, "Series type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesLine lineSeries = this.ControlElement.CastAs<ChartSeriesLine>();
            // "ChartType" is the only accepted name, matched exactly. Any other name, null
            // included, throws InvalidOperationException and puts the name in brackets in the
            // message.
            switch (name)
            {
                case "ChartType":
                    return lineSeries.ChartType;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new array holding a single type quick task is built on every call.
            return new IQuickTask[] { new LineSeriesTypeQuickTask() };
        }

        #endregion
    }
}

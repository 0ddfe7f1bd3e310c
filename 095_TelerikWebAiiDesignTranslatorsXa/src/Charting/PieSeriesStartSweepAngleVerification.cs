/*
 * Verifies the start and sweep angles of a pie series as double properties. One class covers both
 * angles, and the property name decides which angle GetValueByProperty reads from the element cast
 * to ChartSeriesPie. GetQuickTasks offers a start-angle task and a sweep-angle task, in that
 * order.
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
    /// The base is the double-property descriptor, not the string one used for color, label and
    /// type.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartPieSeriesStartSweepAngleVerification")]
    public class PieSeriesStartSweepAngleVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public PieSeriesStartSweepAngleVerification()
            : base("pie", typeof(ChartSeriesPie))
        {

        }

        /// <summary>
        /// The caller also supplies the description, so each of the two angle properties can carry
        /// its own text.
        /// </summary>
        public PieSeriesStartSweepAngleVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("pie", element, value, typeof(ChartSeriesPie), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesPie pieSeries = this.ControlElement.CastAs<ChartSeriesPie>();
            // The names are matched exactly and case-sensitively against the two angle properties.
            switch (name)
            {
                case "PieStartAngle":
                    return pieSeries.PieStartAngle;

                case "PieSweepAngle":
                    return pieSeries.PieSweepAngle;              

                // Any name other than "PieStartAngle" or "PieSweepAngle", null included, throws
                // InvalidOperationException.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // The order is fixed: start angle first, then sweep angle, in a new array on each
            // call.
            return new IQuickTask[] { new PieSeriesStartAngleQuickTask(),new PieSeriesSweepAngleQuickTask() };
        }

        #endregion
    }
}

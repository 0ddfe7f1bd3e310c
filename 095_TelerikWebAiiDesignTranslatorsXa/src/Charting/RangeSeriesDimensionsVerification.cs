/*
 * Verifies four numeric values of a range series as double properties: range width, X value, and
 * the two Y values. The property name selects which one GetValueByProperty reads from the element
 * cast with CastAs<ChartSeriesRange>(). GetQuickTasks offers one task per value, in the same order
 * the switch lists them.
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
    /// The base is the double-property descriptor, since all four values read here are compared as
    /// numbers.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartRangeSeriesDimensionsVerification")]
    public class RangeSeriesDimensionsVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        public RangeSeriesDimensionsVerification()
            : base("range", typeof(ChartSeriesRange))
        {

        }

        /// <summary>
        /// The caller supplies the description, so each of the four properties can carry its own
        /// text.
        /// </summary>
        public RangeSeriesDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("range", element, value, typeof(ChartSeriesRange), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesRange rangeSeries = this.ControlElement.CastAs<ChartSeriesRange>();
            // The four names are matched exactly and case-sensitively; for example, "y1value" does
            // not reach Y1Value.
            switch (name)
            {
                case "RangeWidth":
                    return rangeSeries.RangeWidth;

                case "XValue":
                    return rangeSeries.XValue;              

                case "Y1Value":
                    return rangeSeries.Y1Value;

                case "Y2Value":
                    return rangeSeries.Y2Value;
                // Any other name, null included, throws InvalidOperationException with the name in
                // brackets.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Builds a new array on each call: RangeWidth, XValue, Y1Value, then Y2Value.
            return new IQuickTask[] { new RangeSeriesRangeWidthQuickTask(), new RangeSeriesXValuePropertyQuickTask(), new RangeSeriesY1ValuePropertyQuickTask(), new RangeSeriesY2ValuePropertyQuickTask() };
        }

        #endregion
    }
}

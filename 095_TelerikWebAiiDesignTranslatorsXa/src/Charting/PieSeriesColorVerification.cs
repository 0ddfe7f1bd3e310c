/*
 * Verifies a pie series' color value as a string property. The "pie" tag and the ChartSeriesPie
 * type go to the base descriptor. GetValueByProperty reads PieSeriesColorValue from the element
 * cast with CastAs<ChartSeriesPie>(), and GetQuickTasks offers one color quick task.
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
    /// The contract name "RadChartPieSeriesColorVerification" is what DataContractSerializer
    /// writes, whatever the class is called.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartPieSeriesColorVerification")]
    public class PieSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public PieSeriesColorVerification()
            : base("pie", typeof(ChartSeriesPie))
        {

        }

        /// <summary>
        /// The description is always "Pie series color"; the element, value and property name come
        /// from the caller.
        /// </summary>
        public PieSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("pie", element, value, typeof(ChartSeriesPie), propertyName, "Pie series color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            ChartSeriesPie pieSeries = this.ControlElement.CastAs<ChartSeriesPie>();
            // "PieSeriesColorValue" is the only recognized name, matched case-sensitively. Any
            // other name, null included, throws with the name shown in brackets.
            switch (name)
            {
                case "PieSeriesColorValue":
                    return pieSeries.PieSeriesColorValue;
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Returns a fresh one-element array on each call.
            return new IQuickTask[] { new PieSeriesColorQuickTask() };
        }

        #endregion
    }
}

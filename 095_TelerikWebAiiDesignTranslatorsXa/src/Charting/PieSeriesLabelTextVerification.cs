/*
 * Checks the label text of a pie chart series. The base is bound to the "pie" tag and
 * ChartSeriesPie, and both readers view the element with As<ChartSeriesPie>(). GetValueByProperty
 * returns LabelText for the single property it handles, and ExtractData records the same text in a
 * DescriptorValueStore. GetQuickTasks offers one label-text task.
 */
using System;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml.Charting.Series;

namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    /// <summary>
    /// DataContract Name keeps the serialized name fixed as
    /// "RadChartPieSeriesLabelTextVerification", independent of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartPieSeriesLabelTextVerification")]
    public class PieSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public PieSeriesLabelTextVerification()
            : base("pie", typeof(ChartSeriesPie))
        {

        }

        /// <summary>
        /// The description is always "Pie series label text".
        /// </summary>
        public PieSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("pie", element, value, typeof(ChartSeriesPie), propertyName, "Pie series label text")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // This reads the element as ChartSeriesPie, the same as ExtractData below.
            ChartSeriesPie pieSeriesItemLabel = this.ControlElement.As<ChartSeriesPie>();
            // Only the exact, case-sensitive name "LabelText" returns a value.
            switch (name)
            {
                case "LabelText":
                    return pieSeriesItemLabel.LabelText;
                // Any other name, null included, throws; with null the brackets in the message are
                // empty.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            // The key is this descriptor's PropertyName, whatever property it names, and the
            // stored value is always LabelText.
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesPie>().LabelText);
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // A new array holding one label-text quick task is returned on every call.
            return new IQuickTask[] { new PieSeriesLabelTextQuickTask() };
        }

        #endregion 

    }
}

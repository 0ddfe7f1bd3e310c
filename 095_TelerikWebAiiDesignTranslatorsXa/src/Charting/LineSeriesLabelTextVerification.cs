/*
 * Checks the label text of a line chart series. The base descriptor is bound to the "line" tag and
 * the ChartSeriesLine type, and the text is read from the element viewed with
 * As<ChartSeriesLine>(). GetValueByProperty returns the text for one named property, while
 * ExtractData writes it into a value store. GetQuickTasks offers a single label-text task.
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
    /// DataContract Name fixes the serialized contract name, so DataContractSerializer keeps
    /// writing "RadChartLineSeriesLabelTextVerification" even if the class is renamed; editing this
    /// string changes what it writes and expects.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartLineSeriesLabelTextVerification")]
    public class LineSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Passes only the "line" tag and the series type to the base; no element, value or
        /// property name is set by this overload.
        /// </summary>
        public LineSeriesLabelTextVerification()
            : base("line", typeof(ChartSeriesLine))
        {

        }

        /// <summary>
        /// The caller gives the element, value and property name, but the description is always
        /// "Line series label text".
        /// </summary>
        public LineSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("line", element, value, typeof(ChartSeriesLine), propertyName, "Line series label text")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // This reads the element as ChartSeriesLine, the same as ExtractData below.
            ChartSeriesLine lineSeriesItemLabel = this.ControlElement.As<ChartSeriesLine>();
            // The match is exact and case-sensitive, so "labeltext" does not count as "LabelText".
            switch (name)
            {
                case "LabelText":
                    return lineSeriesItemLabel.LabelText;
                // Any other name, a null name included, ends here; a null name leaves the brackets
                // in the message empty.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            // Stores the label text under this descriptor's PropertyName key, reading it directly
            // rather than through GetValueByProperty.
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesLine>().LabelText);
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call builds a new one-element array.
            return new IQuickTask[] { new LineSeriesLabelTextQuickTask() };
        }

        #endregion

    }
}

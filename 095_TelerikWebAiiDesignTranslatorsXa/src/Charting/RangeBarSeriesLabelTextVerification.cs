/*
 * Checks the label text of a range bar series. The base is bound to the "rangebar" tag and
 * ChartSeriesRangeBar, and both readers view the element with As<ChartSeriesRangeBar>().
 * GetValueByProperty returns LabelText when asked for "LabelText", and ExtractData records the
 * same text in the value store. GetQuickTasks offers one label-text task.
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
    /// The serialized contract name stays "RadChartRangeBarSeriesLabelTextVerification" even if the
    /// class is renamed.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartRangeBarSeriesLabelTextVerification")]
    public class RangeBarSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public RangeBarSeriesLabelTextVerification()
            : base("rangebar", typeof(ChartSeriesRangeBar))
        {

        }

        /// <summary>
        /// The description is always "RangeBar series label text".
        /// </summary>
        public RangeBarSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("rangebar", element, value, typeof(ChartSeriesRangeBar), propertyName, "RangeBar series label text")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // This reads the element as ChartSeriesRangeBar, the same as ExtractData below.
            ChartSeriesRangeBar rangeBarSeriesItemLabel = this.ControlElement.As<ChartSeriesRangeBar>();
            // "LabelText" must match exactly, including case.
            switch (name)
            {
                case "LabelText":
                    return rangeBarSeriesItemLabel.LabelText;
                // Every other name, null included, throws; a null name leaves the brackets in the
                // message empty.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            // Writes LabelText under this descriptor's PropertyName key directly, without going
            // through GetValueByProperty.
            dataStore.Add(this.PropertyName, this.ControlElement.As<ChartSeriesRangeBar>().LabelText);
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Returns a newly built one-element array each time.
            return new IQuickTask[] { new RangeBarSeriesLabelTextQuickTask() };
        }

        #endregion 

    }
}

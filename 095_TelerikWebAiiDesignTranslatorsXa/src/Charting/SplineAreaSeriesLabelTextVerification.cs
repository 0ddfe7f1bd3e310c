/*
 * Checks the label text of a spline area series. The base is bound to the "splinearea" tag and
 * ChartSeriesSplineArea, and the text is read from the element viewed with
 * As<ChartSeriesSplineArea>(). GetValueByProperty returns it for "LabelText", and ExtractData
 * stores it in a value store. GetQuickTasks offers one label-text task.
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
    /// The contract name "RadChartSplineAreaSeriesLabelTextVerification" is what
    /// DataContractSerializer uses, independent of the class name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSplineAreaSeriesLabelTextVerification")]
    public class SplineAreaSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        public SplineAreaSeriesLabelTextVerification()
            : base("splinearea", typeof(ChartSeriesSplineArea))
        {

        }

        /// <summary>
        /// The description is always "Spline area series label text".
        /// </summary>
        public SplineAreaSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("splinearea", element, value, typeof(ChartSeriesSplineArea), propertyName, "Spline area series label text")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            // This reads the element as ChartSeriesSplineArea, the same as ExtractData below.
            ChartSeriesSplineArea splineSeriesItemLabel = this.ControlElement.As<ChartSeriesSplineArea>();
            // "LabelText" is matched exactly. Here LabelText is looked up on the
            // ChartSeriesSplineArea static type, with no cast.
            switch (name)
            {
                case "LabelText":
                    return splineSeriesItemLabel.LabelText;
                // Any other name, null included, throws; a null name gives empty brackets in the
                // message.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            // The explicit cast makes the compiler bind LabelText as seen through the
            // ChartSeriesArea type. The result is stored under this descriptor's PropertyName key.
            dataStore.Add(this.PropertyName, ((ChartSeriesArea)this.ControlElement.As<ChartSeriesSplineArea>()).LabelText);
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            // Each call returns a new one-element array.
            return new IQuickTask[] { new SplineAreaSeriesLabelTextQuickTask() };
        }

        #endregion 

    }
}

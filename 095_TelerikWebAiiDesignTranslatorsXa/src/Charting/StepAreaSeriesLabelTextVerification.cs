namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// CodedUITest control property verification descriptor for the LabelText property of the ChartSeriesStepArea object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStepAreaSeriesLabelTextVerification")]
    public class StepAreaSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepAreaSeriesLabelTextVerification()
            : base("steparea",
                    typeof(ChartSeriesStepArea))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public StepAreaSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("steparea",
                    element,
                    value,
                    typeof(ChartSeriesStepArea),
                    propertyName,
                    "StepArea series label text")
        {
        }

        /// <summary>
        /// Extract descriptor data from the application via the HostAdapter.
        /// </summary>
        /// <param name="hostApp">The host application to extract the data from.</param>
        /// <param name="dataStore">The value store.</param>
        /// <see cref="IExtractData" />
        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            // Extraction reads LabelText from the step area series itself and stores it under
            // PropertyName, so a later run compares against this captured text.
            dataStore.Add(PropertyName, ControlElement.As<ChartSeriesStepArea>().LabelText);
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // Verification casts the same element to ChartSeriesStepArea, the series type used
            // during extraction, so extraction and checking read LabelText the same way.
            ChartSeriesStepArea control = ControlElement.CastAs<ChartSeriesStepArea>();

            // Only "LabelText" is handled here, and it must match the key used when extracting.
            switch (name)
            {
                case "LabelText":
                    return control.LabelText;
                default:
                    // An unknown name fails the step instead of comparing against null.
                    throw new InvalidOperationException(
                                            "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// Add Value available quick tasks {This is in addition to the base class'} 
        /// </summary>
        /// <see cref="IQuickTasks" />
        public IQuickTask[] GetQuickTasks()
        {
            // This quick task creates the label text check that the extraction above stores values
            // for.
            return new IQuickTask[] { 
                new StepAreaSeriesLabelTextQuickTask()
            };
        }


    }
}

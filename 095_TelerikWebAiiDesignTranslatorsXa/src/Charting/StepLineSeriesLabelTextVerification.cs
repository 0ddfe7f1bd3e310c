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
    /// CodedUITest control property verification descriptor for the LabelText property of the ChartSeriesStepLine object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStepLineSeriesLabelTextVerification")]
    public class StepLineSeriesLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepLineSeriesLabelTextVerification()
            : base("stepline",
                    typeof(ChartSeriesStepLine))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public StepLineSeriesLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("stepline",
                    element,
                    value,
                    typeof(ChartSeriesStepLine),
                    propertyName,
                    "StepLine series label text")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // Verification reads LabelText through ChartSeriesStepLine, as extraction below does.
            ChartSeriesStepLine control = ControlElement.CastAs<ChartSeriesStepLine>();

            // Only "LabelText" is accepted, and it matches the key ExtractData stores.
            switch (name)
            {
                case "LabelText":
                    return control.LabelText;
                default:
                    // Any other name throws and fails the step.
                    throw new InvalidOperationException(
                                            "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        /// <summary>
        /// Extract descriptor data from the application via the HostAdapter.
        /// </summary>
        /// <param name="hostApp">The host application to extract the data from.</param>
        /// <param name="dataStore">The value store.</param>
        /// <see cref="IExtractData" />
        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            // The captured text is stored under PropertyName, so the expected value for later runs
            // comes from the series at record time.
            dataStore.Add(PropertyName, ControlElement.As<ChartSeriesStepLine>().LabelText);
        }

        /// <summary>
        /// Add Value available quick tasks {This is in addition to the base class'} 
        /// </summary>
        /// <see cref="IQuickTasks" />
        public IQuickTask[] GetQuickTasks()
        {
            // This single quick task offers the step line label text check.
            return new IQuickTask[] { 
                new StepLineSeriesLabelTextQuickTask()
            };
        }


    }
}

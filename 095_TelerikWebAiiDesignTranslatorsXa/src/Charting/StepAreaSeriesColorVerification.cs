namespace Telerik.WebAii.Design.Translators.Xaml.Charting
{
    using System;
    using System.Runtime.Serialization;
    using System.Windows.Forms;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Controls.Xaml.Charting.Series;

    /// <summary>
    /// CodedUITest control property verification descriptor for the StepAreaSeriesColor property of the StepArea object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStepAreaSeriesColorVerification")]
    public class StepAreaSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepAreaSeriesColorVerification()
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
        public StepAreaSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("steparea",
                    element,
                    value,
                    typeof(ChartSeriesStepArea),
                    propertyName,
                    "StepArea series color")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a step area series; the only property read is its colour value,
            // which is compared as a string.
            ChartSeriesStepArea control = ControlElement.CastAs<ChartSeriesStepArea>();

            // This switch accepts only the colour value name, matched exactly.
            switch (name)
            {
                case "StepAreaSeriesColorValue":
                    // The colour is compared as a string, so the expected value must use the same
                    // textual form the control returns.
                    return control.StepAreaSeriesColorValue;
                default:
                    // Any other name throws, which keeps a mistyped stored property from passing
                    // silently.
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
            // This single quick task offers the colour check for this element.
            return new IQuickTask[] { 
                new StepAreaSeriesColorQuickTask()
            };
        }


    }
}

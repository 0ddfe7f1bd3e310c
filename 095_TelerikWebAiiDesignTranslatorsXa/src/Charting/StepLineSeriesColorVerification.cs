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
    /// CodedUITest control property verification descriptor for the StepLineSeriesColor property of the StepLine object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStepLineSeriesColorVerification")]
    public class StepLineSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepLineSeriesColorVerification()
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
        public StepLineSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("stepline",
                    element,
                    value,
                    typeof(ChartSeriesStepLine),
                    propertyName,
                    "StepLine series color")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a step line series; its colour is compared as a string.
            ChartSeriesStepLine control = ControlElement.CastAs<ChartSeriesStepLine>();

            // This switch accepts only the exact name of the step line colour value.
            switch (name)
            {
                case "StepLineSeriesColorValue":
                    // The expected value must be written in the same string form this property
                    // returns.
                    return control.StepLineSeriesColorValue;
                default:
                    // An unrecognised name fails the step instead of passing with no value.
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
            // This single quick task offers the step line colour check.
            return new IQuickTask[] { 
                new StepLineSeriesColorQuickTask()
            };
        }


    }
}

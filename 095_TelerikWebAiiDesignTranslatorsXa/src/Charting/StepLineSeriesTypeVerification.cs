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
    /// CodedUITest control property verification descriptor for the ChartType property of the Series object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStepLineSeriesTypeVerification")]
    public class StepLineSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepLineSeriesTypeVerification()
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
        public StepLineSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("stepline",
                    element,
                    value,
                    typeof(ChartSeriesStepLine),
                    propertyName,
                    "Series type")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a step line series; its ChartType is compared as a string.
            ChartSeriesStepLine control = ControlElement.CastAs<ChartSeriesStepLine>();

            // "ChartType" is the only name accepted, matched exactly.
            switch (name)
            {
                case "ChartType":
                    return control.ChartType;
                default:
                    // An unknown name throws, so a bad stored step fails immediately.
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
            // This single quick task offers the step line type check.
            return new IQuickTask[] { 
                new StepLineSeriesTypeQuickTask()
            };
        }


    }
}

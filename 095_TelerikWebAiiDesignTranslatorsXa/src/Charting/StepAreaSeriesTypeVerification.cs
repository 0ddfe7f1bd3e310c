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
    [DataContract(Name = "RadChartStepAreaSeriesTypeVerification")]
    public class StepAreaSeriesTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StepAreaSeriesTypeVerification()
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
        public StepAreaSeriesTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("steparea",
                    element,
                    value,
                    typeof(ChartSeriesStepArea),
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
            // The element must be a step area series; its ChartType is compared as a string.
            ChartSeriesStepArea control = ControlElement.CastAs<ChartSeriesStepArea>();

            // "ChartType" is the only name accepted, and it must match the name the quick task
            // supplies.
            switch (name)
            {
                case "ChartType":
                    // ChartType is read directly from the step area type, unlike the stacked
                    // spline check, which reads it through a spline cast.
                    return control.ChartType;
                default:
                    // Any other name throws and fails the step.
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
            // A new array is returned on each call, holding one type quick task.
            return new IQuickTask[] { 
                new StepAreaSeriesTypeQuickTask()
            };
        }


    }
}

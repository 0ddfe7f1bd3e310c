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
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// CodedUITest control property verification descriptor for the SelectedVerticalGridlineColor property of the ChartVerticalGridLines object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartVerticalGridlineColorVerification")]
    public class VerticalGridlineColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public VerticalGridlineColorVerification()
            : base("verticalgridline2d",
                    typeof(ChartVerticalGridLines))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public VerticalGridlineColorVerification(FrameworkElement element, object value, string propertyName)
            : base("verticalgridline2d",
                    element,
                    value,
                    typeof(ChartVerticalGridLines),
                    propertyName,
                    "Vertical gridline color")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a vertical gridline set; its selected colour value is compared
            // as a string.
            ChartVerticalGridLines control = ControlElement.CastAs<ChartVerticalGridLines>();

            // This switch accepts only the exact name of the selected vertical gridline colour
            // value.
            switch (name)
            {
                case "SelectedVerticalGridlineColorValue":
                    // The expected colour must use the same string form this property returns.
                    return control.SelectedVerticalGridlineColorValue;
                default:
                    // Any other name fails the step.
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
            // This single quick task offers the vertical gridline colour check.
            return new IQuickTask[] { 
                new VerticalGridlineColorQuickTask()
            };
        }


    }
}

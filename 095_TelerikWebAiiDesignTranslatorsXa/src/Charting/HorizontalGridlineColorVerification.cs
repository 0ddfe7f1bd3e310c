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
    /// CodedUITest control property verification descriptor for the SelectedHorizontalGridlineColor property of the ChartHorizontalGridLines object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartHorizontalGridlineColorVerification")]
    public class HorizontalGridlineColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public HorizontalGridlineColorVerification()
            : base("horizontalgridline2d",
                    typeof(ChartHorizontalGridLines))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public HorizontalGridlineColorVerification(FrameworkElement element, object value, string propertyName)
            : base("horizontalgridline2d",
                    element,
                    value,
                    typeof(ChartHorizontalGridLines),
                    propertyName,
                    "Horizontal gridline color")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a horizontal gridline set; its selected colour value is compared
            // as a string.
            ChartHorizontalGridLines control = ControlElement.CastAs<ChartHorizontalGridLines>();

            // This switch accepts only the exact name of the selected horizontal gridline colour
            // value.
            switch (name)
            {
                case "SelectedHorizontalGridlineColorValue":
                    // The expected colour must use the same string form this property returns.
                    return control.SelectedHorizontalGridlineColorValue;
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
            // This single quick task offers the horizontal gridline colour check.
            return new IQuickTask[] { 
                new HorizontalGridlineColorQuickTask()
            };
        }


    }
}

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
    /// CodedUITest control property verification descriptor for the StickSeriesColor property of the Stick object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartStickSeriesColorVerification")]
    public class StickSeriesColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public StickSeriesColorVerification()
            : base("stick",
                    typeof(ChartSeriesStick))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public StickSeriesColorVerification(FrameworkElement element, object value, string propertyName)
            : base("stick",
                    element,
                    value,
                    typeof(ChartSeriesStick),
                    propertyName,
                    "Stick series color")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a stick series; its colour value is compared as a string.
            ChartSeriesStick control = ControlElement.CastAs<ChartSeriesStick>();

            // This switch accepts only the exact stick colour value name.
            switch (name)
            {
                case "StickSeriesColorValue":
                    return control.StickSeriesColorValue;
                default:
                    // Any other name fails the step rather than comparing against null.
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
            // This single quick task offers the stick colour check.
            return new IQuickTask[] { 
                new StickSeriesColorQuickTask()
            };
        }


    }
}

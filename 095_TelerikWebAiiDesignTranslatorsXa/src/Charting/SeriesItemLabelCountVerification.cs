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
    /// CodedUITest control property verification descriptor for the SeriesItemLabels.Count property of the ChartArea object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSeriesItemLabelCountVerification")]
    public class SeriesItemLabelCountVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public SeriesItemLabelCountVerification()
            : base("chartarea",
                    typeof(ChartArea))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public SeriesItemLabelCountVerification(FrameworkElement element, object value, string propertyName)
            : base("chartarea",
                    element,
                    value,
                    typeof(ChartArea),
                    propertyName,
                    "Chart series item label count")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a chart area; the count is compared through the integer
            // verification base.
            ChartArea control = ControlElement.CastAs<ChartArea>();

            switch (name)
            {
                // The dotted name is a literal key, not a path that gets resolved, so the stored
                // step must contain exactly this string.
                case "SeriesItemLabels.Count":
                    // An area with no labels returns 0, so expecting 0 is a valid passing check.
                    return control.SeriesItemLabels.Count;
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
            // This single quick task offers the label count check.
            return new IQuickTask[] { 
                new SeriesItemLabelCountQuickTask()
            };
        }


    }
}

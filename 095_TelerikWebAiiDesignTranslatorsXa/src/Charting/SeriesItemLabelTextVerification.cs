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
    /// CodedUITest control property verification descriptor for the LabelText property of the ChartSeriesItemLabel object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartSeriesItemLabelTextVerification")]
    public class SeriesItemLabelTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public SeriesItemLabelTextVerification()
            : base("seriesitemlabel",
                    typeof(ChartSeriesItemLabel))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public SeriesItemLabelTextVerification(FrameworkElement element, object value, string propertyName)
            : base("seriesitemlabel",
                    element,
                    value,
                    typeof(ChartSeriesItemLabel),
                    propertyName,
                    "Chart series item label text")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a series item label; its LabelText is compared as a string.
            ChartSeriesItemLabel control = ControlElement.CastAs<ChartSeriesItemLabel>();

            // Only "LabelText" is accepted, matched exactly.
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
            // This single quick task offers the item label text check.
            return new IQuickTask[] { 
                new SeriesItemLabelTextQuickTask()
            };
        }


    }
}

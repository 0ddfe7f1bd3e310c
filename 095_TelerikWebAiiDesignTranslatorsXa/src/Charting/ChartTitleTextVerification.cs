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
    /// CodedUITest control property verification descriptor for the Text property of the ChartTitle object.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadChartTitleTextVerification")]
    public class ChartTitleTextVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Extensibility descriptor constructor.
        /// </summary>
        public ChartTitleTextVerification()
            : base("charttitle",
                    typeof(ChartTitle))
        {
        }

        /// <summary>
        /// Design time descriptor constructor.
        /// </summary>
        /// <param name="element">The control.</param>
        /// <param name="value">The value of the control.</param>
        /// <param name="propertyName">The property name.</param>
        public ChartTitleTextVerification(FrameworkElement element, object value, string propertyName)
            : base("charttitle",
                    element,
                    value,
                    typeof(ChartTitle),
                    propertyName,
                    "Chart title text")
        {
        }

        /// <summary>
        /// GetValueByProperty
        /// </summary>
        /// <param name="name">The name of the property.</param>
        protected override object GetValueByProperty(String name)
        {
            // The element must be a chart title; its text is compared as a string.
            ChartTitle control = ControlElement.CastAs<ChartTitle>();

            switch (name)
            {
                case "Text":
                    // The cast to FrameworkElement reads the generic Text of the wrapped element,
                    // not a member of ChartTitle.
                    return ((FrameworkElement)control).Text;
                default:
                    // Any name other than "Text" throws and fails the step.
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
            // This single quick task offers the title text check.
            return new IQuickTask[] { 
                new ChartTitleTextQuickTask()
            };
        }


    }
}

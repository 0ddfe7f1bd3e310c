namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Use this action to verify RadToolWindow control double properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingToolWindowDoublePropertyVerification")]
    [ArtOfTest.Common.Design.Extensibility.Sentence("ToolWindow Position", "{PropertyDescription}{Comparison}{Value}")]
    public class ToolWindowDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public ToolWindowDoublePropertyVerification()
            : base("toolwindow", typeof(IToolWindow))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public ToolWindowDoublePropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription) :
            base("toolwindow", element, value, typeof(IToolWindow), propertyName, propertyDescription)
        { }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // The order sets how the horizontal and vertical tasks are listed.
            return new IQuickTask[]
            {
                new ToolWindowHorizontalOffsetQuickTask(),
                new ToolWindowVerticalOffsetQuickTask()
            };
        }

        #endregion        

        #region Properties - Overrides

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the sentence words; values must equal the case labels below exactly.
            DescriptionPropertyReference["horizontal offset"] = "HorizontalOffset";
            DescriptionPropertyReference["vertical offset"] = "VerticalOffset";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The sentence opens on horizontal offset, which must stay a key in the map above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "horizontal offset";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Cast on every read so the offsets reflect where the window sits when the check runs.
            IToolWindow control = ControlElement.CastAs<IToolWindow>();
            
            switch (name)
            {
                case "HorizontalOffset":
                    return control.HorizontalOffset;
                case "VerticalOffset":
                    return control.VerticalOffset;
                default:
                    break;
            }

            // Reached for any name without a case, such as a map entry added without a matching
            // case.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

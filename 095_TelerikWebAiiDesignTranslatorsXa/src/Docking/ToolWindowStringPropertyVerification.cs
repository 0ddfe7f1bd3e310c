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
    /// Use this action to verify RadToolWindow control string properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingToolWindowStringPropertyVerification")]
    [ArtOfTest.Common.Design.Extensibility.Sentence("ToolWindow Text", "{PropertyDescription}{Comparison}{Value}")]
    public class ToolWindowStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public ToolWindowStringPropertyVerification()
            : base("toolwindow", typeof(IToolWindow))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public ToolWindowStringPropertyVerification(FrameworkElement element,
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
            // One quick task, matching the single title property.
            return new IQuickTask[]
            {
                new ToolWindowTitleQuickTask()
            };
        }

        #endregion        

        #region Properties - Overrides

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The key "title" is shown to the tester; the value must match the case label below.
            DescriptionPropertyReference["title"] = "Title";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The sentence opens on title, the only key in the map above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "title";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Cast on every read so the window's current title is compared.
            IToolWindow control = ControlElement.CastAs<IToolWindow>();
            
            switch (name)
            {
                case "Title":
                    return control.Title;
                default:
                    break;
            }

            // Reached for any name other than Title.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

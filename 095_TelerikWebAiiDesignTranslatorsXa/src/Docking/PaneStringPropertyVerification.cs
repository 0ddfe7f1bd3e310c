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
    /// Use this action to verify RadPane control string properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingPaneStringPropertyVerification")]
    [ArtOfTest.Common.Design.Extensibility.Sentence("Pane Text", "{PropertyDescription}{Comparison}{Value}")]
    public class PaneStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public PaneStringPropertyVerification()
            : base("radpane", typeof(IRadPane))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public PaneStringPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription) :
            base("radpane", element, value, typeof(IRadPane), propertyName, propertyDescription)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the pane.
        /// </summary>
        /// <value>The pane.</value>
        protected IRadPane Pane
        {
            get
            {
                // Cast again on each access, so the text read belongs to the live pane.
                return ControlElement.CastAs<IRadPane>();
            }
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // One quick task, matching the single text property.
            return new IQuickTask[]
            {
                new PaneTextQuickTask()
            };
        }

        #endregion
        
        #region Methods - Overrides

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // The tester sees "text", but the value read is ItemText, which must match the case
            // label below.
            DescriptionPropertyReference["text"] = "ItemText";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The sentence opens on text, the only key in the map above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "text";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            switch (name)
            {
                case "ItemText":
                    // The text is passed to the string comparison as returned, including null.
                    return Pane.ItemText;
                default:
                    break;
            }

            // Reached for any name other than ItemText.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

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
    /// Use this action to verify RadPane control double properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingPaneDoublePropertyVerification")]
    [ArtOfTest.Common.Design.Extensibility.Sentence("Pane Dimensions", "{PropertyDescription}{Comparison}{Value}")]
    public class PaneDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public PaneDoublePropertyVerification()
            : base("radpane", typeof(IRadPane))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public PaneDoublePropertyVerification(FrameworkElement element,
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
                // Cast again on each access instead of cached, so reads see the live pane.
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
            // The order sets how the width and height tasks are listed.
            return new IQuickTask[]
            {
                new PaneAutoHideWidthQuickTask(),
                new PaneAutoHideHeightQuickTask()
            };
        }

        #endregion        

        #region Properties - Overrides

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the sentence words; values must equal the case labels below, or the check
            // throws.
            DescriptionPropertyReference["auto hide width"] = "AutoHideWidth";
            DescriptionPropertyReference["auto hide height"] = "AutoHideHeight";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The sentence opens on auto hide width, which must stay a key in the map above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "auto hide width";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Case order does not matter here; each name maps to one property read.
            switch (name)
            {
                case "AutoHideHeight":
                    return Pane.AutoHideHeight;
                case "AutoHideWidth":
                    return Pane.AutoHideWidth;
                default:
                    break;
            }

            // Reached for any name not listed above.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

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
    /// Use this action to verify IRadDocking control integer properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingIntegerPropertyVerification")]
    [ArtOfTest.Common.Design.Extensibility.Sentence("Docking Count", "{PropertyDescription}{Comparison}{Value}")]
    public class DockingIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public DockingIntegerPropertyVerification()
            : base("raddocking", typeof(IRadDocking))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public DockingIntegerPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription) :
            base("raddocking", element, value, typeof(IRadDocking), propertyName, propertyDescription)
        { }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // A new array per call; the order sets how the tasks are listed.
            return new IQuickTask[]
            {
                new RootSplitContainerCountQuickTask(),
                new VisibleToolWindowCountQuickTask()
            };
        }

        #endregion

        #region Methods - Overrides

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the words shown in the sentence; values must equal the case labels in
            // GetValueByProperty, or the check throws.
            DescriptionPropertyReference["split container count"] = "SplitContainers.Count";
            DescriptionPropertyReference["visible window count"] = "VisibleWindows.Count";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The sentence opens on split container count, which must stay a key in the map above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "split container count";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Cast on every read, so counts reflect the layout at the moment of the check.
            IRadDocking control = ControlElement.CastAs<IRadDocking>();
            
            switch (name)
            {
                case "SplitContainers.Count":
                    // The count is boxed as an int, so the integer comparison in the base class
                    // gets a number, not the collection.
                    return control.SplitContainers.Count;
                case "VisibleWindows.Count":
                    return control.VisibleWindows.Count;
                default:
                    break;
            }

            // Any name without a case lands here, so each description entry needs a matching case.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

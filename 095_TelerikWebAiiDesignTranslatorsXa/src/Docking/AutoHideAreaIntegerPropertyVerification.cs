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
    /// Use this action to verify IAutoHideArea control integer properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingAutoHideAreaIntegerPropertyVerification")]
    [ArtOfTest.Common.Design.Extensibility.Sentence("AutoHide Number", "{PropertyDescription}{Comparison}{Value}")]
    public class AutoHideAreaIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public AutoHideAreaIntegerPropertyVerification()
            : base("autohidearea", typeof(IAutoHideArea))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public AutoHideAreaIntegerPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription) :
            base("autohidearea", element, value, typeof(IAutoHideArea), propertyName, propertyDescription)
        { }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // A new array is built on each call, so callers may change it without affecting later
            // calls; the order here is the order the tasks are offered.
            return new IQuickTask[]
            {
                new AutoHideAreaPaneCountQuickTask(),
                new AutoHideAreaSelectedPaneIndexQuickTask()
            };
        }

        #endregion

        #region Methods - Overrides

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the words a tester sees in the sentence; values must match the case labels
            // in GetValueByProperty exactly, or verification throws.
            DescriptionPropertyReference["pane count"] = "Panes.Count";
            DescriptionPropertyReference["selected index"] = "SelectedIndex";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Sets the description word preselected when the sentence is first loaded.
            DefaultSentenceLoadParameters["PropertyDescription"] = "selected index";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // The cast runs on every read, so each check sees the control's current state.
            IAutoHideArea control = ControlElement.CastAs<IAutoHideArea>();
            
            switch (name)
            {
                case "Panes.Count":
                    return control.Panes.Count;
                case "SelectedIndex":
                    return control.SelectedIndex;
                default:
                    break;
            }

            // Any property name without a case ends here, so a new description entry needs a
            // matching case above.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

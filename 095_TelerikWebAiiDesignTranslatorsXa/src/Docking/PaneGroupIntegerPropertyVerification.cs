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
    /// Use this action to verify IRadPaneGroup control integer properties.
    /// </summary>
    [Serializable]
    [ArtOfTest.Common.Design.Extensibility.Sentence("PaneGroup Number", "{PropertyDescription}{Comparison}{Value}")]
    [DataContract(Name="RadDockingPaneGroupIntegerPropertyVerification")]
    public class PaneGroupIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public PaneGroupIntegerPropertyVerification()
            : base("radpanegroup", typeof(IRadPaneGroup))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public PaneGroupIntegerPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription) :
            base("radpanegroup", element, value, typeof(IRadPaneGroup), propertyName, propertyDescription)
        { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the pane group.
        /// </summary>
        /// <value>The pane group.</value>
        protected IRadPaneGroup PaneGroup
        {
            get
            {
                // Cast again on each access instead of cached, so every property read sees the
                // live pane group.
                return ControlElement.CastAs<IRadPaneGroup>();
            }
        }

        #endregion

        #region IQuickTasks Members
        
        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // A new array per call; the order is the order the tasks are offered.
            return new IQuickTask[]
            {
                new PaneCountQuickTask(),
                new DocumentPaneCountQuickTask(),
                new SelectedPaneIndexQuickTask()
            };
        }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the description property reference.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            // Keys are the sentence words; values must match the case labels below exactly.
            DescriptionPropertyReference["pane count"] = "Panes.Count";
            DescriptionPropertyReference["document pane count"] = "DocumentPanes.Count";
            // The group's selected index is read as it stands when the check runs.
            DescriptionPropertyReference["selected index"] = "SelectedIndex";
        }

        /// <summary>
        /// Initializes the default sentence load parameters.
        /// </summary>
        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The sentence opens on pane count, which must stay a key in the map above.
            DefaultSentenceLoadParameters["PropertyDescription"] = "pane count";
        }

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Each case reads through PaneGroup, so a single check may cast more than once, each
            // time against the live control.
            switch (name)
            {
                case "Panes.Count":
                    return PaneGroup.Panes.Count;
                case "DocumentPanes.Count":
                    return PaneGroup.DocumentPanes.Count;
                case "SelectedIndex":
                    return PaneGroup.SelectedIndex;
                default:
                    break;
            }

            // Reached for a name with no case, such as a map entry added without a matching case.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion
    }
}

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Use this action to verify RadPaneHeader control visibility properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingPaneHeaderVisibilityPropertyVerification")]
    public class PaneHeaderVisibilityPropertyVerification : RadControlVisibilityPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public PaneHeaderVisibilityPropertyVerification()
            : base("paneheader", typeof(IPaneHeader))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        /// <param name="propertyDescription">The property description.</param>
        public PaneHeaderVisibilityPropertyVerification(FrameworkElement element,
            object value, string propertyName, string propertyDescription) :
            base("paneheader", element, value, typeof(IPaneHeader), propertyName, propertyDescription)
        { }

        #endregion

        #region Properties - Overrides

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Cast on every read so the buttons' current visibility is compared.
            IPaneHeader control = ControlElement.CastAs<IPaneHeader>();
            
            switch (name)
            {
                case "PinButtonVisibility":
                    // Each case returns one button's visibility value for the base visibility
                    // comparison.
                    return control.PinButtonVisibility;
                case "CloseButtonVisibility":
                    return control.CloseButtonVisibility;
                default:
                    break;
            }

            // Reached for any name without a case; both button names must match what the caller
            // passes.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // The order sets how the two button tasks are listed.
            return new IQuickTask[]
            {
                new PinButtonVisibilityQuickTask(),
                new CloseButtonVisibilityQuickTask()
            };
        }

        #endregion
    }
}

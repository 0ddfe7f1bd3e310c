namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Use this action to verify IAutoHideArea control orientation properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingAutoHideAreaOrientationPropertyVerification")]
    public class AutoHideAreaOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public AutoHideAreaOrientationPropertyVerification()
            : base("autohidearea", typeof(IAutoHideArea))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        public AutoHideAreaOrientationPropertyVerification(FrameworkElement element,
            object value, string propertyName) :
            base("autohidearea", element, value, typeof(IAutoHideArea), propertyName, "pane orientation")
        { }

        #endregion

        #region Properties - Overrides

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Cast on every read so the check sees the current tab orientation.
            IAutoHideArea control = ControlElement.CastAs<IAutoHideArea>();
            
            switch (name)
            {
                case "TabOrientation":
                    // The base class receives "pane orientation" as the fixed description, and
                    // this is the only property it can read.
                    return control.TabOrientation;
                default:
                    break;
            }

            // Reached for any name other than TabOrientation.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // A single quick task, since orientation is the only property handled here.
            return new IQuickTask[]
            {                
                new AutoHideAreaPaneOrientationQuickTask()
            };
        }

        #endregion
    }
}

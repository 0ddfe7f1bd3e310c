namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    /// <summary>
    /// Use this action to verify RadGridResizer control orientation properties.
    /// </summary>
    [Serializable]
    [DataContract(Name="RadDockingGridResizerOrientationPropertyVerification")]
    public class GridResizerOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks
    {
        #region Constructor(s)

        /// <summary>
        /// Prepare action with default parameters.
        /// </summary>
        public GridResizerOrientationPropertyVerification()
            : base("radgridresizer", typeof(IRadGridResizer))
        { }

        /// <summary>
        /// Warm up the action with specific FrameworkElement and property data.
        /// </summary>
        /// <param name="element">The element to verify.</param>
        /// <param name="value">The expected property value.</param>
        /// <param name="propertyName">The property to verify.</param>
        public GridResizerOrientationPropertyVerification(FrameworkElement element,
            object value, string propertyName) :
            base("radgridresizer", element, value, typeof(IRadGridResizer), propertyName, "orientation")
        { }

        #endregion

        #region Properties - Overrides

        /// <summary>
        /// Return the current control property value.
        /// </summary>
        /// <param name="name">Property name.</param>
        protected override object GetValueByProperty(string name)
        {
            // Cast on every read so a resizer turned at run time is seen as it is now.
            IRadGridResizer control = ControlElement.CastAs<IRadGridResizer>();
            
            switch (name)
            {
                case "Orientation":
                    // The base class is given "orientation" as the fixed description, and this is
                    // the only property read.
                    return control.Orientation;
                default:
                    break;
            }

            // Reached for any name other than Orientation.
            throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
        }

        #endregion

        #region IQuickTasks Members

        /// <summary>
        /// Return a collections of quick tasks for this action.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            // One quick task, matching the one property handled here.
            return new IQuickTask[]
            {                
                new GridResizerOrientationQuickTask()
            };
        }

        #endregion
    }
}

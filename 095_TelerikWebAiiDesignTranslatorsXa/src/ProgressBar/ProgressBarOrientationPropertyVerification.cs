/*
 * Verifies a RadProgressBar's Orientation and offers a matching quick task. GetValueByProperty
 * handles only the Orientation name and reads it from the live control. This class overrides
 * neither the description mapping nor the comparison, so both come from the base orientation
 * descriptor. GetQuickTasks returns one OrientationQuickTask.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.ProgressBar
{
    #region Usings

    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    [Serializable]
    [DataContract(Name = "RadProgressBarOrientationPropertyVerification")]
    public class ProgressBarOrientationPropertyVerification : RadControlOrientationPropertyVerificationDescriptor, IQuickTasks 
    {
        #region Constructors and Destructors

        public ProgressBarOrientationPropertyVerification() : base("radprogressBar", typeof(IRadProgressBar)) { }
        public ProgressBarOrientationPropertyVerification(
            FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base(
                "radprogressBar", element, value, typeof(IRadProgressBar), 
                propertyName, propertyDescription)
        {
        }
        #endregion
        #region Methods
        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadProgressBar>();
            switch (name)
            {
                case "Orientation":
                    return control.Orientation;
            }
            // Any other name, including a different one passed to the second constructor, ends in
            // InvalidOperationException.
            throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
        }
        /// <summary>
        /// Returns a new single-element array on each call.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new OrientationQuickTask() };
        }
        #endregion
        #region Nested Types
        #endregion
    }
}

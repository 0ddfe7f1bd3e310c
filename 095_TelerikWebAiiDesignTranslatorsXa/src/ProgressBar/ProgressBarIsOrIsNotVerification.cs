/*
 * Verifies at run time that a RadProgressBar is or is not in indeterminate mode.
 * IsIndeterminateQuickTask records the expected flag through the full constructor.
 * GetValueByProperty reads the live IsIndeterminate value for the base comparison, and
 * GetQuickTasks offers that quick task back to the designer.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Execution;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.ProgressBar
{
    [Serializable]
    [DataContract(Name = "RadProgressBarIsOrIsNotVerification")]
    public class ProgressBarIsOrIsNotVerification : Telerik.WebAii.Design.Translators.Xaml.Common.RadControlIsOrIsNotVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// The control type passed here is the IRadProgressBar interface, whereas the expander
        /// verifications pass the concrete RadExpander type.
        /// </summary>
        public ProgressBarIsOrIsNotVerification()
                   : base("radprogressBar", typeof(IRadProgressBar))
        { }

        public ProgressBarIsOrIsNotVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radprogressBar", element, value, typeof(IRadProgressBar), propertyName, propertyDescription)
        { }

        protected override object GetValueByProperty(string name)
        {
            // The live value is read from the control at check time, not from the value recorded
            // at construction.
            IRadProgressBar progressBar = ControlElement.CastAs<IRadProgressBar>();
            switch (name)
            {
                case "IsIndeterminate":
                    return progressBar.IsIndeterminate;
                default:
                    // Only "IsIndeterminate" is handled; other names throw
                    // InvalidOperationException.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new IsIndeterminateQuickTask() };
        }
        #endregion
    }
}

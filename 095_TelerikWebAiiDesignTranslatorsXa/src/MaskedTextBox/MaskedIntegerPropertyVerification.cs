/*
 * Verifies integer properties of a RadMaskedTextBox, namely SelectionStart and SelectionLength. It
 * derives from the integer verification base; MaskedStringPropertyVerification covers the same
 * control's Text and Mask. The base constructor binds the descriptor to the radmaskedtextbox XAML
 * tag and IRadMaskedTextBox. The descriptions "selection start" and "selection length" map to
 * those property names, and "selection start" is the default. GetValueByProperty reads the chosen
 * number from the live control.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
    using System;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;


    /// <summary>
    /// MaskedIntegerPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadMaskedTextBoxIntegerPropertyVerification")]
    [Sentence(
         "Masked Number",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class MaskedIntegerPropertyVerification : RadControlIntegerPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the MaskedIntegerPropertyVerification class.
        /// </summary>
        public MaskedIntegerPropertyVerification()
            : base(
            xamlTag.radmaskedtextbox.ToString(),
            typeof(IRadMaskedTextBox))
        {

        }

        /// <summary>
        /// Initializes a new instance of the MaskedIntegerPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public MaskedIntegerPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base(
            xamlTag.radmaskedtextbox.ToString(),
            element,
            value,
            typeof(IRadMaskedTextBox),
            propertyName,
            propertyDescription)
        {

        }

        /// <summary>
        /// Add quickTasks to the descriptor.
        /// </summary>
        /// <returns>The task to be added.</returns>
        public IQuickTask[] GetQuickTasks()
        {
            // Returns two quick tasks, one for each selection property. A new array is created on
            // every call.
            return new IQuickTask[]
                {
                    new SelectionStartQuickTask(),
                    new SelectionLengthQuickTask()
                };
        }

        #region Convert

        /// <summary>
        /// Description keys contain spaces, as the descriptions appear in the sentence. Each key
        /// maps to the exact property name that GetValueByProperty matches.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["selection start"]
               = "SelectionStart";

            base.DescriptionPropertyReference["selection length"]
               = "SelectionLength";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Makes "selection start" the default PropertyDescription, so a new step reads
            // SelectionStart unless another description is chosen.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "selection start";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadMaskedTextBox, so both numbers come from the same
            // live control.
            IRadMaskedTextBox element = this.ControlElement.CastAs<IRadMaskedTextBox>();
            switch (this.PropertyName)
            {
                // Both properties are returned as the control reports them, with no conversion,
                // for the integer verification base.
                case "SelectionStart":
                    return element.SelectionStart;
                case "SelectionLength":
                    return element.SelectionLength;
                default:
                    // A property outside the two handled cases stops the verification with an
                    // InvalidOperationException.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        #endregion
    }
}

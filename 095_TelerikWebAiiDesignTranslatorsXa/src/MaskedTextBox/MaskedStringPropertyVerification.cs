/*
 * Verifies string properties of a RadMaskedTextBox: the entered Text and the Mask pattern. The
 * base constructor binds the descriptor to the radmaskedtextbox XAML tag and IRadMaskedTextBox.
 * InitializeDescriptionPropertyReference maps the descriptions "text" and "mask" to property
 * names, and InitializeDefaultSentenceLoadParameters makes "text" the default. GetValueByProperty
 * returns the live value for a property name. Integer properties of the same control are handled
 * by MaskedIntegerPropertyVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.MaskedTextBox
{
    using System;
    using System.Runtime.Serialization;
    using System.Drawing.Design;

    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Design.Translators.Xaml.Common;
    using Telerik.WebAii.Design.Translators.Xaml.Properties;
    using Telerik.WebAii.Controls.Xaml;

    /// <summary>
    /// MaskedStringPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadMaskedTextBoxStringPropertyVerification")]
    [Sentence(
         "Masked Text",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class MaskedStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the MaskedStringPropertyVerification class.
        /// </summary>
        public MaskedStringPropertyVerification()
            : base(
            xamlTag.radmaskedtextbox.ToString(),
            typeof(IRadMaskedTextBox))
        {

        }

        /// <summary>
        /// Initializes a new instance of the MaskedStringPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public MaskedStringPropertyVerification(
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
            // Returns two quick tasks, one for Text and one for Mask. A new array is built on each
            // call.
            return new IQuickTask[]
                {
                    new TextQuickTask(),
                    new MaskQuickTask()
                };
        }

        #region Convert

        /// <summary>
        /// Each lowercase description maps to the property name that GetValueByProperty switches
        /// on. Adding a pair here without a matching case there leads to the
        /// InvalidOperationException.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["text"]
               = "Text";

            base.DescriptionPropertyReference["mask"]
               = "Mask";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default description "text" is one of the two keys registered above, so new steps
            // verify Text.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "text";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadMaskedTextBox once, before choosing which property
            // to read.
            IRadMaskedTextBox element = this.ControlElement.CastAs<IRadMaskedTextBox>();
            // The switch matches on the property name passed in, such as "Mask", not on the
            // description "mask".
            switch (name)
            {
                case "Text":
                    return element.Text;
                case "Mask":
                    // Mask is returned as the control reports it, so the step compares against the
                    // pattern rather than the entered text.
                    return element.Mask;
                default:
                    // Any other property name throws, and the message carries that name in
                    // brackets.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

    }
}

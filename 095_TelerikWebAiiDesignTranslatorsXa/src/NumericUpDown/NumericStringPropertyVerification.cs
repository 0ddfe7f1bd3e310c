/*
 * Verifies string properties of a RadNumericUpDown, namely ContentText and CustomUnit. The base
 * constructor binds the descriptor to the radnumericupdown XAML tag and IRadNumericUpDown. The
 * descriptions "content text" and "custom unit" map to those property names, and "content text" is
 * the default. GetValueByProperty fetches the chosen string from the live control. The numeric
 * Value of the same control is handled by NumericDoublePropertyVerification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.NumericUpDown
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
    /// NumericStringPropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadNumericUpDownStringPropertyVerification")]
    [Sentence(
         "Numeric Text",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class NumericStringPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the NumericStringPropertyVerification class.
        /// </summary>
        public NumericStringPropertyVerification()
            : base(
            xamlTag.radnumericupdown.ToString(),
            typeof(IRadNumericUpDown))
        {

        }

        /// <summary>
        /// Initializes a new instance of the NumericStringPropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public NumericStringPropertyVerification(
            FrameworkElement element,
            object value,
            string propertyName,
            string propertyDescription)
            : base(
            xamlTag.radnumericupdown.ToString(),
            element,
            value,
            typeof(IRadNumericUpDown),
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
            // Returns two quick tasks whose names match the two properties registered below. A new
            // array is created per call.
            return new IQuickTask[]
                {
                    new ContentTextQuickTask(),
                    new CustomUnitQuickTask()
                };
        }

        #region Convert

        /// <summary>
        /// Description keys hold spaces as written in the sentence. Values are the property names
        /// that GetValueByProperty matches exactly.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["content text"]
               = "ContentText";

            base.DescriptionPropertyReference["custom unit"]
               = "CustomUnit";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // Makes "content text" the default PropertyDescription, so a new step checks
            // ContentText.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "content text";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadNumericUpDown; both string properties are read
            // from it.
            IRadNumericUpDown element = this.ControlElement.CastAs<IRadNumericUpDown>();
            switch (PropertyName)
            {
                case "ContentText":
                    // ContentText is returned unchanged from the control.
                    return element.ContentText;
                case "CustomUnit":
                    // CustomUnit is returned unchanged, so the step compares the unit text on its
                    // own.
                    return element.CustomUnit;
                default:
                    // Any property other than ContentText or CustomUnit stops the verification
                    // with this exception.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion

        
    }
}

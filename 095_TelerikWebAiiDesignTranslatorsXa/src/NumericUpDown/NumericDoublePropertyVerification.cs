/*
 * Verifies the numeric Value of a RadNumericUpDown through the double verification base. The base
 * constructor binds the descriptor to the radnumericupdown XAML tag and IRadNumericUpDown. The
 * single description "value" maps to the property name "Value" and is also the default.
 * GetValueByProperty reads the current value from the live control. The same control's text
 * properties are handled by NumericStringPropertyVerification.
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
    /// NumericDoublePropertyVerification descriptor.
    /// </summary>
    [DataContract(Name = "RadNumericUpDownDoublePropertyVerification")]
    [Sentence(
         "Numeric Value",
         "{PropertyDescription}{Comparison}{Value}")]
    [Serializable]
    public class NumericDoublePropertyVerification : RadControlDoublePropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Initializes a new instance of the NumericDoublePropertyVerification class.
        /// </summary>
        public NumericDoublePropertyVerification()
            : base(
            xamlTag.radnumericupdown.ToString(),
            typeof(IRadNumericUpDown))
        {

        }

        /// <summary>
        /// Initializes a new instance of the NumericDoublePropertyVerification class.
        /// </summary>
        /// <param name="element"> The element. </param>
        /// <param name="propertyName"> Name of the property. </param>
        /// <param name="value">Value of property.</param>
        public NumericDoublePropertyVerification(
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
            // Returns a one-element array holding a single ValueQuickTask. The array is rebuilt on
            // every call.
            return new IQuickTask[]
                {
                    new ValueQuickTask()
                };
        }

        #region Convert

        /// <summary>
        /// Only one description is registered, so "value" is the only PropertyDescription this
        /// descriptor understands.
        /// </summary>
        protected override void InitializeDescriptionPropertyReference()
        {
            base.DescriptionPropertyReference["value"]
               = "Value";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            // The default matches the single key registered above, so a new step verifies Value
            // with no further choice.
            base.DefaultSentenceLoadParameters["PropertyDescription"]
               = "value";
        }

        protected override object GetValueByProperty(string name)
        {
            // Casts the recorded element to IRadNumericUpDown before the value is read.
            IRadNumericUpDown element = this.ControlElement.CastAs<IRadNumericUpDown>();

            switch (PropertyName)
            {
                case "Value":
                    // Value is returned as the control reports it, for the double verification
                    // base to use.
                    return element.Value;
                default:
                    // Anything other than "Value" throws an InvalidOperationException. The message
                    // carries the name argument in brackets.
                    throw new InvalidOperationException(
                        "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        #endregion
    }
}

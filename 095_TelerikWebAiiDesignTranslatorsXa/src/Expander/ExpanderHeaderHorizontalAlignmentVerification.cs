/*
 * Verifies the horizontal alignment of a RadExpander's header. The description "horizontal
 * alignment" maps to the name HorizontalAlignment. GetValueByProperty answers that name with the
 * control's HorizontalHeaderAlignment rather than any alignment of the element itself. This class
 * overrides neither the comparison nor the expected-value handling, which come from the base
 * alignment descriptor.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    #region Usings

    using System;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Silverlight;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    [Serializable]
    [DataContract(Name = "ExpanderHeaderHorizontalAlignmentVerification")]
    [Sentence("Header Horizontal Alignment", "{PropertyDescription}{Comparison}{Value}")]
    public class ExpanderHeaderHorizontalAlignmentVerification : RadControlHorizontalAlignmentPropertyVerificationDescriptor 
    {
        #region Constructors and Destructors

        public ExpanderHeaderHorizontalAlignmentVerification() : base("radexpander", typeof(IRadExpander)) { }
        /// <summary>
        /// Builds the step directly from an element and a value. The description is fixed to
        /// "horizontal alignment" whatever propertyName is passed.
        /// </summary>
        public ExpanderHeaderHorizontalAlignmentVerification(
            FrameworkElement element, object value, string propertyName)
            : base(
                "radexpander", element, value, typeof(IRadExpander), 
                propertyName, "horizontal alignment")
        {
        }
        #endregion
        #region Methods
        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["horizontal alignment"] = "HorizontalAlignment";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "horizontal alignment";
        }

        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadExpander>();
            switch (name)
            {
                case "HorizontalAlignment":
                    return control.HorizontalHeaderAlignment;
            }
            // Any name other than HorizontalAlignment throws, so reads succeed only when
            // propertyName matches that key.
            throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
        }
        #endregion

        #region Nested Types
        #endregion
    }
}

/*
 * Verifies a control's horizontal alignment against an expected enum value held in the base
 * ExpectedValue. The typed Value property wraps that storage. Verify compares it with the value
 * read from the descriptor store under PropertyName, and ToCode emits code for the enum type.
 * Initialize fills in a default comparer, a default comparison and the property name
 * "HorizontalAlignment" when they are missing.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract(Name = "RadControlHorizontalAlignmentPropertyVerificationDescriptor")]
    public abstract class RadControlHorizontalAlignmentPropertyVerificationDescriptor : RadControlPropertyVerificationDescriptor
    {
        #region Constructors
        protected RadControlHorizontalAlignmentPropertyVerificationDescriptor(string key, Type controlType)
            : base(key, controlType)
        {
        }

        protected RadControlHorizontalAlignmentPropertyVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName)
            : this(key, element, value, controlType, propertyName, null)
        {
        }

        /// <summary>
        /// Both shorter constructors end here, with the identity comparer and Equal comparison as
        /// defaults.
        /// </summary>
        protected RadControlHorizontalAlignmentPropertyVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName, string propertyDescription)
            : base(key, element, value, controlType, propertyName, propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        {
        }
        #endregion

        #region Properties
        [Description("Represents the expected horizontal Alignment value.")]
        [Category("Verification")]
        [DataMember(Name = "Value")]
        [DataDriven]
        [SentenceParam("value?", IsExtractedValue = true)]
        public HorizontalAlignment Value
        {
            // Unboxing cast: a null ExpectedValue, or a value of another type, throws here.
            get { return (HorizontalAlignment)this.ExpectedValue; }
            set
            {
                this.ExpectedValue = value;
                // Raises a change notification so that listeners on "Value" see the edit.
                this.OnPropertyChanged("Value");
            }
        }
        #endregion
        #region Methods
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value goes through BindData under the key "Value", and the actual value
            // comes from the store under PropertyName.
            HorizontalAlignment expected = this.BindData<HorizontalAlignment>("Value");
            HorizontalAlignment actual = dataStore.GetValue<HorizontalAlignment>(this.PropertyName);
            // The failure text has both values appended, e.g. "Expected: 'Left', Actual:
            // 'Center'."
            string message = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expected, actual);
            // Passes only when the two enum values are equal under the == operator.
            return new VerificationResult(expected == actual, message);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(HorizontalAlignment), this.Value);
        }

        /// <summary>
        /// Runs base initialization first, then sets only members that are still null or empty, so
        /// values already assigned are kept.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            if (this.Comparison == null)
            {
                this.Comparison = ObjectEqualityComparer.Equal;
            }

            if (this.Comparer == null)
            {
                this.Comparer = ObjectEqualityComparer.Instance;
            }

            if (string.IsNullOrEmpty(this.PropertyName))
            {
                // Without this default, Verify would look up the store under an empty key.
                this.PropertyName = "HorizontalAlignment";
            }
        }
        #endregion
    }
}

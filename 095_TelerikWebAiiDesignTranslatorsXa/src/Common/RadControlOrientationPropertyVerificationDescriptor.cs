/*
 * Verifies a control's Orientation against an expected enum value held in the base ExpectedValue.
 * Verify compares the bound expected value with the store's value under PropertyName and passes on
 * equality. ToCode emits code for the Orientation type. Initialize supplies only a missing
 * comparer and comparison; PropertyName gets no default here.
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
    [DataContract(Name = "RadControlOrientationPropertyVerificationDescriptor")]
    public abstract class RadControlOrientationPropertyVerificationDescriptor : RadControlPropertyVerificationDescriptor
    {
        #region Constructors

        protected RadControlOrientationPropertyVerificationDescriptor(string key, Type controlType)
            : base(key, controlType)
        {
        }

        protected RadControlOrientationPropertyVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName)
            : this(key, element, value, controlType, propertyName, null)
        {
        }

        /// <summary>
        /// The shorter constructor forwards here with a null property description; equality is the
        /// default comparison.
        /// </summary>
        protected RadControlOrientationPropertyVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName, string propertyDescription)
            : base(key, element, value, controlType, propertyName, propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        {
        }
        #endregion

        #region Properties

        [Description("Represents the expected Orientation value.")]
        [Category("Verification")]
        [DataMember(Name = "Value")]
        [DataDriven]
        [SentenceParam("value?", IsExtractedValue = true)]
        public Orientation Value
        {
            // A null or non-Orientation ExpectedValue makes this unboxing cast throw.
            get { return (Orientation)this.ExpectedValue; }
            set 
            { 
                this.ExpectedValue = value;
                // Raises a change notification after each assignment, including one that sets the
                // same value again.
                this.OnPropertyChanged("Value");
            }
        }
        #endregion

        #region Methods
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // BindData resolves the expected value by the property name "Value", and the actual
            // value is read under PropertyName.
            Orientation expected = this.BindData<Orientation>("Value");
            Orientation actual = dataStore.GetValue<Orientation>(this.PropertyName);
            // For example: "Expected: 'Horizontal', Actual: 'Vertical'."
            string message = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expected, actual);
            // Equality of the enums is the only pass condition.
            return new VerificationResult(expected == actual, message);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(Orientation), this.Value);
        }

        /// <summary>
        /// Only null members are filled, so a comparer or comparison already set is kept.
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
        }
        #endregion
    }
}

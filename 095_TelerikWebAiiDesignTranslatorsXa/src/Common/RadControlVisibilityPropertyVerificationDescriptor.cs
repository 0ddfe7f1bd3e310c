/*
 * Verifies a control's Visibility against an expected enum value held in the base ExpectedValue.
 * Verify compares the bound expected value with the store's value under PropertyName, and ToCode
 * emits code for the Visibility type. Initialize supplies a missing comparer and comparison but
 * leaves PropertyName unchanged.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;

    [Serializable]
    [DataContract(Name = "RadControlVisibilityPropertyVerificationDescriptor")]
    public abstract class RadControlVisibilityPropertyVerificationDescriptor : RadControlPropertyVerificationDescriptor
    {
        #region Constructors

        protected RadControlVisibilityPropertyVerificationDescriptor(string key, Type controlType)
            : base(key, controlType)
        {
        }

        protected RadControlVisibilityPropertyVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName)
            : this(key, element, value, controlType, propertyName, null)
        {
        }

        /// <summary>
        /// The shorter constructor ends here with a null property description; equality is the
        /// default comparison.
        /// </summary>
        protected RadControlVisibilityPropertyVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName, string propertyDescription)
            : base(key, element, value, controlType, propertyName, propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        {
        }
        #endregion

        #region Properties

        [Description("Represents the expected Visibility value.")]
        [Category("Verification")]
        [DataMember(Name = "Value")]
        [DataDriven]
        [SentenceParam("value?", IsExtractedValue = true)]
        public Visibility Value
        {
            // A null or non-Visibility ExpectedValue makes this unboxing cast throw.
            get { return (Visibility)this.ExpectedValue; }
            set 
            { 
                this.ExpectedValue = value;
                // Raises "Value" change notification after storing the new value.
                this.OnPropertyChanged("Value");
            }
        }
        #endregion
        #region Methods
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes through BindData as "Value"; the actual value is read from
            // the store under PropertyName.
            Visibility expected = this.BindData<Visibility>("Value");
            Visibility actual = dataStore.GetValue<Visibility>(this.PropertyName);
            // Example message tail: "Expected: 'Visible', Actual: 'Collapsed'."
            string message = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expected, actual);
            // The result passes only when both values are equal.
            return new VerificationResult(expected == actual, message);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(Visibility), this.Value);
        }

        /// <summary>
        /// Only null members are set after base initialization, so values already present are kept.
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

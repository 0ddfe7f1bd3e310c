/*
 * Describes a verification step that compares a RadExpander's ExpandDirection with an expected
 * value. The sentence description "expand direction" maps to the property name ExpandDirection,
 * and GetValueByProperty reads that property from the live control. Verify compares the expected
 * value bound from "Value" with the actual value read from the data store under PropertyName.
 * Value keeps its enum in the base ExpectedValue and raises a change notification.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    #region Usings

    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    [Serializable]
    [DataContract(Name = "ExpandDirectionVerification")]
    [Sentence("Expand Direction", "{PropertyDescription}{Comparison}{Value}")]
    public class ExpandeDirectionVerification : RadControlPropertyVerificationDescriptor
    {
        #region Constructors and Destructors
        public ExpandeDirectionVerification() : base("radexpander", typeof(IRadExpander)) { }
        #endregion
        #region Methods

        /// <summary>
        /// Passes on plain enum equality. The message appends both values to FailureMessage after a
        /// CRLF; for expected A and actual B it ends with Expected: 'A', Actual: 'B'.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expectedValue = this.BindData<ExpandDirection>("Value");
            var actualValue = dataStore.GetValue<ExpandDirection>(this.PropertyName);
            var message = string.Format(
                this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expectedValue, actualValue);
            return new VerificationResult(expectedValue == actualValue, message);
        }

        /// <summary>
        /// When the PropertyDescription parameter changes in a sentence that has a live descriptor,
        /// the property name is resolved again. The Value parameter is then refilled from the live
        /// control, so the expected value starts out as the current one.
        /// </summary>
        public override void OnParameterChanged(SentenceParam param, Sentence context)
        {
            base.OnParameterChanged(param, context);
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "PropertyDescription")
                {
                    this.PropertyName = GetPropertyByDescription(param.Value.ToString());
                    context.Params["Value"].Value = this.GetValueByProperty(this.PropertyName);
                }
            }
        }

        public override void ToCode()
        {
            this.ToCode(typeof(ExpandDirection), this.Value);
        }

        /// <summary>
        /// Fills in defaults only where nothing is set yet: the Equal comparison, the object
        /// equality comparer and the ExpandDirection property name. Values that are already set are
        /// kept.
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
                this.PropertyName = "ExpandDirection";
            }
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["expand direction"] = "ExpandDirection";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "expand direction";
        }

        /// <summary>
        /// Reads the named property from the current control; it is called when the description
        /// changes.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadExpander>();
            switch (name)
            {
                case "ExpandDirection":
                    return control.ExpandDirection;
            }
            // Any other name, such as one produced by an unknown description, ends here with
            // InvalidOperationException.
            throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
        }
        #endregion

        #region Nested Types
        #region Properties
        [Description("Represents the expected ExpandDirection value.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataMember(Name = "Value")]
        [DataDriven]
        [Category("Verification")]
        public ExpandDirection Value
        {
            // The unboxing cast throws if ExpectedValue is null or holds a type other than
            // ExpandDirection.
            get { return (ExpandDirection)this.ExpectedValue; }
            set
            {
                this.ExpectedValue = value;
                this.OnPropertyChanged("Value");
            }
        }
        #endregion
        #endregion
    }
}

/*
 * Describes a verification step that checks a RadExpander's ClickMode against an expected value.
 * The description "click mode" maps to the property name ClickMode, which GetValueByProperty reads
 * from the live control. Verify compares the value bound from "Value" with the one the data store
 * holds under PropertyName. The Value property stores the enum in the base ExpectedValue and
 * announces the change.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Expander
{
    #region Usings

    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight.UI;

    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    #endregion

    [Serializable]
    [DataContract(Name = "ExpanderClickModeVerification")]
    [Sentence("Expander Click Mode", "{PropertyDescription}{Comparison}{Value}")]
    public class ExpanderClickModeVerification : RadControlPropertyVerificationDescriptor
    {
        #region Constructors and Destructors
        public ExpanderClickModeVerification() : base("radexpander", typeof(IRadExpander)) { }
        #endregion
        #region Methods
        /// <summary>
        /// Succeeds only when both ClickMode values are equal. On a mismatch the caller sees
        /// FailureMessage, then a CRLF, then for example Expected: 'A', Actual: 'B'.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            var expectedValue = this.BindData<ClickMode>("Value");
            var actualValue = dataStore.GetValue<ClickMode>(this.PropertyName);
            var message = string.Format(
                this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expectedValue, actualValue);
            return new VerificationResult(expectedValue == actualValue, message);
        }

        /// <summary>
        /// Only a PropertyDescription change on a sentence with a live descriptor reacts here. It
        /// re-resolves the property name and overwrites the Value parameter with the control's
        /// current ClickMode, so the expected value is prefilled.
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
            this.ToCode(typeof(ClickMode), this.Value);
        }

        /// <summary>
        /// Each default (Equal comparison, instance comparer, ClickMode name) is applied only when
        /// the existing value is null or empty, so anything set earlier survives.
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
                this.PropertyName = "ClickMode";
            }
        }

        protected override void InitializeDescriptionPropertyReference()
        {
            this.DescriptionPropertyReference["click mode"] = "ClickMode";
        }

        protected override void InitializeDefaultSentenceLoadParameters()
        {
            this.DefaultSentenceLoadParameters["PropertyDescription"] = "click mode";
        }

        /// <summary>
        /// Resolves a property name to the live control's value, and is used to refill Value.
        /// </summary>
        protected override object GetValueByProperty(string name)
        {
            var control = this.ControlElement.CastAs<IRadExpander>();
            switch (name)
            {
                case "ClickMode":
                    return control.ClickMode;
            }
            // Names other than ClickMode are rejected with InvalidOperationException, which quotes
            // the name.
            throw new InvalidOperationException(string.Format("Unhandled property verification scenario! Property: [{0}].", name));
        }
        #endregion
        #region Nested Types

        #region Properties

        [Description("Represents the expected ClickMode value.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataMember(Name = "Value")]
        [DataDriven]
        [Category("Verification")]
        public ClickMode Value
        {
            // Unboxing throws when ExpectedValue is null or is not a ClickMode.
            get { return (ClickMode)this.ExpectedValue; }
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

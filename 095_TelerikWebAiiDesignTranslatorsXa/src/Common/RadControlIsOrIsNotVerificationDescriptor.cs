/*
 * Provides a boolean "is / is not" verification for a control property. The state is stored twice,
 * as the IsOrIsNot enum and as Comparison. ExpectedValue is pinned to true, and Verify derives the
 * expected flag from Comparison alone. Sentence callbacks pre-fill IsOrIsNot from the live control
 * and copy user edits back. OnPropertyChanged then re-derives Comparison, so the enum and the
 * comparison stay in step.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    using System;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
    using ArtOfTest.WebAii.Silverlight;
    using System.Runtime.Serialization;
    using System.ComponentModel;

    [Serializable]
    [DataContract(Name = "RadControlIsOrIsNotVerificationDescriptor")]
    public abstract class RadControlIsOrIsNotVerificationDescriptor : RadControlPropertyVerificationDescriptor
    {
        #region Constructors
        protected RadControlIsOrIsNotVerificationDescriptor (string key, System.Type type)
            : base(key, type)
        {
        }

        protected RadControlIsOrIsNotVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName)
            : this(key, element, value, controlType, propertyName, null, null)
        {
        }

        protected RadControlIsOrIsNotVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName, string propertyDescription)
            : this(key, element, value, controlType, propertyName, null, propertyDescription)
        {
        }

        /// <summary>
        /// The other two value constructors funnel into this one, passing a null control
        /// description.
        /// </summary>
        protected RadControlIsOrIsNotVerificationDescriptor(string key, FrameworkElement element, object value, Type controlType, string propertyName, string controlDescription, string propertyDescription)
            : base(key, element, value, controlType, propertyName, propertyDescription, ObjectEqualityComparer.Instance, ObjectEqualityComparer.Equal)
        {
            this.controlDescription = controlDescription;

            // Value reads ExpectedValue, so these two lines rely on the base constructor having
            // stored the incoming value there. For example, false gives NotEqual and IsNot, and
            // then Value becomes true.
            this.Comparison = this.Value ? ObjectEqualityComparer.Equal : ObjectEqualityComparer.NotEqual;
            this.isOrIsNot = this.Value ? IsOrIsNot.Is : IsOrIsNot.IsNot;
            // The comparison now holds the state, as Verify reads it: the generated code compares the
            // flag with true under it ("is not" asserts that it is not true).
            this.Value = true;
        }
        #endregion

        #region Fields

        /// <summary>
        /// Backs IsOrIsNot; the constructor sets it, and the property setter also raises a change
        /// notification.
        /// </summary>
        private IsOrIsNot isOrIsNot;
        /// <summary>
        /// A null or empty value makes ControlDescription fall back to "control".
        /// </summary>
        private string controlDescription;

        #endregion

        #region Properties
        [SentenceParam("control description?", IsReadOnly = true)]
        [Category("Verification")]
        [DataMember(Name = "ControlDescription")]
        public virtual string ControlDescription
        {
            get
            {
                // An empty string falls back to "control" in the same way as null does.
                if (!string.IsNullOrEmpty(this.controlDescription))
                {
                    return this.controlDescription;
                }
                else
                {
                    return "control";
                }
            }
            set { this.controlDescription = value; }
        }

        [SentenceParam("isOrIsNot?", IsExtractedValue = true)]
        [Category("Verification")]
        [DataMember(Name = "IsOrIsNot")]
        public IsOrIsNot IsOrIsNot
        {
            get
            {
                return this.isOrIsNot;
            }
            set
            {
                this.isOrIsNot = value;
                this.OnPropertyChanged("IsOrIsNot");
            }
        }

        /// <summary>
        /// A null ExpectedValue reads as false. A value whose text is not "True" or "False" makes
        /// bool.Parse throw.
        /// </summary>
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataMember(Name = "Value")]
        protected bool Value
        {
            get
            {
                if (this.ExpectedValue == null)
                {
                    return false;
                }

                return bool.Parse(this.ExpectedValue.ToString());
            }
            set
            {
                this.ExpectedValue = value;
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show only the control description; full steps read as a sentence,
                // e.g. "BusyIndicator is not busy."
                if (StepType == ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptorType.Extraction)
                {
                    return this.ControlDescription;
                }

                // The enum decides the wording here, while Verify reads Comparison, so the two
                // must agree for the sentence to match the check.
                string isOrIsNot = (this.IsOrIsNot == IsOrIsNot.Is) ? "is" : "is not";

                return string.Format("{0} {1} {2}.", this.ControlDescription, isOrIsNot, this.PropertyDescription);
            }
        }

        #endregion

        #region Methods

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Equal means the flag should be true; NotEqual, or any other comparison, means it
            // should be false. For example, "is not busy" gives false, and a live IsBusy of false
            // passes.
            bool expected = (this.Comparison == ObjectEqualityComparer.Equal);
            // The flag is read from the value store under PropertyName, e.g. "IsBusy".
            bool actual = dataStore.GetValue<bool>(this.PropertyName);
            // Both booleans are appended to the failure message, e.g. "Expected: 'True', Actual:
            // 'False'."
            string message = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Actual: '{1}'.", expected, actual);
            return new VerificationResult(expected == actual, message);
        }

        public override void OnSentenceLoad(Sentence context)
        {
            base.OnSentenceLoad(context);

            // Pre-fills only with a live descriptor, when the sentence has an IsOrIsNot parameter,
            // a default exists and the user has not set the parameter yet.
            if (context.HasLiveDescriptor)
            {
                if (context.Params.ContainsKey("IsOrIsNot") &&
                    this.DefaultSentenceLoadParameters.ContainsKey("IsOrIsNot") &&
                    !context.Params["IsOrIsNot"].IsSet)
                {
                    // The default names a property, e.g. "IsBusy", which GetValueByProperty reads
                    // from the live control.
                    object isOrIsNotValue = this.GetValueByProperty(this.DefaultSentenceLoadParameters["IsOrIsNot"]);
                    // A live true becomes Is, and false becomes IsNot.
                    context.Params["IsOrIsNot"].Value = bool.Parse(isOrIsNotValue.ToString()) ? IsOrIsNot.Is : IsOrIsNot.IsNot;
                }
            }
        }

        public override void OnParameterChanged(SentenceParam param, Sentence context)
        {
            base.OnParameterChanged(param, context);

            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "IsOrIsNot")
                {
                    // Setting the property raises OnPropertyChanged("IsOrIsNot"), which updates
                    // Comparison.
                    this.IsOrIsNot = (IsOrIsNot)param.Value;
                }
            }
        }

        public override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == "IsOrIsNot")
            {
                // Without this, a change to IsOrIsNot would alter the wording but not the result
                // of Verify.
                this.Comparison = (this.IsOrIsNot == IsOrIsNot.Is) ? ObjectEqualityComparer.Equal : ObjectEqualityComparer.NotEqual;
            }
        }

        #endregion

        /// <summary>
        /// Runs base initialization, supplies an Equal comparison and the identity comparer only
        /// where they are null, and marks ControlDescription as read-only.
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

            // Locks ControlDescription against edits through the descriptor's dynamic read-only
            // table.
            this.DynamicReadOnlyProperties["ControlDescription"] = true;
        }
    }
}

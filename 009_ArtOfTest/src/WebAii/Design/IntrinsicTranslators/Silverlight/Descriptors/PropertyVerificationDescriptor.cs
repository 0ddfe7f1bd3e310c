using System;
using System.CodeDom;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    /// <summary>
    /// Base of the XAML steps that check one property of their element: the value is read through
    /// the element's automation property, kept in its stored (mangled) form and compared by the
    /// comparer under the named comparison; the generated test compares through the same comparer.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/2.0.0")]
    public abstract class PropertyVerificationDescriptor : XamlVerificationDescriptor, IExtendedParamEditorInfo
    {
        private AutomationProperty _property;
        private VerificationComparer _comparer;
        private string _comparison;
        private object _value;

        protected PropertyVerificationDescriptor()
        {
        }

        protected PropertyVerificationDescriptor(IFrameworkElement element, AutomationProperty property,
            VerificationComparer comparer, string comparison, object value)
            : base(element)
        {
            _property = property;
            _comparer = comparer;
            _comparison = comparison;
            _value = MangleValue(value);
        }

        [DataMember(Name = "Property")]
        public AutomationProperty Property
        {
            get { return _property; }
            set { _property = value; }
        }

        [DataMember(Name = "Comparer")]
        public VerificationComparer Comparer
        {
            get { return _comparer; }
            set { _comparer = value; }
        }

        [SentenceParam("comparison?", AutomationDescriptorType.Verification | AutomationDescriptorType.Wait,
            StaticValueListMethod = "PopulateComparisonList", DisableTextBoxEdit = true)]
        [DataMember(Name = "Comparison")]
        public string Comparison
        {
            get { return _comparison; }
            set
            {
                _comparison = value;
                OnPropertyChanged("Comparison");
            }
        }

        /// <summary>
        /// The expected value in its live form.
        /// </summary>
        protected object Value
        {
            get { return DemangleValue(_value); }
        }

        [DataMember(Name = "PropertyValue")]
        private object MangledValue
        {
            get { return _value; }
            set { _value = value; }
        }

        protected object GetMangledValue()
        {
            return _value;
        }

        protected void SetMangledValue(object value)
        {
            _value = value;
        }

        /// <summary>
        /// The stored form of a live value (the live value itself unless a step keeps another form).
        /// </summary>
        protected virtual object MangleValue(object val)
        {
            return val;
        }

        protected virtual object DemangleValue(object val)
        {
            return val;
        }

        /// <summary>
        /// The generated code's read of the live value, in the form the comparison takes.
        /// </summary>
        public virtual CodeExpression MangleLiveValueCode(CodeExpression liveValue)
        {
            return liveValue;
        }

        public override string FriendlyDescription
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} {1}'s {2} into DataBindVariable $({3})",
                        GetDescriptionPrefix(), PrimaryTarget.FindExpressionInfo.FriendlyName, Property.Name, DataBindVariableName);
                }
                return string.Format("{0} {1}'s {2} '{3}' '{4}'",
                    GetDescriptionPrefix(), PrimaryTarget.FindExpressionInfo.FriendlyName, Property.Name, Comparison, Value);
            }
        }

        public override void ExtractData(IApplication hostApp, DescriptorValueStore dataStore)
        {
            FrameworkElement target = Targets[PrimaryTargetKey] as FrameworkElement;
            if (target == null)
            {
                throw new InvalidOperationException("Invalid target for step");
            }
            dataStore.Add(Property.Name, MangleValue(target.GetProperty(Property)));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            object actual = DemangleValue(dataStore[Property.Name]);
            bool pass = Comparer.Compare(actual, Comparison, Value);
            return new VerificationResult(pass,
                string.Format("{0} '{1}' failed constraint: {2} '{3}'", Property.Name, actual, Comparison, Value));
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            object value = Value;
            CodeExpression valueExpr = value is Enum
                ? (CodeExpression)new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(value.GetType()), value.ToString())
                : new CodePrimitiveExpression(value);
            Comparer.ToCode(this, Property.Name, Comparison, valueExpr);
        }

        public virtual object PopulateComparisonList(SentenceParam sentenceParam)
        {
            return Comparer.CompareOptions;
        }

        public virtual void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            if (Comparer != null)
            {
                valueStore.Add("Comparison", Comparer.CompareOptions);
            }
        }

        public virtual void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public virtual void OnSentenceLoad(Sentence context)
        {
        }
    }
}

/*
 * Defines the shared base for RadControl property verification steps, plus a string variant that
 * the control-specific steps derive from. A step holds a control key, a property name, an expected
 * value, a comparer and a comparison. ExtractData reads the live value through the subclass's
 * GetValueByProperty and stores it, Verify reads it back as text for the comparer, and ToCode
 * emits matching test code. Designer sentences turn a chosen description into a property name
 * through DescriptionPropertyReference and seed defaults from DefaultSentenceLoadParameters.
 * Initialize must run after construction and again after deserialization, because it rebuilds
 * those two dictionaries and fills them through virtual hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors;
using System.CodeDom;
using ArtOfTest.Common.Design.CodeGeneration;

namespace Telerik.WebAii.Design.Translators.Xaml.Common
{
    #region RadControlPropertyVerificationDescriptor
    /// <summary>
    /// Subclasses supply GetValueByProperty and may fill the description and default dictionaries
    /// through the two Initialize hooks.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadControlPropertyVerificationDescriptor")]
    public abstract class RadControlPropertyVerificationDescriptor : XamlVerificationDescriptor,
        ArtOfTest.Common.Design.Extensibility.IExtendedParamEditorInfo
    {
        private string key;
        private object expectedValue;
        private VerificationComparer comparer;
        private string comparison;
        private string propertyName;
        private string propertyDescription;
        /// <summary>
        /// Maps a description shown in the designer to the property name it selects. Initialize
        /// builds it, and it is not a data member.
        /// </summary>
        private Dictionary<string, string> descriptionPropertyReference;
        /// <summary>
        /// Holds values written into unset sentence parameters on load, keyed by parameter name.
        /// </summary>
        private Dictionary<string, string> defaultSentenceLoadParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlPropertyVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="controlType">Type of the control.</param>
        protected RadControlPropertyVerificationDescriptor(string key, Type controlType)
        {
            // Initialize runs before the key is stored, so hook overrides reached from this
            // constructor see a null ControlKey.
            Initialize();

            this.key = key;
            // Registers the control type under the same key that ControlElement and
            // PrimaryTargetKey use.
            this.TargetsCustomControlTypes.Add(key, XamlTranslatorHelper.GetControlType(controlType));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlPropertyVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="comparer">The comparer.</param>
        /// <param name="comparison">The comparison.</param>
        protected RadControlPropertyVerificationDescriptor(string key, ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
           Type controlType, string propertyName, VerificationComparer comparer, string comparison)
            : this(key, element, value, controlType, propertyName, null, comparer, comparison)
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlPropertyVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        /// <param name="comparer">The comparer.</param>
        /// <param name="comparison">The comparison.</param>
        protected RadControlPropertyVerificationDescriptor(string key, ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
            Type controlType, string propertyName, string propertyDescription, VerificationComparer comparer, string comparison)
            : base(key, element)
        {
            this.key = key;
            this.ExpectedValue = value;
            this.Comparer = comparer;
            this.Comparison = comparison;
            this.propertyName = propertyName;
            this.propertyDescription = propertyDescription;
            this.TargetsCustomControlTypes.Add(key, XamlTranslatorHelper.GetControlType(controlType));
            // Here Initialize runs last, after the fields are set, so hooks see the key. The
            // string override then keeps the comparer and comparison that were passed in, because
            // they are not null.
            Initialize();
        }

        #region Public Overrides

        /// <summary>
        /// Text shown for the step. Extraction, Wait and plain verification each produce a
        /// different shape.
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                // For example, key "baritem", description "Bar item color" and variable v give
                // "baritem <prefix> Bar item color into DataBindVariable $(v)".
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return ControlKey + " " + GetDescriptionPrefix() + " " + Description + " into DataBindVariable $(" + this.DataBindVariableName + ")";
                }

                // Only Wait steps show the prefix, wrapped in parentheses with a leading space.
                string prefix = 
                    (StepType == AutomationDescriptorType.Wait) ?
                        " (" + GetDescriptionPrefix() + ")" :
                        string.Empty;

                // For example, an element named "Bar1" with comparison c and expected "Red" gives
                // "baritem(Bar1): Bar item color 'c' 'Red'.". With no element descriptor it gives
                // "baritem: Bar item color 'c' 'Red'.".
                if (this.ElementDescriptors.Count > 0 && ElementDescriptors.ContainsKey(PrimaryTargetKey))
                {
                    string controlName = this.ElementDescriptors[this.PrimaryTargetKey].FindExpressionInfo.FriendlyName;
                    return ControlKey + prefix + "(" + controlName + "): " + Description;
                }
                else
                {
                    return ControlKey + prefix + ": " + Description;
                }
            }
        }

        /// <summary>
        /// Because the primary target is the control key, FriendlyDescription and ToCode(Type,
        /// object) both look up the element under that key.
        /// </summary>
        public override string PrimaryTargetKey
        {
            get
            {
                return ControlKey;
            }
        }

        #endregion

        #region Public Properties
       
        /// <summary>
        /// The attribute names PopulateComparisonList as a string, so renaming that method needs
        /// the same change here.
        /// </summary>
        [Category("Verification")]
        [DataMember(Name = "Comparison")]
        [SentenceParam("Comparison", StaticValueListMethod = "PopulateComparisonList", DisableTextBoxEdit =true)]
        public string Comparison
        {
            get
            {
                return this.comparison;
            }
            set
            {
                this.comparison = value;
                this.OnPropertyChanged("Comparison");
            }
        }

        [Category("Verification")]
        [Description("The name of the property being verified.")]
        [SentenceParam("property?", DisableTextBoxEdit = true)]
        [DataDriven]
        [DataMember(Name = "PropertyName")]
        public string PropertyName
        {
            get 
            {
                return this.propertyName;
            }
            set
            {
                this.propertyName = value;
                this.OnPropertyChanged("PropertyName");
            }
        }

        /// <summary>
        /// Holds the expected value in object form and is hidden from the property grid. The string
        /// subclass keeps it as text.
        /// </summary>
        [Browsable(false)]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataMember(Name = "ExpectedValue")]
        public object ExpectedValue
        {
            get 
            {
                return this.expectedValue;
            }
            set
            {
                this.expectedValue = value;
                this.OnPropertyChanged("ExpectedValue");
            }
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Serialized like the others, but unlike the public properties its setter raises no change
        /// notification.
        /// </summary>
        [DataMember(Name = "Comparer")]
        protected VerificationComparer Comparer
        {
            get
            {
                return this.comparer;
            }
            set
            {
                this.comparer = value;
            }
        }

        [Category("Verification")]
        [SentenceParam("property?", DisableTextBoxEdit = true)]
        [DataMember(Name = "PropertyDescription")]
        protected virtual string PropertyDescription
        {
            get 
            {
                return this.propertyDescription;
            }
            set
            {
                this.propertyDescription = value;
            }
        }

        /// <summary>
        /// A null expected value shows as empty quotes. For example, "Width 'c' ''.".
        /// </summary>
        protected virtual string Description
        {
            get
            {
				if (StepType == AutomationDescriptorType.Extraction)
                {
                    return PropertyDescription;
                }

                string expected = ExpectedValue == null ? string.Empty : ExpectedValue.ToString();
                return string.Format("{0} '{1}' '{2}'.", PropertyDescription, Comparison, expected);
			}
        }

        [DataMember]
        protected string ControlKey
        {
            get
            {
                return this.key;
            }
            set
            {
                this.key = value;
            }
        }

        /// <summary>
        /// The getter throws ArgumentException naming the key when no target is registered. The
        /// setter adds the element under ControlKey.
        /// </summary>
        protected ArtOfTest.WebAii.Silverlight.FrameworkElement ControlElement
		{
			get
			{
                if (!Targets.ContainsKey(ControlKey))
				    throw new ArgumentException(string.Format("Unable to find '{0}' element!", ControlKey));

                return (ArtOfTest.WebAii.Silverlight.FrameworkElement)Targets[ControlKey];
			}
			set
			{
                Targets.Add(ControlKey, value);
			}
        }

        /// <summary>
        /// Names the property, not its description. Verify appends the expected value, the
        /// comparison and the actual value.
        /// </summary>
        protected virtual string FailureMessage
        {
            get
            {
                return string.Format("Property '{0}' verification failed!", PropertyName);
            }
        }

        protected Dictionary<string, string> DescriptionPropertyReference
        {
            get
            {
                return this.descriptionPropertyReference;
            }
        }

        protected Dictionary<string, string> DefaultSentenceLoadParameters
        {
            get
            {
                return this.defaultSentenceLoadParameters;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Null, strings and primitive types become literals, so 5 gives 5 and "Red" gives "Red". A
        /// DateTime becomes a DateTime.Parse call on its ToString text, evaluated when the
        /// generated test runs. Anything else, including decimal, which is not primitive, returns
        /// null.
        /// </summary>
        public static CodeExpression GenerateValueCode(object value)
        {
            // shared by vb and c#
            if (value == null ||
                value is string ||
                value.GetType().IsPrimitive)
                return new CodePrimitiveExpression(value);

            if (value is DateTime)
                return new CodeMethodInvokeExpression(
                    new CodeTypeReferenceExpression(typeof(DateTime)), "Parse",
                    new CodePrimitiveExpression(value.ToString()));

            return null;
        }

        #endregion

        #region Abstract Descriptor Overrides

        /// <summary>
        /// Reads the live value once and stores it under the property name, where Verify reads it
        /// back, and also under "ExpectedValue". An unhandled PropertyName throws from
        /// GetValueByProperty before either entry is added.
        /// </summary>
        public override void ExtractData(ArtOfTest.WebAii.Silverlight.IApplication hostApp, DescriptorValueStore dataStore)
        {
            object propertyValue = GetValueByProperty(PropertyName);

            dataStore.Add(PropertyName, propertyValue);
            dataStore.Add("ExpectedValue", propertyValue);
        }

       #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Returns the comparer's options. The Comparison attribute reaches this method by name.
        /// </summary>
        public virtual object PopulateComparisonList(SentenceParam parameter)
        {
            return Comparer.CompareOptions;
        }

        /// <summary>
        /// First writes the step description as a comment, then builds the expected value. A
        /// data-bound "Value" uses the bound data, and otherwise the literal comes from
        /// GenerateValueCode. The comparer then emits the check against PropertyName.
        /// </summary>
        public override void ToCode()
        {
            CodeExpression expectedValueExpression = null;

            this.TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            if (this.IsDataBound("Value"))
            {
                expectedValueExpression = ((DataBound)this.BindDataCode("Value")).GetDataStatement(this.CodeGenMode, this.GetProjectLanguage());
            }
            else
            {
                expectedValueExpression = GenerateValueCode(this.ExpectedValue);
            }

            // When no expression could be built, the test method gets only this error comment and
            // no check.
            if (expectedValueExpression == null)
            {
                this.TestMethod.Statements.Add(new CodeCommentStatement("Error generating verification code"));
                return;
            }

            Comparer.ToCode(this, PropertyName, Comparison, expectedValueExpression);
        }

        /// <summary>
        /// Comparison options are offered only when a comparer exists. The description choices are
        /// the keys of DescriptionPropertyReference, which stays empty unless a hook fills it.
        /// </summary>
        public virtual void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            if (Comparer != null)
                valueStore.Add("Comparison", Comparer.CompareOptions);
            valueStore.Add("PropertyDescription", DescriptionPropertyReference.Keys);
        }

        /// <summary>
        /// Acts only with a live descriptor. Choosing a description resolves PropertyName through
        /// GetPropertyByDescription, which throws for an unknown description.
        /// </summary>
        public virtual void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "PropertyDescription")
                {
                    this.PropertyName = this.GetPropertyByDescription(param.Value.ToString());

                    if (context.Params.ContainsKey("Value"))
                    {
                        object preferedPropertyValue;

                        // While executing, the saved expectation is kept. While designing, the
                        // Value parameter is refreshed from the control's current value for the
                        // newly chosen property.
                        if (context.IsExecutionContext)
                            preferedPropertyValue = this.ExpectedValue;
                        else
                            preferedPropertyValue = this.GetValueByProperty(PropertyName);

                        ((ArtOfTest.Common.Design.Extensibility.Sentence)context).Params["Value"].Value = preferedPropertyValue;
                    }
                }
                else if(param.Property.Name == "Comparison")
                {
                    this.Comparison = param.Value.ToString();
                }
            }
        }

        /// <summary>
        /// Fills only parameters that are not yet set, so loading keeps a description or comparison
        /// already chosen.
        /// </summary>
        public virtual void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (context.Params.ContainsKey("PropertyDescription") && 
                    this.DefaultSentenceLoadParameters.ContainsKey("PropertyDescription") && 
                    !context.Params["PropertyDescription"].IsSet)
                {
                    context.Params["PropertyDescription"].Value = this.DefaultSentenceLoadParameters["PropertyDescription"];
                }

                if (context.Params.ContainsKey("Comparison") && 
                    !context.Params["Comparison"].IsSet)
                {
                    context.Params["Comparison"].Value = this.Comparison;
                }
            }

            // Runs with or without a live descriptor. When a default description exists and there
            // is only one mapping, there is nothing to choose, so the field is locked.
            if (context.Params.ContainsKey("PropertyDescription") &&
                   this.DefaultSentenceLoadParameters.ContainsKey("PropertyDescription") &&
                   DescriptionPropertyReference.Count == 1)
            {
                context.Params["PropertyDescription"].IsReadOnly = true;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Emits enum-style checks in which value names a field of type, so type T and value X give
        /// T.X. For Verification, Equal emits Assert.IsTrue(element.P == T.X), NotEqual emits
        /// Assert.IsFalse of the same test, and any other comparison leaves an error comment. Other
        /// step types besides Verification and Wait emit nothing.
        /// </summary>
        protected void ToCode(Type type, object value)
        {
            CodeExpression elementRef = CreateElementReference(this.PrimaryTargetKey);
            // A null value throws NullReferenceException here.
            CodeFieldReferenceExpression enumReference = new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(type), value.ToString());

            if (StepType == AutomationDescriptorType.Verification)
            {
                CodeExpression src = new CodePropertyReferenceExpression(elementRef, PropertyName);

                CodeMethodReferenceExpression methodRef;
                if (Comparison.Equals(ObjectEqualityComparer.Equal.ToString()))
                {
                    methodRef = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Assert"), "IsTrue");
                }
                else if (Comparison.Equals(ObjectEqualityComparer.NotEqual.ToString()))
                {
                    methodRef = new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Assert"), "IsFalse");
                }
                else
                {
                    this.TestMethod.Statements.Add(new CodeCommentStatement(string.Format("Invalid comparison '{0}' for type '{1}'!", Comparison, type.ToString())));
                    return;
                }

                CodeBinaryOperatorExpression binaryCompare = new CodeBinaryOperatorExpression(src, CodeBinaryOperatorType.ValueEquality, enumReference);
                CodeMethodInvokeExpression expression = new CodeMethodInvokeExpression(methodRef, binaryCompare);
                this.TestMethod.Statements.Add(expression);

            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                // Wait steps build the lambda x => x.P == T.X and pass it with the element
                // reference to GenerateWaitFor.
                CodeVariableReferenceExpression varRef = this.GenerateLambdaVariableRef();
                CodeExpression propExpr = new CodePropertyReferenceExpression(varRef, PropertyName);
                CodeBinaryOperatorExpression cond = new CodeBinaryOperatorExpression(propExpr, CodeBinaryOperatorType.ValueEquality, enumReference);
                CodeExpression lambda = this.GenerateLambdaExpression(varRef, cond);

                this.TestMethod.Statements.Add(this.GenerateWaitFor(elementRef, lambda, new CodePrimitiveExpression(false)));
            }
        }

        /// <summary>
        /// This hook and the next one run inside Initialize after both dictionaries are recreated,
        /// so overrides fill the fresh dictionaries.
        /// </summary>
        protected virtual void InitializeDefaultSentenceLoadParameters(){}

        protected virtual void InitializeDescriptionPropertyReference() { } 
        
        /// <summary>
        /// Every concrete step needs an override. Without one, ExtractData and the design-time
        /// Value refresh throw NotSupportedException.
        /// </summary>
        protected virtual object GetValueByProperty(string name)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws InvalidOperationException for a description with no mapping, including any
        /// description while the map is empty.
        /// </summary>
        protected string GetPropertyByDescription(string description)
        {
            if (DescriptionPropertyReference.ContainsKey(description))
            {
                return this.DescriptionPropertyReference[description];
            }
            else
            {
                throw new InvalidOperationException("Unhandled property description: [" + description +"]!");
            }  
        }

        /// <summary>
        /// Each call replaces both dictionaries, so entries added outside the hooks are lost the
        /// next time it runs. It also marks PropertyName and Comparison as dynamically read-only.
        /// </summary>
        protected virtual void Initialize()
        {
            DynamicReadOnlyProperties["PropertyName"] = true;
            DynamicReadOnlyProperties["Comparison"] = true;

            this.descriptionPropertyReference = new Dictionary<string, string>();
            this.defaultSentenceLoadParameters = new Dictionary<string, string>();
            this.InitializeDescriptionPropertyReference();
            this.InitializeDefaultSentenceLoadParameters();
        }

        /// <summary>
        /// DataContract deserialization runs no constructor, so without this call the two
        /// non-member dictionaries would stay null. The attribute runs it after the serialized
        /// members are restored.
        /// </summary>
        [OnDeserialized]
        private void OnDeserializing(StreamingContext sc)
        {
            Initialize();
        }

        #endregion Protected Methods
    }

    #endregion
    
    #region RadControlStringPropertyVerificationDescriptor
    /// <summary>
    /// Keeps the expected value as text and compares it with the string comparer, defaulting to the
    /// Same comparison.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RadControlStringPropertyVerificationDescriptor")]
    public abstract class RadControlStringPropertyVerificationDescriptor : RadControlPropertyVerificationDescriptor
    {
        /// <summary>
        /// Holds text set through Value. When it is null or empty, Value falls back to
        /// ExpectedValue.
        /// </summary>
        private string stringValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlStringPropertyVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="controlType">Type of the control.</param>
        protected RadControlStringPropertyVerificationDescriptor(string key, Type controlType)
            : base(key, controlType)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlStringPropertyVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="propertyName">Name of the property.</param>
        protected RadControlStringPropertyVerificationDescriptor(string key, ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
              Type controlType, string propertyName)
            : this(key, element, value, controlType, propertyName, null)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RadControlStringPropertyVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="element">The element.</param>
        /// <param name="value">The value.</param>
        /// <param name="controlType">Type of the control.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyDescription">The property description.</param>
        protected RadControlStringPropertyVerificationDescriptor(string key, ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value,
              Type controlType, string propertyName, string propertyDescription)
            : base(key, element, value == null ? null : value.ToString(), controlType, propertyName, propertyDescription, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.StringComparer.Instance, ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.StringComparer.Same)
        {
            
        }

        #region Public Properties

        /// <summary>
        /// A step built with value 12 has an empty stringValue, so Value returns "12" taken from
        /// ExpectedValue. Setting Value to "15" updates both fields.
        /// </summary>
        [Category("Verification")]
        [Description("Represents the expected value of the property.")]
        [DataDriven]
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataMember(Name = "Value")]
        public string Value
        {
            get
            {
                if (string.IsNullOrEmpty(this.stringValue))
                    return ExpectedValue == null ? string.Empty : ExpectedValue.ToString();
                return this.stringValue;    
            }
            set
            {
                // Assigning both keeps the ExpectedValue used by Description and GenerateValueCode
                // in step with Value.
                ExpectedValue = this.stringValue = value;
                this.OnPropertyChanged("Value");
            }
        }

        #endregion

        #region Abstract Descriptor Overrides

        /// <summary>
        /// The actual value is read as text from the store filled in by ExtractData (a type, count or
        /// size as its ToString text). Data-bound values override the literal.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Convert.ToString turns a stored null into empty text and a stored count of 3 into
            // "3".
            string actualPropertyValue = Convert.ToString(dataStore.GetValue<object>(PropertyName));
            string expectedValue = string.Empty;

            // When "Value" is data bound, the bound data is used in place of the literal Value.
            if (this.IsDataBound("Value"))
            {
                expectedValue = this.BindData("Value").ToString();
            }
            else
            {
                expectedValue = this.Value.ToString();
            }

            string errorMessage = string.Format(this.FailureMessage + "\r\nExpected: '{0}', Comparison: '{1}', Actual: '{2}'.",
                                                    expectedValue, Comparison, actualPropertyValue);
            // The message is built on every call, but it is only meaningful when the comparer
            // reports a mismatch.
            return new VerificationResult(this.Comparer.Compare(actualPropertyValue, this.Comparison, expectedValue), errorMessage);
        }

        /// <summary>
        /// Runs the base first so a description change can refresh the Value parameter. A Value
        /// change is then copied into both Value and ExpectedValue.
        /// </summary>
        public override void OnParameterChanged(SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            base.OnParameterChanged(param, context);

            if (context.HasLiveDescriptor && param.Property.Name == "Value")
            {
                this.Value = param.Value.ToString();
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Fills defaults only when they are null, so a comparison and comparer that were passed in
        /// or deserialized are kept. On the key-only constructor path both are null and get Same
        /// and the string comparer instance.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            if (this.Comparison == null)
            {
                Comparison = ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.StringComparer.Same;
            }
            if (this.Comparer == null)
            {
                this.Comparer = ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors.StringComparer.Instance;
            }
        }

        #endregion Protected Methods

    }
    #endregion
}

/*
 * Defines a test step that checks or waits on the min or max attribute of an HTML number input,
 * plus two quick tasks that create such a step. When the step runs, ExtractData first reads the
 * live Min or Max into the value store under the ExpectedValue key, and Verify then compares that
 * stored number with the bound ExpectedValue using the chosen compare type. ToCode emits the same
 * comparison as source, wrapped in an assert or a wait depending on the step type. The designer
 * hooks keep ExpectedValue in step with the element when the verification type is switched, and
 * supply preview rows for both Min and Max.
 */
#region Imports
using System;
using System.CodeDom;
using System.ComponentModel;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility;
#endregion

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// Step descriptor whose three fields are exposed as sentence parameters; every element lookup
    /// goes through the "inputNumber" target key.
    /// </summary>
    [Serializable]
    [System.Runtime.Serialization.DataContract(Namespace = "http://schemas.example/WebAiiDesignCanvas/1.0.0")]
    [Sentence("HtmlInputNumber", "Input number {InputNumberVerificationType} {CompareType} {ExpectedValue}")]
    [SupportsImageCapture(true)]
    class InputNumberVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks, IExtendedParamEditorInfo, ISentenceListPreview
    {
        /// <summary>
        /// These defaults (MinValue, Equals, 0) stay in force when the parameterless constructor is
        /// used.
        /// </summary>
        InputNumberVerificationType _verificationType = InputNumberVerificationType.MinValue;
        NumberCompareType _compareType = NumberCompareType.Equals;
        Int32 _expectedValue = 0;

        #region Constructors & Initialization
        public InputNumberVerificationDescriptor() : base() { }

        public InputNumberVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element target, InputNumberVerificationType type, NumberCompareType numberCompare, Int32 expectedValue) : base(target)
        {
            _verificationType = type;
            _compareType = numberCompare;
            _expectedValue = expectedValue;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serialized as "NumberVerificationType", so preview rows and stored data use that key
        /// rather than the property name.
        /// </summary>
        [System.ComponentModel.Description("Set Min or Max value verification type.")]
        [System.ComponentModel.Category("Verification")]
        [DisplayName("VerificationType")]
        [SentenceParam("")]
        [System.Runtime.Serialization.DataMember(Name = "NumberVerificationType")]
        public InputNumberVerificationType InputNumberVerificationType
        {
            get
            {
                return _verificationType;
            }
            set
            {
                _verificationType = value;
                OnPropertyChanged(nameof(InputNumberVerificationType));
            }
        }

        [System.ComponentModel.Description("The number compare type.")]
        [System.ComponentModel.Category("Verification")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction)]
        [System.Runtime.Serialization.DataMember(Name = "CompareType")]
        public NumberCompareType CompareType
        {
            get
            {
                return _compareType;
            }
            set
            {
                _compareType = value;
                OnPropertyChanged(nameof(CompareType));
            }
        }

        /// <summary>
        /// Marked data-driven, so at run time the compared value comes from BindData and can differ
        /// from this stored field.
        /// </summary>
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [System.ComponentModel.Description("The expected value.")]
        [System.ComponentModel.Category("Verification")]
        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMember(Name = "ExpectedValue")]
        public Int32 ExpectedValue
        {
            get
            {
                return _expectedValue;
            }
            set
            {
                _expectedValue = value;
                OnPropertyChanged(nameof(ExpectedValue));
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Needs ExtractData to have run first, since the live value is read back from the store
        /// under the ExpectedValue key. In the failure text, "Expected Result" shows the bound
        /// value and "Value at time of failure" shows the extracted one. When no "inputNumber"
        /// descriptor exists, the text falls back to the word "element".
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string friendlyName = string.Empty;
            if (ElementDescriptors.ContainsKey("inputNumber"))
            {
                friendlyName = ElementDescriptors["inputNumber"].FindExpressionInfo.FriendlyName;
            }
            Int32 orginalValue = dataStore.GetValue<Int32>(nameof(ExpectedValue));
            Int32 newValue = this.BindData<Int32>(nameof(ExpectedValue));

            return new VerificationResult(CompareUtils.NumberCompare(orginalValue, newValue, _compareType), string.Format("Value of '{0}' does not match!\n\n   Match Type: '{1}'\n   Expected Result: '{2}'\n   Value at time of failure: '{3}'", (String.IsNullOrEmpty(friendlyName) ? "element" : "'" + friendlyName + "' "), _compareType, newValue, orginalValue));
        }

        /// <summary>
        /// The double Min or Max is cast to Int32, so a min of 2.9 is stored as 2. Any verification
        /// type other than MinValue or MaxValue leaves the store untouched.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputNumber input = ((ArtOfTest.WebAii.ObjectModel.Element)Targets["inputNumber"]).As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputNumber>();
            switch (_verificationType)
            {
                case InputNumberVerificationType.MinValue:
                    dataStore.Add(nameof(ExpectedValue), (Int32)input.Min);
                    break;
                case InputNumberVerificationType.MaxValue:
                    dataStore.Add(nameof(ExpectedValue), (Int32)input.Max);
                    break;
                default:
                    return;
            }
        }

        public override string PrimaryTargetKey
        {
            get
            {
                return "inputNumber";
            }
        }

        /// <summary>
        /// Both branches build CompareUtils.NumberCompare(target.Min or target.Max, bound
        /// ExpectedValue, compare type). A Verification step wraps it in Assert.IsTrue. A Wait step
        /// turns it into a lambda passed to Wait.For&lt;control type&gt; with the element and the
        /// element-wait timeout. For any other step type this method adds only the leading comment
        /// statement itself.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression targetReference = CreateElementReference(PrimaryTargetKey);
            CodeExpression condition;
            switch (_verificationType)
            {
                case InputNumberVerificationType.MinValue:
                    condition = InvokeMethod("ArtOfTest.Common.CompareUtils", false, "NumberCompare", new CodePropertyReferenceExpression(targetReference, "Min"), BindDataCode(nameof(ExpectedValue)), _compareType);
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("Assert", "IsTrue", condition);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        var lambdaExpression = GetLambdaExpression(GetProjectLanguage(), condition);

                        // Generic argument is the target's HTML control type, so the lambda's
                        // parameter is typed as that control in the generated code.
                        CodeMethodInvokeExpression mie = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Wait"), "For",
                                                                                                new CodeTypeReference[] { new CodeTypeReference(ElementDescriptors[PrimaryTargetKey].HtmlControlType) }),
                                                                                                new CodeExpression[] { new CodeSnippetExpression(lambdaExpression), targetReference, new CodeSnippetExpression(WaitOnElementsTimeout.ToString()) });
                        TestMethod.Statements.Add(mie);
                    }
                    break;

                case InputNumberVerificationType.MaxValue:
                    condition = InvokeMethod("ArtOfTest.Common.CompareUtils", false, "NumberCompare", new CodePropertyReferenceExpression(targetReference, "Max"), BindDataCode(nameof(ExpectedValue)), _compareType);
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("Assert", "IsTrue", condition);
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        var lambdaExpression = GetLambdaExpression(GetProjectLanguage(), condition);

                        CodeMethodInvokeExpression mie = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Wait"), "For",
                                                                                                new CodeTypeReference[] { new CodeTypeReference(ElementDescriptors[PrimaryTargetKey].HtmlControlType) }),
                                                                                                new CodeExpression[] { new CodeSnippetExpression(lambdaExpression), targetReference, new CodeSnippetExpression(WaitOnElementsTimeout.ToString()) });
                        TestMethod.Statements.Add(mie);
                    }
                    break;
            }
        }

        /// <summary>
        /// An Extraction step names the data-bind variable instead of a comparison. Otherwise, with
        /// MaxValue, Equals and 10, the text reads "&lt;prefix&gt; input number 'MaxValue' Equals
        /// '10' on '&lt;element name&gt;'".
        /// </summary>
        public override string FriendlyDescription
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} input number '{1}' on '{2}' into DataBindVariable $({3})", GetDescriptionPrefix(), _verificationType.ToString(), ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName, DataBindVariableName);
                }
                return string.Format("{0} input number '{1}' {2} '{3}' on '{4}'", GetDescriptionPrefix(), _verificationType.ToString(), _compareType, _expectedValue, ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName);
            }
        }

        #region IExtendedParamEditorInfo Implementation
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore) { }

        /// <summary>
        /// Acts only when the sentence is bound to a live element and the changed parameter is the
        /// verification type; it then copies the element's current Min or Max into the sentence's
        /// ExpectedValue parameter.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == nameof(InputNumberVerificationType))
            {
                var verificationType = (InputNumberVerificationType)param.Value;
                var input = ((Element)Targets[PrimaryTargetKey]).As<HtmlInputNumber>();
                switch (verificationType)
                {
                    case InputNumberVerificationType.MinValue:
                        // A NaN bound leaves ExpectedValue as it was; otherwise the value is
                        // truncated toward zero by the int cast.
                        if (!double.IsNaN(input.Min))
                        {
                            context.Params[nameof(ExpectedValue)].Value = (int)input.Min;
                        }
                        break;

                    case InputNumberVerificationType.MaxValue:
                        if (!double.IsNaN(input.Max))
                        {
                            context.Params[nameof(ExpectedValue)].Value = (int)input.Max;
                        }
                        break;

                    default:
                        break;
                }
            }
        }

        public void OnSentenceLoad(Sentence context) { }

        /// <summary>
        /// Adds two preview rows, MinValue and MaxValue, each compared with Equals against the
        /// element's current truncated bound. Unlike OnParameterChanged, it does not check for NaN.
        /// </summary>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            var input = this.PrimaryHtmlTarget.As<HtmlInputNumber>();
            valuesCollection.AddPairs("NumberVerificationType", InputNumberVerificationType.MinValue, nameof(CompareType), NumberCompareType.Equals, nameof(ExpectedValue), (int)input.Min);
            valuesCollection.AddPairs("NumberVerificationType", InputNumberVerificationType.MaxValue, nameof(CompareType), NumberCompareType.Equals, nameof(ExpectedValue), (int)input.Max);
        }
        #endregion

        #region IQuickTasks Implementation
        /// <summary>
        /// Offers a min check and a max check; each quick task decides in Initialize whether it
        /// applies to the element.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new InputNumberMinVerificationQuickTask(),
                new InputNumberMaxVerificationQuickTask()
            };
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// Quick task that proposes an Equals check of the element's current min attribute.
    /// </summary>
    [SupportsImageCapture(true)]
    class InputNumberMinVerificationQuickTask : IQuickTask
    {
        ArtOfTest.WebAii.ObjectModel.Element _element;
        Int32 _value;

        public QuickTaskRole Role { get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; } }

        /// <summary>
        /// Returns false when Min is NaN, so the task is not offered; otherwise it keeps the
        /// element and the truncated Min for GetTask and GetDisplayText.
        /// </summary>
        public bool Initialize(ITargetElement currentElement)
        {
            _element = (ArtOfTest.WebAii.ObjectModel.Element)currentElement;
            var min = _element.As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputNumber>().Min;

            if (double.IsNaN(min))
                return false;

            _value = (int)min;
            return true;
        }

        /// <summary>
        /// Builds the step from the state saved in Initialize, which must therefore be called
        /// first.
        /// </summary>
        public AutomationDescriptor GetTask()
        {
            return new InputNumberVerificationDescriptor(_element, InputNumberVerificationType.MinValue, NumberCompareType.Equals, _value);
        }

        public string GetDisplayText()
        {
            return string.Format("input number min value equals '{0}'", _value);
        }
    }

    /// <summary>
    /// Counterpart of the min quick task that reads Max instead of Min and builds a MaxValue step.
    /// </summary>
    [SupportsImageCapture(true)]
    class InputNumberMaxVerificationQuickTask : IQuickTask
    {
        ArtOfTest.WebAii.ObjectModel.Element _element;
        Int32 _value;

        public QuickTaskRole Role { get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; } }

        /// <summary>
        /// Returns false when Max is NaN; otherwise it stores the truncated value, so 7.5 becomes
        /// 7.
        /// </summary>
        public bool Initialize(ITargetElement currentElement)
        {
            _element = (ArtOfTest.WebAii.ObjectModel.Element)currentElement;
            var max = _element.As<ArtOfTest.WebAii.Controls.HtmlControls.HtmlInputNumber>().Max;

            if (double.IsNaN(max))
                return false;

            _value = (int)max;
            return true;
        }

        public AutomationDescriptor GetTask()
        {
            return new InputNumberVerificationDescriptor(_element, InputNumberVerificationType.MaxValue, NumberCompareType.Equals, _value);
        }

        public string GetDisplayText()
        {
            return string.Format("input number max value equals '{0}'", _value);
        }
    }
}

/*
 * Describes a step that compares an input element's value with an expected string using a chosen
 * StringCompareType, as a verification, a wait or an extraction. At run time ExtractData stores
 * the live "value" attribute under "ExpectedValue", and Verify compares it with the bound expected
 * value through CompareUtils.StringCompare. In code generation ToCode emits either an
 * Assert.IsTrue on that comparison or a Wait.For call with a lambda. The sentence hooks fill in
 * the expected value from the live element, and the quick task and the preview both build
 * exact-match settings from the element's current value.
 */
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    using System;
    using System.CodeDom;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.ObjectModel;

    [Serializable]
    [DataContract(Namespace = "http://schemas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    [Sentence("HtmlInput", "Input value {CompareType} {ExpectedValue}" )]
    [SupportsImageCapture(true)]
    internal class InputValueVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks,IExtendedParamEditorInfo,ISentenceListPreview
    {
        /// <summary>
        /// Left at the enum's zero value until the constructor or CompareType sets it.
        /// </summary>
        private StringCompareType _compareType;
        /// <summary>
        /// Starts as an empty string rather than null, so FriendlyDescription prints '' before a
        /// value is set.
        /// </summary>
        private string _expectedValue = String.Empty;

        public InputValueVerificationDescriptor() { }

        public InputValueVerificationDescriptor(Element target, StringCompareType stringCompare, string expectedValue)
            : base(target)
        {
            _compareType = stringCompare;
            _expectedValue = expectedValue;
        }

        #region Codegen

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            //Create Variable References
            
            CodeExpression codeReferenceExpression = CreateElementReference(PrimaryTargetKey);

            // Builds CompareUtils.StringCompare(element.Value, bound ExpectedValue, compare type);
            // the Verification branch wraps it in Assert.IsTrue, while the Wait branch builds its
            // own comparison against the lambda variable.
            CodeExpression codeInvokeExpression = InvokeMethod(
                    "ArtOfTest.Common.CompareUtils", //qualified name 
                    false, // not var
                    "StringCompare", // method name
                    new CodePropertyReferenceExpression(codeReferenceExpression, "Value"),
                    this.BindDataCode("ExpectedValue"),
                    _compareType);
            if(StepType == AutomationDescriptorType.Verification)
            {   
                InvokeMethod("Assert", "IsTrue", codeInvokeExpression);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                // The wait condition reads Value from the lambda's parameter instead of the
                // element reference, so each evaluation looks at the control handed to the lambda.
                CodePropertyReferenceExpression codePropRef = new CodePropertyReferenceExpression(GetLambdaVariableReference(), "Value");
                CodeExpression codeInvExp = InvokeMethod(
                    "ArtOfTest.Common.CompareUtils", //qualified name 
                    false, // not var
                    "StringCompare", // method name
                    codePropRef,
                    this.BindDataCode("ExpectedValue"),
                    _compareType);
                // CodeDOM has no lambda construct, so the lambda is rendered as text for the
                // project's language and inserted as a snippet.
                string labdaExpr = GetLambdaExpression(GetProjectLanguage(), codeInvExp);

                // Emits Wait.For<T>(lambda, element, timeout), where T is the primary target's
                // control type and the timeout is written as a literal snippet.
                CodeMethodInvokeExpression codePropVerExp = new CodeMethodInvokeExpression(new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Wait"), "For", new CodeTypeReference(ElementDescriptors[PrimaryTargetKey].HtmlControlType)),
                    new CodeSnippetExpression(labdaExpr), CreateElementReference(PrimaryTargetKey), new CodeSnippetExpression(WaitOnElementsTimeout.ToString()));
                TestMethod.Statements.Add(codePropVerExp);
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                if(this.StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("{0} input '{1}' value into DataBindVariable $({2}).",
                        GetDescriptionPrefix(),
                        ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                        DataBindVariableName);
                }

                // Prints the enum name and the raw expected value; with Exact and "abc" the text
                // ends "value 'Exact' 'abc'.".
                return String.Format("{0} input '{1}' value '{2}' '{3}'.", 
                    GetDescriptionPrefix(),
                    ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                    this._compareType,
                    this._expectedValue);
            }
        }

        #endregion

        [DataDriven]
        [DataMember( Name="ExpectedValue")]
        [Description("The expected value.")]
        [Category("Verification")]
        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public string ExpectedValue
        {
            get { return _expectedValue; }
            set
            {
                // Unlike an equality-guarded setter, this raises the notification on every
                // assignment, even when the value is unchanged.
                _expectedValue = value;
                OnPropertyChanged("ExpectedValue");
            }
        }

        [DataMember( Name="CompareType")]
        [Description("The string compare to use.")]
        [Category("Verification")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction)]
        public StringCompareType CompareType
        {
            get { return _compareType; }
            set
            {
                _compareType = value;
                OnPropertyChanged("CompareType");
            }
        }

        #region IQuickTasks Implementation

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new InputValueQuickTask() };
        }

        #endregion

        #region IWebTestDataDrivingSupport

        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            // Reads the "value" attribute and falls back to an empty string when it is absent.
            string value = PrimaryHtmlTarget.GetValue<string>("value", String.Empty);
            // The live value is stored under "ExpectedValue" because that is the key Verify reads
            // back.
            dataStore.Add("ExpectedValue", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Despite its name, expectedValAfter holds the live value captured by ExtractData,
            // while expectedValBefore holds the bound expected value; they are passed to
            // StringCompare in that order.
            string expectedValAfter = dataStore.GetValue<string>("ExpectedValue");
            string expectedValBefore = BindData<string>("ExpectedValue");

            string targetName = String.Empty;
            // Without a "textTarget" descriptor the message refers to the element generically, for
            // example "Value of 'element' does not match!".
            if(this.ElementDescriptors.ContainsKey("textTarget"))
            {
                targetName = this.ElementDescriptors["textTarget"].FindExpressionInfo.FriendlyName;
            }
			
            return new VerificationResult(
                CompareUtils.StringCompare(expectedValAfter, expectedValBefore,_compareType),
                String.Format("Value of '{0}' does not match!\n\n" + 
                     "   Match Type: '{1}'\n" +
                     "   Expected Result: '{2}'\n" +
                     "   Value at time of failure: '{3}'",
                     String.IsNullOrEmpty(targetName) ? "element" : "'" + targetName + "' ",
                     _compareType,
                     expectedValBefore,
                     expectedValAfter));
        }
        #endregion

        #region IExtendedParamInfoDescriptor

        public void OnSentenceLoad(Sentence context)
        {
            
            // Fills the value only when a live element is attached and the user has not set
            // ExpectedValue, so a typed value is never overwritten.
            if (context.HasLiveDescriptor && !context.Params["ExpectedValue"].IsSet)
            {
                HtmlInputControl targetHtmlControl = ((Element)context.Descriptor.Targets[context.Descriptor.PrimaryTargetKey]).As<HtmlInputControl>();
                string currValue = targetHtmlControl.Value;
                // A null input value becomes an empty string, so the parameter always holds a
                // string.
                context.Params["ExpectedValue"].Value = (string.IsNullOrEmpty(currValue) ? string.Empty : currValue);
            }
            

        }
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }
        #endregion

        #region IParamInfoDescriptor

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            
        }
        #endregion

        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            string value = PrimaryHtmlTarget.GetValue<string>("value", String.Empty);
            // The preview pairs the element's current value with an Exact comparison.
            valuesCollection.AddPairs("ExpectedValue", value, "CompareType", StringCompareType.Exact);
        }
    }

    /// <summary>
    /// Captures the selected input's value during Initialize and offers an exact-match verification
    /// of it.
    /// </summary>
    [SupportsImageCapture(true)]
    class InputValueQuickTask : IQuickTask
    {
        #region Fields

        private string _value = string.Empty;
        private Element _element;
        #endregion

        #region IQuickTask Implementation

        public QuickTaskRole Role
        {
            get { return QuickTaskRole.Verification|QuickTaskRole.Extraction; }
        }

        public bool Initialize(ITargetElement currentElement)
        {
            _element = (Element)currentElement;
            HtmlInputControl targetControl = _element.As<HtmlInputControl>();
            // A null value is stored as an empty string, so the display text shows '' instead of
            // nothing.
            _value = string.IsNullOrEmpty(targetControl.Value)? string.Empty : targetControl.Value;

            return true;
        }

        public AutomationDescriptor GetTask()
        {
            // Always uses Exact, whatever compare type the user might choose afterwards.
            return new InputValueVerificationDescriptor(_element, StringCompareType.Exact, _value);
        }

        public string GetDisplayText()
        {
            // For the value "abc" this shows "input value equals 'abc'".
            return string.Format("input value equals '{0}'", _value);
        }
        #endregion
    }

}

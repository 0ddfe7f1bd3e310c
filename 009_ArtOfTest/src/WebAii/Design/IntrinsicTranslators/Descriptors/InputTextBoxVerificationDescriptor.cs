/*
 * A textbox content step that compares the element's text with an expected value using a
 * selectable string compare type, and serves verification and wait steps. At run time, ExtractData
 * stores the element's current value attribute under "ExpectedValue". Verify then compares that
 * value with the data-bound ExpectedValue through CompareUtils.StringCompare, and the failure
 * message shows both. Depending on the step type, ToCode emits either an Assert on the element's
 * Text or a Wait.For call whose lambda performs the same comparison. The sentence and editor
 * interfaces prefill ExpectedValue from the live element's value and offer Exact as the preview
 * compare type.
 */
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

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://designcanvas.example/schemas/WebAiiDesignCanvas/2.0.0")]
    [Sentence("TextBox", "Verify textbox value {CompareType} {ExpectedValue}", false)]
    [SupportsImageCapture(true)]
    internal class InputTextBoxVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks, IExtendedParamEditorInfo, ISentenceListPreview
    {
        private StringCompareType _compareType;
        private string _expectedValue = string.Empty;

        public InputTextBoxVerificationDescriptor() { }

        /// <summary>
        /// Used when a step is recorded against a known element. The parameterless constructor
        /// instead leaves ExpectedValue empty and the compare type at the enum default.
        /// </summary>
        public InputTextBoxVerificationDescriptor(Element target, StringCompareType stringCompare, string expectedValue)
            : base(target)
        {
            this._compareType = stringCompare;
            this._expectedValue = expectedValue;
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));

            // compareExpr below is built for every step type but is used only by the Verification
            // branch.
            CodeExpression elementRef = CreateElementReference(PrimaryTargetKey);

            // Produces CompareUtils.StringCompare(element.Text, <ExpectedValue expression>,
            // compareType). BindDataCode supplies the expression for the data-driven ExpectedValue
            // property.
            CodeExpression compareExpr = this.InvokeMethod(
                typeof(CompareUtils).FullName,
                false, "StringCompare",
                new object[] 
                    { 
                        new CodePropertyReferenceExpression(
                                elementRef,
                                "Text" 
                            ),
                        BindDataCode("ExpectedValue"), 
                        this._compareType
                    });

            // Only Verification and Wait emit a check; any other step type produces just the
            // description comment.
            if (this.StepType == AutomationDescriptorType.Verification)
            {
                this.InvokeMethod("Assert", "IsTrue", compareExpr);
            }

            // Wait
            else if (this.StepType == AutomationDescriptorType.Wait)
            {
                // In the wait branch, Text is read from the lambda's variable instead of the
                // element reference, so the comparison runs against whatever object Wait.For
                // passes in.
                CodePropertyReferenceExpression propertyExpr = new CodePropertyReferenceExpression(GetLambdaVariableReference(), "Text");

                CodeExpression compareExprWait = this.InvokeMethod(
                    typeof(CompareUtils).FullName,
                    false, "StringCompare",
                    new object[] { propertyExpr, BindDataCode("ExpectedValue"), this._compareType });

                var lambdaExpr = base.GetLambdaExpression(GetProjectLanguage(), compareExprWait);

                // Emits Wait.For<ControlType>(lambda, element, timeout). The generic argument is
                // the primary target's HtmlControlType, and the timeout is a literal taken from
                // WaitOnElementsTimeout.
                CodeMethodInvokeExpression invokeExpr = new CodeMethodInvokeExpression(
                    new CodeMethodReferenceExpression(new CodeVariableReferenceExpression("Wait"), "For", 
                        new CodeTypeReference(this.ElementDescriptors[this.PrimaryTargetKey].HtmlControlType)),
                    new CodeSnippetExpression(lambdaExpr),
                    CreateElementReference(PrimaryTargetKey),
                    new CodeSnippetExpression(this.WaitOnElementsTimeout.ToString()));
                TestMethod.Statements.Add(invokeExpr);
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} textbox '{1}' content into DataBindVariable $({2}).",
                                GetDescriptionPrefix(),
                                ElementDescriptors[this.PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                                this.DataBindVariableName);
                }

                // For example, an Exact compare against "abc" on a target named Name reads as the
                // prefix, then textbox 'Name' content 'Exact' 'abc'.
                return string.Format("{0} textbox '{1}' content '{2}' '{3}'.",
                                        GetDescriptionPrefix(),
                                        ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                                        _compareType, this._expectedValue);
            }
        }

        [DataDriven]
        [DataMember(Name = "ExpectedValue")]
        [Description("The expected value.")]
        [Category("Verification")]
        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public string ExpectedValue
        {
            get { return _expectedValue; }
            set { _expectedValue = value; OnPropertyChanged("ExpectedValue"); }
        }

        [DataMember(Name = "CompareType")]
        [Description("The string compare to use.")]
        [Category("Verification")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction)]
        public StringCompareType CompareType
        {
            get { return _compareType; }
            set { _compareType = value; OnPropertyChanged("CompareType"); }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TextBoxValueQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            // Despite the key name, the value stored under "ExpectedValue" is the textbox's actual
            // current value attribute, with an empty string as the fallback; Verify compares it
            // against the configured value.
            dataStore.Add("ExpectedValue", this.PrimaryHtmlTarget.GetValue<string>("value", string.Empty));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string name = string.Empty;
            // A display name comes only from a target registered under the key textTarget;
            // otherwise the message uses the word element.
            if (this.ElementDescriptors.ContainsKey("textTarget"))
            {
                name = this.ElementDescriptors["textTarget"].FindExpressionInfo.FriendlyName;
            }

            string expected = dataStore.GetValue<string>("ExpectedValue");
            // Resolves ExpectedValue for this run through BindData, since the property is marked
            // DataDriven.
            string expectedValue = this.BindData<string>("ExpectedValue");

            // The actual value is passed first and the expected value second. For Exact, actual
            // "abc" against expected "abc" passes.
            return new VerificationResult(
                                        CompareUtils.StringCompare(expected, expectedValue, this._compareType),
                                        string.Format("Content of '{0}' does not match!\n\n" +
                                                      "   Match Type: '{1}'\n" +
                                                      "   Expected Result: '{2}'\n" +
                                                      "   Value at time of failure: '{3}'",
                                            string.IsNullOrEmpty(name) ? "element" : "'" + name + "' ",
                                            this._compareType,
                                            expectedValue,
                                            expected));
        }

        #region ISentenceListPreview

        public void OnSentenceLoad(Sentence context)
        {
            // Fills ExpectedValue only when a live descriptor exists and the parameter is not yet
            // set, so this method leaves an explicitly set value untouched.
            if (context.HasLiveDescriptor && false == context.Params["ExpectedValue"].IsSet)
            {
                var text = string.Empty;
                // Reads Value through the HtmlInputText wrapper as an HtmlInputControl; a null or
                // empty value becomes an empty string.
                text = ((HtmlInputControl)((Element)(object)context.Descriptor.Targets[context.Descriptor.PrimaryTargetKey]).As<HtmlInputText>()).Value;
                context.Params["ExpectedValue"].Value = string.IsNullOrEmpty(text) ? string.Empty : text;
            }
        }

        #endregion

        #region IExtendedParamEditorInfo members

        /// <summary>
        /// This method and OnParameterChanged are no-ops that only satisfy the interface.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            return;
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            return;
        }

        /// <summary>
        /// Supplies one preview pair: the element's current value attribute, with Exact as the
        /// compare type.
        /// </summary>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            var text = this.PrimaryHtmlTarget.GetValue<string>("value", string.Empty);

            valuesCollection.AddPairs(
                "ExpectedValue", text,
                "CompareType", StringCompareType.Exact);
        }

        #endregion
    }
}

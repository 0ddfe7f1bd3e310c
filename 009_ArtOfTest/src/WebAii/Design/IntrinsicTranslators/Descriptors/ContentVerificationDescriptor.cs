/*
 * Models a recorded step that checks, waits on or extracts one content segment of an HTML element
 * against an expected string. ToCode emits an AssertContent call for Verification steps or an
 * element Wait.ForCondition call for Wait steps, choosing the element property from the selected
 * segment. ExtractData reads the live segment into a value store under "ExpectedString", and
 * Verify compares that stored value with the bound expected string using the chosen compare type.
 * The sentence-preview methods and the nested quick task build candidate parameter values from the
 * live target element. The three backing fields are shared by code generation, descriptions and
 * extraction, which read them directly rather than through the properties.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Net;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The sentence template's placeholders use the same names as the TagSegmentType, CompareType
    /// and ExpectedString properties below.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = DesignerInfo.NAMESPACE)]
    [Sentence("Content", "Verify {TagSegmentType} {CompareType} {ExpectedString}")]
    [SupportsImageCapture(true)]
    public class ContentVerificationDescriptor : HtmlVerificationDescriptor,
                                                 IQuickTasks, IExtendedParamEditorInfo,
                                                 ISentenceListPreview
    {
        #region Property Values

        /// <summary>
        /// These initial values, Contains on TextContent with an empty expected string, are what an
        /// instance built by the parameterless constructor starts with.
        /// </summary>
        private StringCompareType _compare = StringCompareType.Contains;
        private FindContentType _segmentType = FindContentType.TextContent;
        private string _expectedString = string.Empty;

        #endregion // Property Values

        #region Constructors

        /// <summary>
        /// Default constructor used by XmlSerializer.
        /// </summary>
        public ContentVerificationDescriptor() { }

        /// <summary>
        /// Constructs a new content verification for the given
        /// element, compare type, content segment and expected string
        /// </summary>
        /// <param name="target"></param>
        /// <param name="compare"></param>
        /// <param name="tagSegmentType"></param>
        /// <param name="expectedString"></param>
        public ContentVerificationDescriptor(Element target, StringCompareType compare,
                                             FindContentType tagSegmentType, string expectedString)
            : base(KEYACTIONTARGET, target)
        {
            // The constructor writes the fields directly, so no property-change notifications are
            // raised while the descriptor is being built.
            _compare = compare;
            _segmentType = tagSegmentType;
            _expectedString = expectedString;
        }

        #endregion // Constructors

        #region Overridden Methods

        /// <summary>
        /// Every lookup in this class, in Targets and in ElementDescriptors alike, goes through
        /// this single key.
        /// </summary>
        public override string PrimaryTargetKey
        {
            get { return KEYACTIONTARGET; }
        }

        /// <summary>
        /// Emits a leading comment with the description, then one statement chosen by segment and
        /// step type; a step type other than Verification or Wait gets only the comment.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(this.CustomOrFriendlyDescription));

            switch (_segmentType)
            {
                case FindContentType.InnerMarkup:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        // Verification passes the compare type and the data-bound expected-string
                        // code as the arguments of the segment-specific AssertContent member on
                        // the target.
                        InvokeMethod(
                            KEYACTIONTARGET, ElementDescriptors[KEYACTIONTARGET].HtmlControlType, 
                            true, "AssertContent().InnerMarkup", GetProjectLanguage(), _compare, BindDataCode("ExpectedString"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        // Wait steps build a polling condition over the element property that has
                        // the same name as the segment.
                        CodeExpression waitExpression = GenerateContentWait(nameof(Element.InnerMarkup));

                        TestMethod.Statements.Add(waitExpression);
                    }
                    break;
                case FindContentType.InnerText:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod(
                            KEYACTIONTARGET, ElementDescriptors[KEYACTIONTARGET].HtmlControlType, 
                            true, "AssertContent().InnerText", GetProjectLanguage(), _compare, BindDataCode("ExpectedString"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        CodeExpression waitExpression = GenerateContentWait(nameof(Element.InnerText));

                        TestMethod.Statements.Add(waitExpression);
                    }
                    break;
                case FindContentType.OuterMarkup:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod(
                            KEYACTIONTARGET, ElementDescriptors[KEYACTIONTARGET].HtmlControlType, 
                            true, "AssertContent().OuterMarkup", GetProjectLanguage(), _compare, BindDataCode("ExpectedString"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        CodeMethodInvokeExpression waitExpr = GenerateContentWait(nameof(Element.OuterMarkup));                        

                        TestMethod.Statements.Add(waitExpr);
                    }
                    break;
                case FindContentType.StartTagContent:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod(
                            KEYACTIONTARGET, ElementDescriptors[KEYACTIONTARGET].HtmlControlType, 
                            true, "AssertContent().StartTagContent", GetProjectLanguage(), _compare, BindDataCode("ExpectedString"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        // StartTagContent has no property of that name, so the wait reads
                        // Element.Content, the same property that ExtractData and the preview
                        // methods use for this segment.
                        CodeExpression waitExpression = GenerateContentWait(nameof(Element.Content));

                        TestMethod.Statements.Add(waitExpression);
                    }
                    break;
                case FindContentType.TextContent:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod(
                          KEYACTIONTARGET, ElementDescriptors[KEYACTIONTARGET].HtmlControlType, 
                          true, "AssertContent().TextContent", GetProjectLanguage(), _compare, BindDataCode("ExpectedString"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        CodeExpression waitExpression = GenerateContentWait(nameof(Element.TextContent));

                        TestMethod.Statements.Add(waitExpression);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds a call on the target's BaseElement.Wait.ForCondition, passing a two-parameter
        /// lambda, the literals false and null, and this descriptor's Timeout. Only the first
        /// lambda parameter is read: for InnerText with Contains, the condition is
        /// CompareUtils.StringCompare(p0.InnerText, expected, StringCompareType.Contains), where p0
        /// is the first generated variable.
        /// </summary>
        private CodeMethodInvokeExpression GenerateContentWait(string elementProperty)
        {
            CodeMethodReferenceExpression conditionMethod = new CodeMethodReferenceExpression(
                    new CodePropertyReferenceExpression(new CodePropertyReferenceExpression(
                        CreateElementReference(KEYACTIONTARGET),
                    "BaseElement"),
                    "Wait"),
                    "ForCondition");

            CodeVariableReferenceExpression varRef1 = GenerateLambdaVariableRef(0);
            CodeVariableReferenceExpression varRef2 = GenerateLambdaVariableRef(1);

            CodeExpression expectedString;
            // A data-bound value is emitted as a data-access statement that is resolved when the
            // test runs; otherwise the current ExpectedString becomes a literal, already
            // HTML-decoded for the text segments by its getter.
            if (IsDataBound(nameof(ExpectedString)))
            {
                expectedString = ((DataBound)BindDataCode(nameof(ExpectedString)))
                    .GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                expectedString = new CodePrimitiveExpression(ExpectedString);
            }

            // The live element value comes first and the expected string second, the same order
            // that Verify uses for its comparison.
            CodeExpression condition = new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(typeof(CompareUtils)),
                "StringCompare",
                new CodePropertyReferenceExpression(varRef1, elementProperty),
                expectedString,
                new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(StringCompareType)), CompareType.ToString())
            );

            CodeExpression lambdaExpression = GenerateLambdaExpression(new[] { varRef1, varRef2 }, condition, true);

            return new CodeMethodInvokeExpression(
                conditionMethod,
                lambdaExpression,
                new CodePrimitiveExpression(false),
                new CodePrimitiveExpression(null),
                new CodePrimitiveExpression(Timeout)
                );
        }
        #endregion // Overridden Methods

        #region Properties

        /// <summary>
        /// How to compare the text
        /// </summary>
        [DataMember(Name = "CompareType")]
        [Category("Verification")]
        [Description("The compare type of the text verification.")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction)]
        public StringCompareType CompareType
        {
            get
            {
                return _compare;
            }

            set
            {
                // There is no equality check, so every assignment raises a change notification,
                // even when the value does not change.
                _compare = value;
                OnPropertyChanged("CompareType");
            }
        }

        /// <summary>
        /// Which segment of the target element to compare
        /// </summary>
        [DataMember(Name = "SegmentType")]
        [Category("Verification")]
        [Description("The segment of the target element to compare.")]
        [SentenceParam("content?", AutomationDescriptorType.Extraction)]
        public FindContentType TagSegmentType
        {
            get
            {
                return _segmentType;
            }

            set
            {
                // Changing the segment also changes what the ExpectedString getter returns,
                // because decoding depends on the segment, but only a TagSegmentType notification
                // is raised here.
                _segmentType = value;
                OnPropertyChanged("TagSegmentType");
            }
        }

        /// <summary>
        /// The String to compare against
        /// </summary>
        [DataMember(Name = "ExpectedString")]
        [Category("Verification")]
        [DataDriven]
        [Description("The expected string to compare against.")]
        [SentenceParam("value?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]

        public string ExpectedString
        {
            get
            {
                // Text segments compare against decoded text, so HTML entities stored in the
                // expected string are decoded. For example, "a &amp; b" becomes "a & b". Markup
                // segments are returned unchanged.
                if (_segmentType == FindContentType.TextContent ||
                    _segmentType == FindContentType.InnerText)
                {
                    return WebUtility.HtmlDecode(_expectedString);
                }
                else
                {
                    return _expectedString;
                }
            }
            set
            {
                // The value is stored undecoded; FriendlyDescription reads the field and so shows
                // the raw form, entities included.
                _expectedString = value;
                OnPropertyChanged("ExpectedString");
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps describe where the value goes, e.g. "<prefix> 'InnerText' on
                // 'Login' into DataBindVariable $(user)", with the prefix taken from the base
                // class.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("{0} '{1}' on '{2}' into DataBindVariable $({3})",
                        GetDescriptionPrefix(),
                        _segmentType.ToString(),
                        ElementDescriptors[KEYACTIONTARGET].FindExpressionInfo.FriendlyName,
                        DataBindVariableName);

                }

                // Other steps produce, for example, "<prefix> 'TextContent' 'Contains' 'Hello' on
                // 'Header'"; the expected string appears raw and unquoted inside the single
                // quotes.
                return string.Format("{0} '{1}' '{2}' '{3}' on '{4}'",
                    GetDescriptionPrefix(),
                    _segmentType.ToString(), _compare.ToString(), _expectedString,
                    ElementDescriptors[KEYACTIONTARGET].FindExpressionInfo.FriendlyName);
            }
        }

        #endregion // Properties

        #region IQuickTasks Methods

        /// <summary>
        /// A new array holding one quick task is created on each call.
        /// </summary>
        public virtual IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new VerifyTextContentQuickTask()
            };
        }
        #endregion // IQuickTasks Methods
        #region IValueExtractor Methods

        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            // The target is cast to Element with no type check; the value stored under
            // "ExpectedString" is the element's current content, which Verify later treats as the
            // actual value.
            Element e = (Element)Targets[KEYACTIONTARGET];

            // A segment value not listed here adds nothing to the store.
            switch (_segmentType)
            {
                case FindContentType.TextContent:
                    dataStore.Add("ExpectedString", e.TextContent);
                    break;
                case FindContentType.InnerText:
                    dataStore.Add("ExpectedString", e.InnerText);
                    break;
                case FindContentType.InnerMarkup:
                    dataStore.Add("ExpectedString", e.InnerMarkup);
                    break;
                case FindContentType.OuterMarkup:
                    dataStore.Add("ExpectedString", e.OuterMarkup);
                    break;
                case FindContentType.StartTagContent:
                    dataStore.Add("ExpectedString", e.Content);
                    break;
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string elementName = string.Empty;
            // The element name stays empty when no descriptor is registered under the target key;
            // the failure message then uses the word "element" instead of a quoted name.
            if (this.ElementDescriptors.ContainsKey(KEYACTIONTARGET))
            {
                elementName = ElementDescriptors[KEYACTIONTARGET].FindExpressionInfo.FriendlyName;
            }

            // Despite its name, expectedText holds the live value that ExtractData stored;
            // expectedBinding is the expected string after data binding is applied.
            string expectedText = dataStore.GetValue<string>("ExpectedString");
            string expectedBinding = BindData<string>("ExpectedString");

            // The compare result decides pass or fail; the message is built on every call but is
            // only meaningful when the comparison fails.
            return new VerificationResult(CompareUtils.StringCompare(expectedText, expectedBinding, _compare),
                string.Format("Content.{0} of {1}does not match!\n\n   Match Type: '{2}'\n   Expected Result: '{3}'\n   Value at time of failure: '{4}'",
                _segmentType,
                string.IsNullOrEmpty(elementName) ? "element" : "'" + elementName + "' ",
                _compare.ToString(),
                expectedBinding, // Show expected text with unfulfilled bindings for clarity
                expectedText));
        }

        #endregion // IValueExtractor Methods

        #region IExtendedParamEditorInfo Methods

        /// <summary>
        /// This interface method is intentionally empty; no extra editor information is added to
        /// the value store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }
        #endregion // IExtendedParamEditorInfo Methods

        #region ISentenceListPreview Methods

        /// <summary>
        /// Gives the descriptor a chance to modify the list of parameter editors it will display
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Only a change of TagSegmentType on a sentence with a live descriptor has any effect;
            // changes to other parameters are ignored.
            if (context.HasLiveDescriptor &&
                param.Property.Name == nameof(TagSegmentType))
            {
                // Switching the segment overwrites the ExpectedString parameter with the target's
                // current value for that segment, replacing whatever the user had entered.
                FindContentType containmentType = (FindContentType)param.Value;

                var perfectEntry = (Element)Targets[PrimaryTargetKey];
                         
                switch (containmentType)
                {
                    case FindContentType.InnerMarkup:
                        {
                            context.Params["ExpectedString"].Value = perfectEntry.InnerMarkup;
                            break;
                        }
                    case FindContentType.InnerText:
                        {
                            context.Params["ExpectedString"].Value = perfectEntry.InnerText;
                            break;
                        }
                    case FindContentType.OuterMarkup:
                        {
                            context.Params["ExpectedString"].Value = perfectEntry.OuterMarkup;
                            break;
                        }
                    case FindContentType.StartTagContent:
                        {
                            context.Params["ExpectedString"].Value = perfectEntry.Content;
                            break;
                        }
                    case FindContentType.TextContent:
                        {
                            context.Params["ExpectedString"].Value = perfectEntry.TextContent;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Intentionally empty; the sentence parameters are shown exactly as they were loaded.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            // Use this method to "initialize" the context items before they
            // are displayed in the UI
        }

        /// <summary>
        /// Gives the descriptor a chance to populate parameter values prior to showing
        /// the values in the task picker
        /// </summary>
        /// <param name="valuesCollection"></param>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            // Adds five preview rows, all using Contains, in the order InnerText, TextContent,
            // InnerMarkup, OuterMarkup, StartTagContent, each pairing the segment with the
            // target's live value.
            var perfectEntry = (Element)Targets[PrimaryTargetKey];

            valuesCollection.AddPairs(
                nameof(TagSegmentType), FindContentType.InnerText,
                nameof(CompareType), StringCompareType.Contains,
                nameof(ExpectedString), perfectEntry.InnerText);

            valuesCollection.AddPairs(
               nameof(TagSegmentType), FindContentType.TextContent,
               nameof(CompareType), StringCompareType.Contains,
               nameof(ExpectedString), perfectEntry.TextContent);

            valuesCollection.AddPairs(
               nameof(TagSegmentType), FindContentType.InnerMarkup,
               nameof(CompareType), StringCompareType.Contains,
               nameof(ExpectedString), perfectEntry.InnerMarkup);

            valuesCollection.AddPairs(
               nameof(TagSegmentType), FindContentType.OuterMarkup,
               nameof(CompareType), StringCompareType.Contains,
               nameof(ExpectedString), perfectEntry.OuterMarkup);

            valuesCollection.AddPairs(
               nameof(TagSegmentType), FindContentType.StartTagContent,
               nameof(CompareType), StringCompareType.Contains,
               nameof(ExpectedString), perfectEntry.Content);
        }

        #endregion // ISentenceListPreview

        #region VerifyTextContentQuickTaskType

        /// <summary>
        /// Offers a "text contains" check built from an element's current TextContent.
        /// </summary>
        [SupportsImageCapture(true)]
        internal class VerifyTextContentQuickTask: IQuickTask
        {
            private Element _element = null;
            private string _textContent = string.Empty;

            /// <summary>
            /// Captures the element and its text; the method returns false when the text is empty
            /// or only whitespace, e.g. "  \n" trims to "" and yields false.
            /// </summary>
            public bool Initialize(ITargetElement currentElement)
            {
                _element = (Element)currentElement;

                _textContent = _element.TextContent;

                return !string.IsNullOrEmpty(_textContent.Trim());
            }

            public Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
            {
                // The untrimmed text captured by Initialize becomes the expected string, compared
                // with Contains on the TextContent segment.
                return new ContentVerificationDescriptor(_element, StringCompareType.Contains, FindContentType.TextContent, _textContent);
            }

            public string GetDisplayText()
            {
                // For example, "Text contains 'Welcome back'"; an empty string would be shown as
                // "(empty)".
                return string.Format("Text contains '{0}'", string.IsNullOrEmpty(_textContent) ? "(empty)" : _textContent);
            }

            public QuickTaskRole Role
            {
                get
                {
                    // The role flags are combined, so this task counts as both a verification and
                    // an extraction.
                    return QuickTaskRole.Verification | QuickTaskRole.Extraction;
                }
            }
        }

        #endregion

    }
}

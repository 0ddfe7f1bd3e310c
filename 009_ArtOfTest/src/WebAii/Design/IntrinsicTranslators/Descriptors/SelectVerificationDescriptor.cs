/*
 * Defines a test step that checks a drop-down's current selection by index, by option text or by
 * option value, either as an immediate verification or as a wait until the condition holds. The
 * five private fields hold the settings, and the properties expose them to the designer, to
 * serialization and to data binding. Changing SelectionType through its setter or through the
 * sentence editor switches which of the index-based or string-based settings is editable or
 * visible. ExtractData stores live values under the same keys that Verify reads back as actual
 * values. ToCode turns the same settings into generated test code, and the two nested quick tasks
 * build ready-made text and value checks from the element's current selection.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    /// <summary>
    /// The Sentence template's placeholders match the property names below, and the SentenceParam
    /// attributes on those properties control how each one appears in the sentence editor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Sentence("DropDown", "Verify {SelectionType} {IndexCompareType} {ValueTextCompareType} {SelectionIndex} {SelectionValue}", false)]
    [SupportsImageCapture(true)]
    internal class SelectVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks, IExtendedParamEditorInfo, ISentenceListPreview
    {
        #region Private Fields

        /// <summary>
        /// Decides which pair of settings is used: IndexCompareType with SelectionIndex for
        /// ByIndex, or ValueTextCompareType with SelectionValue for ByText and ByValue.
        /// </summary>
        private SelectDropDownType _selectionType;
        /// <summary>
        /// Expected text or value for the ByText and ByValue modes. It stays null unless a
        /// constructor or the property sets it.
        /// </summary>
        private string _selectionValue;
        private int _selectionIndex;
        /// <summary>
        /// Used only in ByIndex mode, both in generated code and in Verify.
        /// </summary>
        private NumberCompareType _numCompareType;
        /// <summary>
        /// Shared by the ByText and ByValue modes, since both compare strings.
        /// </summary>
        private StringCompareType _valueTextCompareType;

        #endregion //Private Fields

        public override string PrimaryTargetKey { get { return "selectElement"; } }

        /// <summary>
        /// Leaves every field at its default. The settings are expected to come from
        /// deserialization or from property setters afterwards.
        /// </summary>
        public SelectVerificationDescriptor()
        {
        }

        /// <summary>
        /// Builds an index-based check for the given drop-down.
        /// </summary>
        public SelectVerificationDescriptor(Element selectDropDown, int selectedIndex, NumberCompareType numCompareType)
            : base("selectElement", selectDropDown)
        {
            // Goes through the property rather than the field so that SetReadOnly runs and the
            // string-based settings are marked read-only.
            SelectionType = SelectDropDownType.ByIndex;
            _numCompareType = numCompareType;
            _selectionIndex = selectedIndex;
        }

        /// <summary>
        /// Builds a text- or value-based check. This is the constructor the quick tasks call.
        /// </summary>
        public SelectVerificationDescriptor(Element selectDropDown, SelectDropDownType selectType, StringCompareType compareType, string selectValue)
            : base("selectElement", selectDropDown)
        {
            // Assigns the field directly, so SetReadOnly and OnPropertyChanged are not called from
            // this constructor.
            _selectionType = selectType;
            _valueTextCompareType = compareType;
            _selectionValue = selectValue;
        }

        #region Properties

        /// <summary>
        /// Starts hidden in the sentence editor. OnParameterChanged makes it visible when
        /// SelectionType becomes ByIndex.
        /// </summary>
        [Description("The compare type for selection index.")]
        [Category("Verification")]
        [DataMember(Name = "IndexCompareType")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction, IsVisible = false)]
        public NumberCompareType IndexCompareType
        {
            get { return _numCompareType; }
            set
            {
                _numCompareType = value;
                OnPropertyChanged("IndexCompareType");
            }
        }

        /// <summary>
        /// Serialized under the name "StringCompareType" rather than the property name, so stored
        /// steps depend on that DataMember name.
        /// </summary>
        [Description("The compare type for Text or Value.")]
        [Category("Verification")]
        [DataMember(Name = "StringCompareType")]
        [SentenceParam("compare?", AutomationDescriptorType.Extraction, IsVisible = false)]
        public StringCompareType ValueTextCompareType
        {
            get { return _valueTextCompareType; }
            set
            {
                _valueTextCompareType = value;
                OnPropertyChanged("ValueTextCompareType");
            }
        }

        /// <summary>
        /// RefreshProperties.All makes a property grid re-read every property after a change here,
        /// so the read-only flags set by SetReadOnly show up right away.
        /// </summary>
        [Description("The selection type.")]
        [Category("Verification")]
        [DataMember(Name = "SelectionType")]
        [SentenceParam("by?")]
        [RefreshProperties(RefreshProperties.All)]
        public SelectDropDownType SelectionType
        {
            get { return _selectionType; }
            set
            {
                _selectionType = value;
                // Must run before the change notification so that listeners see the updated
                // read-only state.
                SetReadOnly(_selectionType);
                OnPropertyChanged("SelectionType");
            }
        }

        /// <summary>
        /// Marked DataDriven, so ToCode and Verify may take the expected index from bound data
        /// instead of this stored value.
        /// </summary>
        [Description("The selection index.")]
        [Category("Verification")]
        [DataMember(Name = "SelectionIndex")]
        [SentenceParam("selectionIndex?", IsExtractedValue = true, IsVisible = false)]
        [DataDriven]
        public int SelectionIndex
        {
            get { return _selectionIndex; }
            set
            {
                _selectionIndex = value;
                OnPropertyChanged("SelectionIndex");
            }
        }

        /// <summary>
        /// Holds the expected text in ByText mode and the expected value in ByValue mode. Both
        /// modes share this one property.
        /// </summary>
        [Description("The selection value.")]
        [Category("Verification")]
        [DataMember(Name = "SelectionValue")]
        [SentenceParam("selectionValue?", IsExtractedValue = true, IsVisible = false)]
        [DataDriven]
        public string SelectionValue
        {
            get { return _selectionValue; }
            set
            {
                _selectionValue = value;
                OnPropertyChanged("SelectionValue");
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Makes the two index settings editable only in ByIndex mode and the two string settings
        /// editable only otherwise. For example, ByText gives IndexCompareType and SelectionIndex
        /// read-only true, and SelectionValue and ValueTextCompareType read-only false.
        /// </summary>
        private void SetReadOnly(SelectDropDownType type)
        {
            bool by_index = (type == SelectDropDownType.ByIndex);

            DynamicReadOnlyProperties["IndexCompareType"] = !by_index;
            DynamicReadOnlyProperties["SelectionIndex"] = !by_index;

            DynamicReadOnlyProperties["SelectionValue"] = by_index;
            DynamicReadOnlyProperties["ValueTextCompareType"] = by_index;
        }

        #endregion //Methods

        #region Overrides

        /// <summary>
        /// Emits a comment with the step description, then code chosen by SelectionType and
        /// StepType. Verification uses InvokeMethod on an AssertSelect() member. Wait builds a
        /// Wait.ForCondition call. Any other StepType adds only the comment.
        /// </summary>
        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));
            switch (SelectionType)
            {
                case SelectDropDownType.ByIndex:
                    // The property path passed to InvokeMethod is what separates the three modes:
                    // SelectedIndex here, SelectedText and SelectedValue in the other cases.
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("selectElement",
                                     ElementDescriptors["selectElement"].HtmlControlType, true, "AssertSelect().SelectedIndex",
                                     GetProjectLanguage(), _numCompareType, BindDataCode("SelectionIndex"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        // The target of the generated call is the element's Wait property, method
                        // ForCondition.
                        CodeMethodReferenceExpression waitMethod = new CodeMethodReferenceExpression(
                            new CodePropertyReferenceExpression(CreateElementReference("selectElement"), "Wait"), "ForCondition");

                        // The lambda is given two parameters. Only the first is used; it is cast
                        // to HtmlSelect to read the selection.
                        CodeVariableReferenceExpression f1 = GenerateLambdaVariableRef(0);
                        CodeVariableReferenceExpression f2 = GenerateLambdaVariableRef(1);

                        CodeMethodReferenceExpression numberCompareMethod = new CodeMethodReferenceExpression(
                            new CodeTypeReferenceExpression(typeof(CompareUtils)), "NumberCompare");

                        // A data-bound index becomes the binding's data-access statement.
                        // Otherwise the current SelectionIndex is written into the code as a
                        // literal.
                        CodeExpression valueToCompare = IsDataBound("SelectionIndex")
                                                            ? ((DataBound)BindDataCode("SelectionIndex")).
                                                                  GetDataStatement(CodeGenMode, GetProjectLanguage())
                                                            : new CodePrimitiveExpression(SelectionIndex);

                        CodeCastExpression objectCast = new CodeCastExpression(typeof (HtmlSelect), f1);

                        // Passes the arguments to NumberCompare in the same order Verify uses:
                        // actual SelectedIndex, then the expected value, then the compare type.
                        CodeMethodInvokeExpression compareStatement = new CodeMethodInvokeExpression(
                            numberCompareMethod, new CodePropertyReferenceExpression(objectCast, "SelectedIndex"), valueToCompare,
                            new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof (NumberCompareType)),
                                                              _numCompareType.ToString()));

                        // enforceRealLambda is set to true for the generated lambda expression.
                        CodeExpression lambda = GenerateLambdaExpression(new[] {f1, f2}, compareStatement, enforceRealLambda:true);

                        // ForCondition receives the lambda, false, null and the step's Timeout, in
                        // that order.
                        CodeMethodInvokeExpression waitMethodInvoke = new CodeMethodInvokeExpression(waitMethod, lambda, new CodePrimitiveExpression(false),
                                                                                                     new CodePrimitiveExpression(null), new CodePrimitiveExpression(Timeout));

                        TestMethod.Statements.Add(waitMethodInvoke);
                    }
                    break;

                // Same shape as the ByIndex wait, but it compares strings and reads
                // SelectedOption.Text.
                case SelectDropDownType.ByText:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("selectElement",
                                     ElementDescriptors["selectElement"].HtmlControlType, true, "AssertSelect().SelectedText",
                                     GetProjectLanguage(), _valueTextCompareType, BindDataCode("SelectionValue"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        CodeMethodReferenceExpression waitMethod = new CodeMethodReferenceExpression(
                            new CodePropertyReferenceExpression(CreateElementReference("selectElement"), "Wait"), "ForCondition");

                        CodeVariableReferenceExpression f1 = GenerateLambdaVariableRef(0);
                        CodeVariableReferenceExpression f2 = GenerateLambdaVariableRef(1);

                        CodeMethodReferenceExpression stringCompareMethod = new CodeMethodReferenceExpression(
                            new CodeTypeReferenceExpression(typeof(CompareUtils)), "StringCompare");

                        // A null SelectionValue that is not data-bound becomes a null primitive in
                        // the generated code.
                        CodeExpression valueToCompare = IsDataBound("SelectionValue")
                                                            ? ((DataBound)BindDataCode("SelectionValue")).
                                                                  GetDataStatement(CodeGenMode, GetProjectLanguage())
                                                            : new CodePrimitiveExpression(SelectionValue);

                        CodeCastExpression objectCast = new CodeCastExpression(typeof(HtmlSelect), f1);

                        // The actual value is SelectedOption.Text, matching what ExtractData
                        // stores for ByText.
                        CodeMethodInvokeExpression compareStatement = new CodeMethodInvokeExpression(
                            stringCompareMethod, new CodePropertyReferenceExpression(
                            new CodePropertyReferenceExpression(objectCast, "SelectedOption"), "Text"), valueToCompare,
                            new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(StringCompareType)),
                                                              _valueTextCompareType.ToString()));

                        CodeExpression lambda = GenerateLambdaExpression(new[] { f1, f2 }, compareStatement, enforceRealLambda: true);

                        CodeMethodInvokeExpression waitMethodInvoke = new CodeMethodInvokeExpression(waitMethod, lambda, new CodePrimitiveExpression(false),
                                                                                                     new CodePrimitiveExpression(null), new CodePrimitiveExpression(Timeout));

                        TestMethod.Statements.Add(waitMethodInvoke);
                    }
                    break;

                // Identical to ByText except that SelectedOption.Value is read.
                case SelectDropDownType.ByValue:
                    if (StepType == AutomationDescriptorType.Verification)
                    {
                        InvokeMethod("selectElement",
                                     ElementDescriptors["selectElement"].HtmlControlType, true, "AssertSelect().SelectedValue",
                                     GetProjectLanguage(), _valueTextCompareType, BindDataCode("SelectionValue"));
                    }
                    else if (StepType == AutomationDescriptorType.Wait)
                    {
                        CodeMethodReferenceExpression waitMethod = new CodeMethodReferenceExpression(
                            new CodePropertyReferenceExpression(CreateElementReference("selectElement"), "Wait"), "ForCondition");

                        CodeVariableReferenceExpression f1 = GenerateLambdaVariableRef(0);
                        CodeVariableReferenceExpression f2 = GenerateLambdaVariableRef(1);

                        CodeMethodReferenceExpression stringCompareMethod = new CodeMethodReferenceExpression(
                            new CodeTypeReferenceExpression(typeof(CompareUtils)), "StringCompare");

                        CodeExpression valueToCompare = IsDataBound("SelectionValue")
                                                            ? ((DataBound)BindDataCode("SelectionValue")).
                                                                  GetDataStatement(CodeGenMode, GetProjectLanguage())
                                                            : new CodePrimitiveExpression(SelectionValue);

                        CodeCastExpression objectCast = new CodeCastExpression(typeof(HtmlSelect), f1);

                        // The actual value is SelectedOption.Value, matching ExtractData for
                        // ByValue.
                        CodeMethodInvokeExpression compareStatement = new CodeMethodInvokeExpression(
                            stringCompareMethod, new CodePropertyReferenceExpression(
                            new CodePropertyReferenceExpression(objectCast, "SelectedOption"), "Value"), valueToCompare,
                            new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(StringCompareType)),
                                                              _valueTextCompareType.ToString()));

                        CodeExpression lambda = GenerateLambdaExpression(new[] { f1, f2 }, compareStatement, enforceRealLambda: true);

                        CodeMethodInvokeExpression waitMethodInvoke = new CodeMethodInvokeExpression(waitMethod, lambda, new CodePrimitiveExpression(false),
                                                                                                     new CodePrimitiveExpression(null), new CodePrimitiveExpression(Timeout));

                        TestMethod.Statements.Add(waitMethodInvoke);
                    }
                    break;
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps name the data-bind variable instead of the expected value.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("{0} selection '{1}' on '{2}' into DataBindVariable $({3})",
                                         GetDescriptionPrefix(), _selectionType.ToString(),
                                         ElementDescriptors["selectElement"].FindExpressionInfo.FriendlyName,
                                         DataBindVariableName);
                }

                // Shows the index in ByIndex mode and SelectionValue otherwise. For example,
                // ByIndex with index 2 gives "<prefix> selection 'ByIndex' is '2' on '<element
                // name>'".
                return String.Format("{0} selection '{1}' is '{2}' on '{3}'",
                                     GetDescriptionPrefix(), _selectionType.ToString(),
                                     (int) _selectionType == (int) SelectDropDownType.ByIndex
                                         ? _selectionIndex.ToString()
                                         : _selectionValue,
                                     ElementDescriptors["selectElement"].FindExpressionInfo.FriendlyName);
            }
        }

        #endregion //Overrides

        #region IQuickTasks Members

        /// <summary>
        /// Offers only text- and value-based quick tasks; no index-based quick task is created.
        /// </summary>
        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                                        new VerifySelectionByTextQuickTask(),
                                        new VerifySelectionByValueQuickTask()
                                    };
        }

        /// <summary>
        /// Reads the live selection into dataStore under the key Verify reads back. ByText and
        /// ByValue both use the "SelectionValue" key, and only the stored content differs. An
        /// unmatched SelectionType stores nothing.
        /// </summary>
        public override void ExtractData(IAutomationHost targetBrowser, DescriptorValueStore dataStore)
        {
            var selectElement = ((Element)Targets["selectElement"]).As<HtmlSelect>();
            switch (SelectionType)
            {
                case SelectDropDownType.ByIndex:
                    dataStore.Add("SelectionIndex", selectElement.SelectedIndex);
                    break;
                case SelectDropDownType.ByText:
                    dataStore.Add("SelectionValue", selectElement.SelectedOption.Text);
                    break;
                case SelectDropDownType.ByValue:
                    dataStore.Add("SelectionValue", selectElement.SelectedOption.Value);
                    break;
            }
        }

        /// <summary>
        /// Compares the expected value from BindData, which is either bound data or the property,
        /// with the actual value from ExtractData. If SelectionType matches no case, pass stays
        /// false and details stay empty.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool pass = false;
            string details = String.Empty;

            switch (SelectionType)
            {
                case SelectDropDownType.ByIndex:
                    int expectedIndex = BindData<int>("SelectionIndex");
                    int actualIndex = dataStore.GetValue<int>("SelectionIndex");

                    // The actual value comes first, the expected value second, then the compare
                    // type, the same order as the generated wait code.
                    pass = CompareUtils.NumberCompare(actualIndex, expectedIndex, _numCompareType);
                    details = String.Format("Expected: '{0}', actual: '{1}'.", expectedIndex, actualIndex);
                    break;
                case SelectDropDownType.ByText:
                case SelectDropDownType.ByValue:
                    string expectedValue = BindData<string>("SelectionValue");
                    string actualValue = dataStore.GetValue<string>("SelectionValue");

                    // Uses ValueTextCompareType for both text and value modes.
                    pass = CompareUtils.StringCompare(actualValue, expectedValue, _valueTextCompareType);
                    details = String.Format("Expected: '{0}', actual: '{1}'.", expectedValue, actualValue);
                    break;
            }

            // The mismatch message is built and attached even when pass is true.
            string message = String.Format("DropDown selection verification '{0}' does not match! {1}", SelectionType, details);
            return new VerificationResult(pass, message);
        }

        #endregion IQuickTasks Members

        #region Extended Param Editor Info

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Reacts only to SelectionType changes. It shows the settings that fit the new mode and
        /// hides the others, which mirrors SetReadOnly for the sentence editor.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (param.Property.Name == "SelectionType")
            {
                var selectionType = (SelectDropDownType) param.Value;
                switch (selectionType)
                {
                    case SelectDropDownType.ByIndex:
                        context.Params["IndexCompareType"].IsVisible = true;
                        context.Params["SelectionIndex"].IsVisible = true;
                        context.Params["ValueTextCompareType"].IsVisible = false;
                        context.Params["SelectionValue"].IsVisible = false;
                        // With a live element, it seeds the expected value from the current
                        // selection so that the sentence starts out matching the page.
                        if (context.HasLiveDescriptor)
                        {
                            // Reads the "selectedIndex" value, falling back to -1 if none is
                            // returned.
                            context.Params["SelectionIndex"].Value = PrimaryHtmlTarget.As<HtmlSelect>().GetValue<int>("selectedIndex", -1);
                        }
                        break;
                    case SelectDropDownType.ByText:
                    case SelectDropDownType.ByValue:
                        context.Params["IndexCompareType"].IsVisible = false;
                        context.Params["SelectionIndex"].IsVisible = false;
                        context.Params["ValueTextCompareType"].IsVisible = true;
                        context.Params["SelectionValue"].IsVisible = true;
                        if (context.HasLiveDescriptor)
                        {
                            // ByText and ByValue share the SelectionValue parameter, so this
                            // choice decides whether it is seeded with the option's text or its
                            // value.
                            if (selectionType == SelectDropDownType.ByText)
                            {
                                context.Params["SelectionValue"].Value = PrimaryHtmlTarget.As<HtmlSelect>().SelectedOption.Text;
                            }
                            else
                            {
                                context.Params["SelectionValue"].Value = PrimaryHtmlTarget.As<HtmlSelect>().SelectedOption.Value;
                            }
                        }
                        break;
                }
            }
        }

        #endregion

        #region ISentenceListPreview Members

        public void OnSentenceLoad(Sentence context)
        {
        }

        /// <summary>
        /// Adds one preview row per mode, built from the element's current selection. The index row
        /// uses Equals, and the text and value rows use Contains.
        /// </summary>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            var select = PrimaryHtmlTarget.As<HtmlSelect>();
            valuesCollection.AddPairs("SelectionType", SelectDropDownType.ByIndex, "IndexCompareType", NumberCompareType.Equals, "SelectionIndex", @select.SelectedIndex);
            valuesCollection.AddPairs("SelectionType", SelectDropDownType.ByText, "ValueTextCompareType", StringCompareType.Contains, "SelectionValue", @select.SelectedOption.Text);
            valuesCollection.AddPairs("SelectionType", SelectDropDownType.ByValue, "ValueTextCompareType", StringCompareType.Contains, "SelectionValue", @select.SelectedOption.Value);
        }

        #endregion //ISentenceListPreview Members

        #region Quick Tasks

        /// <summary>
        /// Prepares a text check from whichever option is selected when Initialize runs.
        /// </summary>
        [SupportsImageCapture(true)]
        internal class VerifySelectionByTextQuickTask : IQuickTask
        {
            private HtmlSelect _select;
            private string _selectionText;

            #region IQuickTask Members

            /// <summary>
            /// Captures the selected option's text at this moment. It returns false when that text
            /// is null or empty.
            /// </summary>
            public bool Initialize(ITargetElement currentElement)
            {
                _select = ((Element)currentElement).As<HtmlSelect>();
                _selectionText = _select.SelectedOption.Text;

                return !String.IsNullOrEmpty(_selectionText);
            }

            public AutomationDescriptor GetTask()
            {
                // Guards against _select being null, as it is when GetTask is called before
                // Initialize, by passing a null element.
                return new SelectVerificationDescriptor(_select == null ? null : _select.BaseElement, SelectDropDownType.ByText, StringCompareType.Contains, _selectionText);
            }

            public string GetDisplayText()
            {
                return string.Format("Selection 'Text' is '{0}'", _selectionText);
            }

            /// <summary>
            /// Combines the Verification and Extraction flags into a single role value.
            /// </summary>
            public QuickTaskRole Role
            {
                get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
            }

            #endregion
        }

        /// <summary>
        /// Same as the text quick task, but it captures the option's value and builds a ByValue
        /// check.
        /// </summary>
        [SupportsImageCapture(true)]
        internal class VerifySelectionByValueQuickTask : IQuickTask
        {
            private HtmlSelect _select;
            private string _selectionValue;

            #region IQuickTask Members

            public bool Initialize(ITargetElement currentElement)
            {
                _select = ((Element)currentElement).As<HtmlSelect>();
                _selectionValue = _select.SelectedOption.Value;

                // Returns false when the selected option's value is null or empty.
                return !String.IsNullOrEmpty(_selectionValue);
            }

            public AutomationDescriptor GetTask()
            {
                return new SelectVerificationDescriptor(_select == null ? null : _select.BaseElement, SelectDropDownType.ByValue, StringCompareType.Contains, _selectionValue);
            }

            public string GetDisplayText()
            {
                return string.Format("Selection 'Value' is '{0}'", _selectionValue);
            }

            public QuickTaskRole Role
            {
                get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
            }

            #endregion
        }

        #endregion

    }
}

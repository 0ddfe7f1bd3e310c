/*
 * Checks a Silverlight element's tool tip text against an expected string under a chosen
 * comparison, and generates matching test code. ExtractData reads the live tool tip into a
 * DescriptorValueStore under "ToolTipText", and Verify reads that same key back to compare it with
 * the expected text, using the data-bound value when one is bound. ToCode emits either an
 * assertion or a wait, depending on StepType. The nested quick task, the preview values and the
 * sentence-load hook all seed new steps with StringComparer.Same and the element's current tool
 * tip.
 */
using System;
using System.CodeDom;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight;
using ArtOfTest.WebAii.Silverlight;
using Extensibility = ArtOfTest.Common.Design.Extensibility;
using Translators = ArtOfTest.WebAii.Design.IntrinsicTranslators;

namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Silverlight.Descriptors
{
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/2010.2.802")]
    [Sentence("ToolTip", "Verify tool tip {Comparison} {ToolTipText}", false)]
    public class ToolTipVerificationDescriptor : XamlVerificationDescriptor,
        IQuickTasks, ISentenceListPreview, IExtendedParamEditorInfo
    {
        private string _comparison;
        private string _toolTip;

        /// <summary>
        /// The parameterless path runs Initialize, so a step built without arguments starts with
        /// the Equal comparison and empty text rather than nulls.
        /// </summary>
        public ToolTipVerificationDescriptor()
        {
            Initialize();
        }

        public ToolTipVerificationDescriptor(
            FrameworkElement target,
            string comparison,
            string tooltip)
            :
                base(target)
        {
            _comparison = comparison;
            _toolTip = tooltip;
        }

        /// <summary>
        /// Data contract deserialization does not run constructors, so Initialize is repeated here
        /// to fill in Comparison or ToolTipText when the stream lacked them.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext sc)
        {
            Initialize();
        }

        /// <summary>
        /// Only null values are replaced; existing values stay. Assigning through the properties
        /// raises OnPropertyChanged for each value filled in.
        /// </summary>
        private void Initialize()
        {
            if (Comparison == null)
            {
                Comparison = StringComparer.Equal;
            }

            if (ToolTipText == null)
            {
                ToolTipText = string.Empty;
            }
        }

        [DataMember(Name = "TechnologyType")]
        public override TechnologyType TechnologyType
        {
            // Always reports Silverlight, whatever was serialized.
            get { return TechnologyType.Silverlight; }
        }

        #region Methods

        public override void ExtractData(
            IApplication hostApp,
            DescriptorValueStore dataStore)
        {
            // The as-cast yields null for any target that is not a FrameworkElement, which turns
            // into the exception below instead of a null dereference later.
            var target = Targets[PrimaryTargetKey] as FrameworkElement;
            if (target == null)
            {
                throw new InvalidOperationException(
                    "Invalid target for step");
            }

            string toolTipText = target.ToolTipText;

            // The key must stay "ToolTipText", because Verify looks the captured value up by that
            // exact name.
            dataStore.Add("ToolTipText", toolTipText);
        }

        public override VerificationResult Verify(
            DescriptorValueStore dataStore)
        {
            string targetText = dataStore["ToolTipText"] as string;
            string testText;
            // A data binding takes precedence over the static ToolTipText, so a bound step
            // compares against the current data row.
            if (IsDataBound("ToolTipText"))
            {
                testText = BindData("ToolTipText") as string;
            }
            else
            {
                testText = ToolTipText;
            }

            // The actual text goes first and the expected text last. Whatever Compare returns for
            // that order becomes the pass flag.
            bool pass = StringComparer.Instance.Compare(
                targetText,
                Comparison,
                testText);

            // The message is built whether or not the check passed, e.g. actual "Open", comparison
            // Equal, expected "Save" gives "ToolTip text 'Open' failed constraint: Equal 'Save'".
            return new VerificationResult(
                pass,
                string.Format(
                    "ToolTip text '{0}' failed constraint: {1} '{2}'",
                    targetText,
                    Comparison,
                    testText));
        }

        public override void ToCode()
        {
            CodeExpression textarg;
            // Mirrors Verify: a bound value becomes a data-access statement in the project's
            // language, and otherwise the current text is emitted as a literal.
            if (IsDataBound("ToolTipText"))
            {
                textarg = ((DataBound) BindDataCode("ToolTipText"))
                    .GetDataStatement(CodeGenMode, GetProjectLanguage());
            }
            else
            {
                textarg = new CodePrimitiveExpression(ToolTipText);
            }

            TestMethod.Statements.Add(
                new CodeCommentStatement(CustomOrFriendlyDescription));
            CodeExpression targetElem = CreateElementReference(PrimaryTargetKey);
            // Both generated forms call CompareUtils.StringCompare, so the same method reference
            // is shared.
            var exp = new CodeMethodReferenceExpression(
                new CodeTypeReferenceExpression(typeof(CompareUtils)), "StringCompare");
            bool matchCase;
            // Maps the design-time Comparison string onto a StringCompareType member, whose name
            // is emitted as a field reference. It also fills matchCase, which is emitted as a
            // literal in both branches.
            var csType = StringComparer.ToStringCompareType(
                Comparison, out matchCase);
            var comparer = new CodeFieldReferenceExpression(
                new CodeTypeReferenceExpression(typeof(StringCompareType)),
                csType.ToString());
            // Only Verification and Wait step types produce statements; any other StepType leaves
            // the generated method with just the description comment.
            if (StepType == AutomationDescriptorType.Verification)
            {
                var targetText = new CodePropertyReferenceExpression(targetElem, "ToolTipText");
                var validation = new CodeBinaryOperatorExpression(
                    new CodeMethodInvokeExpression(
                        exp,
                       targetText, textarg, comparer),
                    CodeBinaryOperatorType.ValueEquality,
                    new CodePrimitiveExpression(matchCase));

                // The description is fixed at generation time. The doubled braces leave a literal
                // {0} in the emitted format string, so the generated string.Format inserts the
                // actual tool tip at run time. For example, a description "Verify tip" yields
                // "Verify tip failed.  Actual value '{0}'".
                var errorMsg = new CodeMethodInvokeExpression(
                    new CodeTypeReferenceExpression(typeof(string)),
                    "Format",
                    new CodePrimitiveExpression(
                        string.Format(
                            "{0} failed.  Actual value '{{0}}'",
                            CustomOrFriendlyDescription)),
                    targetText);

                var checkStatement = new CodeMethodInvokeExpression(
                    new CodeVariableReferenceExpression("Assert"),
                    "IsFalse",
                    validation,
                    errorMsg);

                TestMethod.Statements.Add(checkStatement);
            }
            else if (StepType == AutomationDescriptorType.Wait)
            {
                // The wait reads ToolTipText from a lambda parameter rather than from the element
                // reference, so the condition is re-evaluated against the element on each poll of
                // the generated WaitFor.
                CodeVariableReferenceExpression lambdaVarRef = GenerateLambdaVariableRef();

                CodeExpression targetText =
                    new CodePropertyReferenceExpression(lambdaVarRef, "ToolTipText");

                var containsCondition = new CodeMethodInvokeExpression(
                    exp, targetText, textarg, comparer);

                CodeSnippetExpression selectionDelegate = GenerateLambdaExpression(
                    lambdaVarRef,
                    containsCondition,
                    true);

                CodeExpression waitStatement
                    = GenerateWaitFor(targetElem, selectionDelegate, new CodePrimitiveExpression(matchCase));

                TestMethod.Statements.Add(waitStatement);
            }
        }

        #endregion

        #region IDescriptor2 Members

        public override string FriendlyDescription
        {
            get
            {
                // Extraction steps name the DataBindVariable that receives the text. Every other
                // step type shows the comparison and the expected text instead, e.g. "<prefix>
                // Button1's tool tip 'Equal' \"Save\"".
                if (StepType ==
                    AutomationDescriptorType.Extraction)
                {
                    return string.Format(
                        "{0} {1}'s tool tip into DataBindVariable $({2})",
                        GetDescriptionPrefix(),
                        PrimaryTarget.FindExpressionInfo.FriendlyName,
                        DataBindVariableName);
                }
                else
                {
                    return string.Format(
                        "{0} {1}'s tool tip '{2}' \"{3}\"",
                        GetDescriptionPrefix(),
                        PrimaryTarget.FindExpressionInfo.FriendlyName,
                        Comparison,
                        ToolTipText);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Hidden from direct property editing. The sentence UI offers only the values from
        /// PopulateComparisonList, and free typing is disabled.
        /// </summary>
        [ReadOnly(true)]
        [SentenceParam(
            "comparison?",
            AutomationDescriptorType.Verification |
            AutomationDescriptorType.Wait |
            AutomationDescriptorType.Extraction,
            StaticValueListMethod = "PopulateComparisonList",
            DisableTextBoxEdit = true)]
        [DataMember(Name = "Comparison")]
        public string Comparison
        {
            get { return _comparison; }
            set
            {
                // Raises the change notification only when the value really differs, so
                // reassigning the same comparison is silent.
                if (!string.Equals(_comparison, value))
                {
                    _comparison = value;
                    OnPropertyChanged("Comparison");
                }
            }
        }

        /// <summary>
        /// Referenced by name from StaticValueListMethod above, so renaming it or changing its
        /// signature breaks the sentence drop-down.
        /// </summary>
        public virtual object PopulateComparisonList(Common.Design.Extensibility.SentenceParam sentenceParam)
        {
            return StringComparer.Instance.CompareOptions;
        }

        /// <summary>
        /// DataDriven allows binding to a data source. In Extraction steps the sentence marks this
        /// as the extracted value rather than an expected one.
        /// </summary>
        [DataDriven]
        [DisplayName("ToolTip Text")]
        [SentenceParam(
            "tooltip?",
            AutomationDescriptorType.Extraction,
            IsExtractedValue = true)]
        [DataMember(Name = "ToolTipText")]
        public string ToolTipText
        {
            get { return _toolTip; }
            set
            {
                if (!string.Equals(_toolTip, value))
                {
                    _toolTip = value;
                    OnPropertyChanged("ToolTipText");
                }
            }
        }

        #endregion

        #region IQuickTasks Members

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ToolTipEqualsQuickTask() };
        }

        #endregion

        /// <summary>
        /// Captures the element and its tool tip when Initialize runs. GetTask later builds a step
        /// from those captured values, not from the element's current state.
        /// </summary>
        public class ToolTipEqualsQuickTask : IQuickTask
        {
            #region Member Data
            private FrameworkElement _target;
            private string _toolTip;
            #endregion

            #region IQuickTask

            public QuickTaskRole Role
            {
                get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
            }

            /// <summary>
            /// Returns false, so no task is offered, when the element is not a FrameworkElement or
            /// its tool tip is null or empty.
            /// </summary>
            public bool Initialize(ITargetElement currentElement)
            {
                _target = currentElement as FrameworkElement;
                if (_target != null)
                {
                    _toolTip = _target.ToolTipText;
                }

                if (string.IsNullOrEmpty(_toolTip))
                {
                    return false;
                }
                return true;
            }

            public AutomationDescriptor GetTask()
            {
                // Quick tasks always use the Same comparison, paired with the tool tip captured
                // during Initialize.
                return new ToolTipVerificationDescriptor(
                    _target,
                    StringComparer.Same,
                    _toolTip);
            }

            public string GetDisplayText()
            {
                return string.Format(
                    "Tool tip text is '{0}'", _toolTip);
            }

            #endregion
        }

        #region IListPreviewOperation Members
        /// <summary>
        /// The direct cast throws InvalidCastException when the target is not a FrameworkElement.
        /// The preview pairs Same with the live tool tip.
        /// </summary>
        public void GeneratePreviewValuesForTarget(DescriptorValueStoreCollection valuesCollection)
        {
            var target
                = ((FrameworkElement) Targets[PrimaryTargetKey]);
            valuesCollection.AddPairs(
                 "Comparison", StringComparer.Same,
                 "ToolTipText", target.ToolTipText);
        }

        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Supplies the same option list as PopulateComparisonList, keyed by the parameter name
            // "Comparison".
            valueStore.Add("Comparison", StringComparer.Instance.CompareOptions);
        }

        #endregion

        #region IParamListener Members


        public void OnParameterChanged(ArtOfTest.Common.Design.Extensibility.SentenceParam param, ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // no-op
        }

        #endregion

        #region ISentenceParamUpdated Members

        /// <summary>
        /// Acts only when a live descriptor exists, because the fallback tool tip is read from the
        /// real target. Parameters the user has already set are left untouched.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (!context.Params["Comparison"].IsSet)
                {
                    context.Params["Comparison"].Value = StringComparer.Same;
                }

                if (!context.Params["ToolTipText"].IsSet)
                {
                    context.Params["ToolTipText"].Value =
                        ((FrameworkElement) Targets[PrimaryTargetKey]).ToolTipText;
                }
            }
        }

        #endregion

    }
}

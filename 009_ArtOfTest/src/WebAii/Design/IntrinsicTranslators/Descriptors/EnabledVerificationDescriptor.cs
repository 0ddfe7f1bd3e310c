/*
 * Describes a test step that checks or extracts whether an HTML element is enabled. ExtractData
 * reads the live control's IsEnabled into a value store under the key "IsEnabled", and Verify
 * reads that same key back and compares it with the bound expected value, so extraction must fill
 * the store before Verify reads it. ToCode does not run the check; it emits an Assert.AreEqual of
 * the bound value against the element's IsEnabled property. The nested quick task takes a snapshot
 * of a selected element's enabled state and builds a descriptor preloaded with it.
 */
namespace ArtOfTest.WebAii.Design.IntrinsicTranslators.Descriptors
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.Common;
    using ArtOfTest.WebAii;
    using System.CodeDom;

    [Serializable]
    [DataContract( Namespace = "http://schemas.example/schemas/WebAiiDesignCanvas/1.0.0")]
    [Sentence("Enabled", "Verify element 'enabled' is {IsEnabled}")]
    [SupportsImageCapture(true)]
    public class EnabledVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {

        #region Fields

        /// <summary>
        /// Defaults to true, so a descriptor built with the parameterless constructor expects an
        /// enabled element until IsEnabled is set.
        /// </summary>
        private bool _isEnabled = true;

        #endregion

        #region Constructor

        public EnabledVerificationDescriptor() { }

        public EnabledVerificationDescriptor(Element target, bool isEnabled)
            : base(target)
        {
            _isEnabled = isEnabled;
        }

        #endregion

        #region Properties

        [DataDriven]
        [DataMember( Name = "IsEnabled" )]
        [Category("Behavior")]
        [SentenceParam("enabled?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                // Raises the change notification only on a real change; setting true when it is
                // already true raises nothing.
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }
        }

        #endregion

        #region Descriptor Overrides

        public override string FriendlyDescription
        {
            get
            {
                // In Extraction mode the step stores the state into a data-bind variable instead
                // of comparing, so the sentence names that variable rather than an expected state.
                if(this.StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("{0} element '{1}' 'IsEnabled' into DataBindVariable $({2}).",
                        GetDescriptionPrefix(),
                        ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                        DataBindVariableName);
                }

                return String.Format("{0} '{1}' is {2}",
                    GetDescriptionPrefix(),
                    ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                    (IsEnabled) ? "enabled" : "disabled");
            }
        }

        #region IWebTestDataDrivingSupport

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            HtmlControl targetHtmlControl = PrimaryHtmlTarget.As<HtmlControl>();
            // The key "IsEnabled" must match the key Verify reads from the same store.
            dataStore.Add("IsEnabled", targetHtmlControl.IsEnabled);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is read through BindData under the property name, while the
            // actual value is the one ExtractData stored.
            bool expectedValAfter = BindData<bool>("IsEnabled");
            bool actualValAfter = dataStore.GetValue<bool>("IsEnabled");

            // The message is built even when the values match; for expected True and actual False
            // the result is false with "Expected: True Actual: False".
            return new VerificationResult(
                actualValAfter == expectedValAfter, "Element enabled state didn't match expected value. "
                                                       + "Expected: " + expectedValAfter.ToString()
                                                       + " Actual: " + actualValAfter.ToString());
        }
        #endregion

        #region Code Generation Overrides

           public override void ToCode()
        {
            #region Create Variable References
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            // The generated code reads IsEnabled from the element when the test runs, not the
            // value seen while recording.
            CodePropertyReferenceExpression enabledExpProp = new CodePropertyReferenceExpression(CreateElementReference(PrimaryTargetKey), "IsEnabled");

            // The bound value goes first and the live property second, matching AreEqual's
            // expected-then-actual order.
            InvokeMethod("Assert","AreEqual", new object[]{BindDataCode("IsEnabled"),enabledExpProp});
            #endregion
        }

        #endregion

        #endregion

        #region IQuickTasks Implementation

        public virtual IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new VerifyEnabledQuickTask() };
        }

        [SupportsImageCapture(true)]
        internal class VerifyEnabledQuickTask : IQuickTask
        {
            #region Fields

            private bool _isEnabled;
            private Element _element;

            #endregion

            #region IQuickTask Implementation

            public QuickTaskRole Role
            {
                // Both flags are combined, so this quick task serves verification as well as
                // extraction.
                get { return QuickTaskRole.Verification | QuickTaskRole.Extraction; }
            }

            public bool Initialize(ITargetElement currentElement)
            {
                // The cast throws InvalidCastException if the target is not an Element.
                _element = (Element)currentElement;
                HtmlControl targetControl = _element.As<HtmlControl>();
                // The state is captured once here, and GetTask and GetDisplayText both use this
                // snapshot, so later changes in the page are not reflected.
                _isEnabled = targetControl.IsEnabled;
                return true;
            }

            public AutomationDescriptor GetTask()
            {
                return new EnabledVerificationDescriptor(_element, _isEnabled);
            }

            public string GetDisplayText()
            {
                // The format string has no placeholders, so the call returns the concatenated text
                // unchanged, for example "element is disabled".
                return String.Format(
                    "element is " + (_isEnabled ? "enabled" : "disabled"));
            }

            #endregion
        }

        #endregion
    }
}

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

    /// <summary>
    /// Verification that an element is visible (or not): the element shows when neither it nor an ancestor is
    /// display:none and it is not visibility:hidden. Its element is kept under "verifyTarget", the key its rule
    /// editor (VisibleVerificationRuleUI) reads; the quick tasks ElementIsVisibleQuickTask and
    /// ElementIsVisibleNotQuickTask create it.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Sentence("Visible", "Verify element 'visible' is {IsVisible}")]
    [SupportsImageCapture(true)]
    public class VisibleVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {
        private bool _isVisible = true;

        public VisibleVerificationDescriptor() { }

        public VisibleVerificationDescriptor(Element target, bool isVisible)
            : base("verifyTarget", target)
        {
            _isVisible = isVisible;
        }

        public override string PrimaryTargetKey
        {
            get { return "verifyTarget"; }
        }

        [DataDriven]
        [DataMember(Name = "IsVisible")]
        [Category("Behavior")]
        [SentenceParam("visible?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    OnPropertyChanged("IsVisible");
                }
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("{0} element '{1}' 'IsVisible' into DataBindVariable $({2}).",
                        GetDescriptionPrefix(),
                        ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                        DataBindVariableName);
                }

                return String.Format("{0} '{1}' is {2}",
                    GetDescriptionPrefix(),
                    ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                    IsVisible ? "visible" : "not visible");
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("IsVisible", PrimaryHtmlTarget.As<HtmlControl>().IsVisible());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = BindData<bool>("IsVisible");
            bool actual = dataStore.GetValue<bool>("IsVisible");

            return new VerificationResult(actual == expected,
                "Element visibility didn't match expected value. Expected: " + expected.ToString() + " Actual: " + actual.ToString());
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            CodeMethodInvokeExpression isVisible = new CodeMethodInvokeExpression(CreateElementReference(PrimaryTargetKey), "IsVisible");

            InvokeMethod("Assert", "AreEqual", new object[] { BindDataCode("IsVisible"), isVisible });
        }

        public virtual IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ElementIsVisibleQuickTask(), new ElementIsVisibleNotQuickTask() };
        }
    }
}

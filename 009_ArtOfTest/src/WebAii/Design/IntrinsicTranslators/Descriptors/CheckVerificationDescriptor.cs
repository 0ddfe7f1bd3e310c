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
    /// Verification of the checked state of a check box or radio button, kept under "check" (the key its rule editor
    /// CheckVerificationRuleUI reads); the quick task CheckedVerificationQuickTask creates it with the state the
    /// element has then.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://artoftest.com/schemas/WebAiiDesignCanvas/1.0.0")]
    [Sentence("Checked", "Verify element 'checked' is {Checked}")]
    [SupportsImageCapture(true)]
    public class CheckVerificationDescriptor : HtmlVerificationDescriptor, IQuickTasks
    {
        private bool _checked;

        public CheckVerificationDescriptor() { }

        public CheckVerificationDescriptor(Element target, bool isChecked)
            : base("check", target)
        {
            _checked = isChecked;
        }

        public override string PrimaryTargetKey
        {
            get { return "check"; }
        }

        [DataDriven]
        [DataMember(Name = "Checked")]
        [Category("Verification")]
        [SentenceParam("checked?", AutomationDescriptorType.Extraction, IsExtractedValue = true)]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    OnPropertyChanged("Checked");
                }
            }
        }

        public override string FriendlyDescription
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("{0} element '{1}' 'Checked' into DataBindVariable $({2}).",
                        GetDescriptionPrefix(),
                        ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                        DataBindVariableName);
                }

                return String.Format("{0} '{1}' is {2}",
                    GetDescriptionPrefix(),
                    ElementDescriptors[PrimaryTargetKey].FindExpressionInfo.FriendlyName,
                    Checked ? "checked" : "not checked");
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Checked", PrimaryHtmlTarget.As<HtmlRadioCheckboxControl>().Checked);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = BindData<bool>("Checked");
            bool actual = dataStore.GetValue<bool>("Checked");

            return new VerificationResult(actual == expected,
                "Element checked state didn't match expected value. Expected: " + expected.ToString() + " Actual: " + actual.ToString());
        }

        public override void ToCode()
        {
            TestMethod.Statements.Add(new CodeCommentStatement(CustomOrFriendlyDescription));

            CodePropertyReferenceExpression isChecked = new CodePropertyReferenceExpression(CreateElementReference(PrimaryTargetKey), "Checked");

            InvokeMethod("Assert", "AreEqual", new object[] { BindDataCode("Checked"), isChecked });
        }

        public virtual IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CheckedVerificationQuickTask() };
        }
    }
}

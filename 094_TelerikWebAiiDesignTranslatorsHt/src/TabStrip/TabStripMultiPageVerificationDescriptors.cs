namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using System;
    using System.ComponentModel;
    using Common;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Compares the selected index of the multi page a tab strip drives with an expected number
    /// (RadMultiPageSelectedIndexQuickTask).
    /// </summary>
    [DataContract(Name = "RadMultiPageSelectedIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class RadMultiPageSelectedIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int index;

        public RadMultiPageSelectedIndexVerificationDescriptor()
        {
        }

        public RadMultiPageSelectedIndexVerificationDescriptor(Element tabStrip, int index)
            : base("TabStrip", tabStrip)
        {
            this.index = index;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabStrip));
        }

        [Category("Behavior")]
        [DataMember(Name = "MultiPageSelectedIndex")]
        [Description("Get or set the selected index of the multi page.")]
        [DataDriven()]
        public int MultiPageSelectedIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("MultiPageSelectedIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "multi page selected index";
                }
                return String.Format("multi page selected index '{0}' '{1}'.", CompareType, MultiPageSelectedIndex);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("TabStrip: multi page selected index '{0}' verification failed", CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("MultiPageSelectedIndex", ControlElement.As<RadTabStrip>().MultiPageSelectedIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("MultiPageSelectedIndex"), this.BindData<int>("MultiPageSelectedIndex"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadTabStrip), "MultiPageSelectedIndex");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RadMultiPageSelectedIndexQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a tab strip does or does not drive a multi page (HasMultiPageQuickTask).
    /// </summary>
    [DataContract(Name = "HasMultiPageVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class HasMultiPageVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public HasMultiPageVerificationDescriptor()
        {
        }

        public HasMultiPageVerificationDescriptor(Element tabStrip, bool hasMultiPage)
            : base("TabStrip", tabStrip)
        {
            IsOrIsNot = hasMultiPage ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabStrip));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "has multi page state";
                }
                return String.Format("{0} a multi page.", IsOrIsNot == SimpleBooleanLogic.Is ? "has" : "has not");
            }
        }

        protected override string FailureMessage
        {
            get { return "TabStrip: has multi page verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("HasMultiPage", ControlElement.As<RadTabStrip>().HasMultiPage);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("HasMultiPage"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadTabStrip), "HasMultiPage");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HasMultiPageQuickTask() };
        }
    }
}

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Descriptors = ArtOfTest.Common.Design.Extensibility.Descriptors;

    #region CollapseMode
	/// <summary>
    /// Handles verification of the "collapse mode" of a RadSplitBar.
	/// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "CollapseModeVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class CollapseModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
	{

        /// <summary>
        /// Expected value
        /// </summary>
        private SplitBarCollapseDirection expectedValue;

        /// <summary>
        /// The parameterless constructor serves deserialization; the control element and expected
        /// value then come from stored data.
        /// </summary>
        public CollapseModeVerificationDescriptor()
        { }

        public CollapseModeVerificationDescriptor(
            Element splitBar,
            SplitBarCollapseDirection expectedValue)
            : base("RadSplitBar",splitBar)
        {
            this.expectedValue = expectedValue;
            // Registers the split bar type under the control name so the step can resolve its
            // target as a RadSplitBar.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitBar));
        }

        [SentenceParam("", IsExtractedValue = true)]
        [System.ComponentModel.Description("The splitbar collapse mode.")]
        [System.ComponentModel.Category("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute]
        public SplitBarCollapseDirection CollapseMode
        {
            get { return this.expectedValue; }
            set
            {
                this.expectedValue = value;
                // The notification name must match the property name, or editors bound to
                // CollapseMode will not refresh.
                this.OnPropertyChanged("CollapseMode");
            }
        }

        protected override string Description
        {
            get
            {
                // Action steps get a bare noun; only verification steps get the full "is/is not"
                // sentence.
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "collapse mode";

                return string.Format("collapse mode {0} {1}.", 
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.CollapseMode.ToString());
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSplitBar: collapse mode verification failed"; }
        }

        /// <summary>
        /// Extracts data that is to be used in the verification process.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "CollapseMode" must be the same string Verify reads back.
            dataStore.Add("CollapseMode", this.ControlElement.As<RadSplitBar>().CollapseMode);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            SplitBarCollapseDirection expected = this.CollapseMode;
            SplitBarCollapseDirection actual = dataStore.GetValue<SplitBarCollapseDirection>("CollapseMode");

            // Equality is combined with the Is/IsNot choice: with IsNot, a match fails the step
            // and a mismatch passes it.
            bool matches = actual == expected;
            return new VerificationResult(matches == (this.IsOrIsNot == SimpleBooleanLogic.Is), this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new CollapseModeQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The expected enum value and its type are passed so the generated code can compare
            // against that exact mode.
            this.ToCode(typeof(RadSplitBar), "CollapseMode", typeof(SplitBarCollapseDirection), this.expectedValue);
        }
	}
    #endregion

    #region ResizeEnabled
    /// <summary>
    /// Handles verification of the "resize enabled" of a RadSplitBar.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "EnabledResizeVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class EnabledResizeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public EnabledResizeVerificationDescriptor()
        { }

        public EnabledResizeVerificationDescriptor(
            Element splitBar,
            bool expectedValue)
            : base("RadSplitBar", splitBar)
        {
            // The boolean is not kept in a field; it is folded into IsOrIsNot, so true means "is
            // enabled" and false "is not enabled".
            this.IsOrIsNot = expectedValue
                ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitBar));
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "resize enabled state";

                return string.Format("resize {0} enabled.",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSplitBar: resize enabled verification failed"; }
        }

        /// <summary>
        /// Extracts data that is to be used in the verification process.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "EnabledResize" must be the same string Verify reads back.
            dataStore.Add("EnabledResize", this.ControlElement.As<RadSplitBar>().EnabledResize);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected state comes only from IsOrIsNot; flipping it in the editor flips what
            // the step requires.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("EnabledResize");

            return new VerificationResult(actual == expected, this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new EnabledResizeQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // No expected value is passed, so the generated code relies on the Is/IsNot choice
            // alone.
            this.ToCode(typeof(RadSplitBar), "EnabledResize");
        }
    }
    #endregion

    #region IsCollapsed
    /// <summary>
    /// Handles verification of the "is collapsed" of a RadSplitBar.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "IsCollapsedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class IsCollapsedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public IsCollapsedVerificationDescriptor()
        { }

        public IsCollapsedVerificationDescriptor(
            Element splitBar,
            bool expectedValue)
            : base("RadSplitBar", splitBar)
        {
            // As with resize, the expected boolean lives only in IsOrIsNot.
            this.IsOrIsNot = expectedValue
                ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitBar));
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "collapsed state";

                return string.Format("{0} collapsed.",
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSplitBar: is collapsed verification failed"; }
        }

        /// <summary>
        /// Extracts data that is to be used in the verification process.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "Collapsed" must be the same string Verify reads back.
            dataStore.Add("Collapsed", this.ControlElement.As<RadSplitBar>().Collapsed);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            // The read bool is compared with IsOrIsNot; with IsNot the step passes only when the
            // bar is expanded.
            bool actual = dataStore.GetValue<bool>("Collapsed");

            return new VerificationResult(actual == expected, this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new IsCollapsedQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // "Collapsed" must name the RadSplitBar property, since the generated code uses it.
            this.ToCode(typeof(RadSplitBar), "Collapsed");
        }
    }
    #endregion
}

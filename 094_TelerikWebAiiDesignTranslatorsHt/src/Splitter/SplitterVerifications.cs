/*
 * Defines five verification descriptors for a RadSplitter: its width or height, whether it is
 * nested, its orientation, its pane count and its splitbar count. Each descriptor works in two
 * phases over a shared DescriptorValueStore. ExtractData reads the live property from the control
 * element and stores it under a string key. Verify later reads that key back and compares it with
 * the expected value the descriptor holds, so the key strings in the two methods must stay
 * identical. ToCode and GetQuickTasks connect each descriptor to code generation and the
 * quick-task list. The dimensions descriptor also implements editor callbacks that refill its
 * expected value from the live splitter when the dimension type changes.
 */
namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    using System;
    using System.ComponentModel;
    using Telerik.WebAii.Controls.Html;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Design.Translators.Html.Common;
    using Descriptors = ArtOfTest.Common.Design.Extensibility.Descriptors;

    #region SplitterDimensions
    /// <summary>
    /// Handles verification of the dimensions of the splitter.
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SplitterDimensionsVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    [Sentence("Splitter dimensions", "Verify splitter {DimensionType} {CompareType} {DimensionValue}")]
    public class SplitterDimensionsVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Which splitter measurement is read and compared; ExtractData and OnParameterChanged only
        /// act on Width and Height.
        /// </summary>
        private SplitterDimensionType type;
        /// <summary>
        /// Expected measurement that Verify compares the live reading against.
        /// </summary>
        private int dimensionValue;

        /// <summary>
        /// Leaves the type at the enum's zero value and the expected value at 0; the settable
        /// properties fill them in afterwards.
        /// </summary>
        public SplitterDimensionsVerificationDescriptor()
        { }

        /// <summary>
        /// Captures the measurement kind and the value to expect, and registers RadSplitter as the
        /// custom control type under this descriptor's ControlName.
        /// </summary>
        public SplitterDimensionsVerificationDescriptor(
            Element radSplitter,
            SplitterDimensionType type,
            int value)
            : base("RadSplitter", radSplitter)
        {
            this.type = type;
            this.dimensionValue = value;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitter));
        }

        /// <summary>
        /// Gets or sets the type of the dimension. This is specified via the SplitterDimensionType enum.
        /// </summary>
        [SentenceParam("type?", IsExtractedValue = true)]
        [Description("The Splitter dimension type.")]
        [Category("Behavior")]
        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute]
        public SplitterDimensionType DimensionType
        {
            get { return this.type; }
            set
            {
                this.type = value;
                // Raised after the field is stored, so anything reacting to the notification reads
                // the new type.
                this.OnPropertyChanged("DimensionType");
            }
        }

        /// <summary>
        /// Gets or sets the expected dimension value.
        /// </summary>
        [DataDriven]
        [Description("The Splitter dimension value.")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [System.Runtime.Serialization.DataMemberAttribute]
        [Category("Behavior")]
        public int DimensionValue
        {
            get { return this.dimensionValue; }
            set
            {
                this.dimensionValue = value;
                // Raised after the store, as in DimensionType.
                this.OnPropertyChanged("DimensionValue");
            }
        }

        protected override string Description
        {
            get
            {
                // An action step shows only the dimension name. Otherwise the sentence quotes the
                // type, the comparison and the expected value; for Width and 300 it reads 'Width',
                // then the quoted compare type, then '300'.
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return this.DimensionType.ToString();

                return string.Format("'{0}' '{1}' '{2}'.", this.DimensionType, this.CompareType, this.DimensionValue);
            }
        }

        protected override string FailureMessage
        {
            // The message names the dimension and the compare type but not the expected or actual
            // number.
            get { return string.Format("{0}: '{1}' '{2}' verification failed", "RadSplitter", this.DimensionType, this.CompareType); }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The element is viewed as a RadSplitter so that its Width and Height can be read.
            RadSplitter radSplitter = base.ControlElement.As<RadSplitter>();
            // Starts at 0, so a DimensionType outside the two handled cases stores 0 rather than
            // throwing.
            int actualValue = 0;

            switch (this.DimensionType)
            {
                case SplitterDimensionType.Width:
                    actualValue = radSplitter.Width;
                    break;
                case SplitterDimensionType.Height:
                    actualValue = radSplitter.Height;
                    break;
            }

            // Stored under the same key that Verify reads. The key shares its name with the
            // expected-value property, but the stored number is the live reading.
            dataStore.Add("DimensionValue", actualValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Reads the field directly; this is the same value that DimensionValue returns.
            int expected = this.dimensionValue;
            // Relies on ExtractData having filled this store first. This is the live measurement,
            // not the expected one.
            int actual = dataStore.GetValue<int>("DimensionValue");

            // The live value is compared against the expected value using the chosen CompareType.
            return new VerificationResult(ArtOfTest.Common.CompareUtils.NumberCompare(actual, expected, this.CompareType), this.FailureMessage);
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs code that corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Passes the chosen dimension's name, for example "Width", together with
            // "DimensionValue", so the generated code follows whichever type is selected when
            // ToCode runs.
            this.ToCode(typeof(RadSplitter), this.DimensionType.ToString(), "DimensionValue");
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            // One descriptor serves both dimensions, so both the width and the height quick tasks
            // are offered.
            return new Descriptors.IQuickTask[] { new SplitterWidthQuickTask(), new SplitterHeightQuickTask() };
        }

        /// <summary>
        /// No extra editor information is supplied; the empty body satisfies
        /// IExtendedParamEditorInfo.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        { }

        /// <summary>
        /// Acts only when the DimensionType parameter changes in a sentence bound to a live
        /// control. It then refreshes the expected value from the live splitter; for example,
        /// switching to Height on a splitter 400 high sets DimensionValue to 400. Changes to other
        /// parameters, and sentences without a live descriptor, leave the parameters untouched.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if(context.HasLiveDescriptor && param.Property.Name == "DimensionType")
            {
                RadSplitter live = this.ControlElement.As<RadSplitter>();
                // The CompareType parameter is written back with the descriptor's current compare
                // type alongside the new dimension value.
                context.Params["CompareType"].Value = this.CompareType;

                // Switches on the parameter's new value rather than on the DimensionType property.
                // A value other than Width or Height leaves DimensionValue as it was.
                switch((SplitterDimensionType)param.Value)
                {
                    case SplitterDimensionType.Width:
                        {
                            context.Params["DimensionValue"].Value = live.Width;
                            break;
                        }
                    case SplitterDimensionType.Height:
                        {
                            context.Params["DimensionValue"].Value = live.Height;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Nothing is prepared when the sentence loads.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        { }
    }
    #endregion

    #region SplitterIsNested
    /// <summary>
    /// Handles verification of the IsNested of the RadSplitter
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "IsNestedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class IsNestedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public IsNestedVerificationDescriptor()
        { }

        /// <summary>
        /// Unlike the dimension descriptor, the base receives only the element and no control name.
        /// The boolean is folded into IsOrIsNot: true expects a nested splitter and false expects a
        /// splitter that is not nested.
        /// </summary>
        public IsNestedVerificationDescriptor(Element splitter, bool expectedValue)
            : base(splitter)
        {
            this.IsOrIsNot = expectedValue
                ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            // Registers RadSplitter under the ControlName that the base derived from the element.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitter));
        }

        protected override string Description
        {
            get 
            {
                // An action step shows a fixed label; otherwise the sentence reads "is nested." or
                // "is not nested."
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "nested state";

                return string.Format("{0} nested.", 
                    this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"); 
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSplitter IsNested verification failed"; }
        }

        /// <summary>
        /// Extracts data that is to be used in the verification process.
        /// </summary>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live IsNested flag goes under the key that Verify reads back.
            dataStore.Add("IsNested", this.ControlElement.As<RadSplitter>().IsNested);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected truth comes only from IsOrIsNot. For example, IsNot with a live
            // IsNested of false gives expected false and actual false, so the step passes.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
            bool actual = dataStore.GetValue<bool>("IsNested");

            return new VerificationResult(actual == expected, this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new IsNestedQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // No expected-value property is named here, because the expectation lives in
            // IsOrIsNot.
            this.ToCode(typeof(RadSplitter), "IsNested");
        }
    }
    #endregion

    #region SplitterOrientation
    /// <summary>
    /// Handles verification of the orientation of the RadSplitter
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SplitterOrientationVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class SplitterOrientationVerificationDescriptor : StringComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected orientation; Verify compares its name as text with the live orientation's name.
        /// </summary>
        private SplitterOrientation orientation;

        public SplitterOrientationVerificationDescriptor()
        { }

        /// <summary>
        /// As with IsNested, only the element goes to the base. The expected orientation is kept in
        /// the field and exposed through Orientation.
        /// </summary>
        public SplitterOrientationVerificationDescriptor(Element radSplitter, SplitterOrientation expected)
            : base(radSplitter)
        {
            this.orientation = expected;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitter));
        }

        [SentenceParam("", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [Description("Splitter orientation.")]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "Orientation")]
        public SplitterOrientation Orientation
        {
            get { return this.orientation; }
            set
            {
                this.orientation = value;
                this.OnPropertyChanged("Orientation");
            }
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "orientation";

                // The compare type is wrapped in single quotes with string.Concat, so the text
                // reads orientation, then the quoted compare type, then the quoted orientation
                // name.
                return string.Format("orientation {0} '{1}'.", string.Concat('\'', this.CompareType.ToString(), '\''), this.Orientation.ToString());
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSplitter orientation verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The enum value itself is stored, and Verify reads it back as SplitterOrientation
            // under the same key.
            dataStore.Add("Orientation", this.ControlElement.As<RadSplitter>().Orientation);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            SplitterOrientation expected = this.orientation;
            // Both values are turned into their enum member names with ToString, so the chosen
            // compare type works on text rather than on enum identity.
            SplitterOrientation actual = dataStore.GetValue<SplitterOrientation>("Orientation");

            // The orientation names are compared using the compare type chosen in the editor.
            return new VerificationResult(ArtOfTest.Common.CompareUtils.StringCompare(actual.ToString(), expected.ToString(), this.CompareType), this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new SplitterOrientationQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // "Orientation" is passed twice: once as the RadSplitter property and once as this
            // descriptor's property holding the expected value.
            this.ToCode(typeof(RadSplitter), "Orientation", "Orientation");
        }
    }
    #endregion

    #region PaneCount
    /// <summary>
    /// Handles verification of the "panes count" of the RadSplitter
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "PanesCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class PaneCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected pane count, which Verify compares numerically with the live count.
        /// </summary>
        private int count;

        public PaneCountVerificationDescriptor()
        { }

        public PaneCountVerificationDescriptor(Element radSplitter, int expectedValue)
            : base(radSplitter)
        {
            this.count = expectedValue;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitter));
        }

        /// <summary>
        /// Serialized under the data member name "PaneCount", while the class's data contract is
        /// named PanesCountVerificationDescriptor.
        /// </summary>
        [Description("Panes count of the splitter.")]
        [SentenceParam("", IsExtractedValue = true)]
        [Category("Behavior")]
        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "PaneCount")]
        public int PaneCount
        {
            get { return this.count; }
            set
            {
                this.count = value;
                this.OnPropertyChanged("PaneCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "pane count";

                // The format indices are swapped, so the compare type ({1}) appears before the
                // count ({0}); an expected count of 3 shows as pane count, then the quoted compare
                // type, then '3'.
                return string.Format("pane count '{1}' '{0}'.", this.PaneCount.ToString(), this.CompareType);
            }
        }

        protected override string FailureMessage
        {
            // Only the compare type is included, not the counts involved.
            get { return string.Format("RadSplitter pane count '{0}' verification failed", this.CompareType); }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live pane count is stored under "PaneCount", which Verify must read with the
            // same key.
            dataStore.Add("PaneCount", this.ControlElement.As<RadSplitter>().PaneCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expected = this.count;
            // Requires the value that ExtractData stored in this same store.
            int actual = dataStore.GetValue<int>("PaneCount");

            // The live count is compared against the expected count using the chosen CompareType.
            return new VerificationResult(ArtOfTest.Common.CompareUtils.NumberCompare(actual, expected, this.CompareType), this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new PaneCountQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            this.ToCode(typeof(RadSplitter), "PaneCount");
        }
    }
    #endregion

    #region SplitBarCount
    /// <summary>
    /// Handles verification of the "splitbars count" of the RadSplitter
    /// </summary>
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "SplitBarsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class SplitBarCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Expected splitbar count, which Verify compares numerically with the live count.
        /// </summary>
        private int count;

        public SplitBarCountVerificationDescriptor()
        { }

        public SplitBarCountVerificationDescriptor(Element radSplitter, int count)
            : base(radSplitter)
        {
            // The parameter shares the field's name, so the "this." prefix is what assigns the
            // field.
            this.count = count;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSplitter));
        }

        [DataDriven]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "SplitBarCount")]
        [SentenceParam("", IsExtractedValue = true)]
        [Description("SplitBars count of the splitter.")]
        [Category("Behavior")]
        public int SplitBarCount
        {
            get { return this.count; }
            set
            {
                this.count = value;
                this.OnPropertyChanged("SplitBarCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == Descriptors.AutomationDescriptorType.Action)
                    return "splitbar count";

                // Like the pane count description, the compare type is printed before the count
                // because of the swapped format indices.
                return string.Format("splitbar count '{1}' '{0}'.", this.SplitBarCount.ToString(), this.CompareType);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadSplitter SplitBar count '{0}' verification failed", this.CompareType); }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live splitbar count is stored under "SplitBarCount", the key that Verify reads.
            dataStore.Add("SplitBarCount", this.ControlElement.As<RadSplitter>().SplitBarCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expected = this.count;
            // Relies on ExtractData having run first on the same store.
            int actual = dataStore.GetValue<int>("SplitBarCount");

            // The live count is compared against the expected count using the chosen CompareType.
            return new VerificationResult(ArtOfTest.Common.CompareUtils.NumberCompare(actual, expected, this.CompareType), this.FailureMessage);
        }

        /// <summary>
        /// Gets a list of quick tasks for this descriptor.
        /// </summary>
        public override Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new Descriptors.IQuickTask[] { new SplitBarCountQuickTask() };
        }

        /// <summary>
        /// Processes the current value of the descriptor and outputs the code that is corresponds to the changes made to the descriptor.
        /// </summary>
        public override void ToCode()
        {
            // Only the RadSplitter property name is passed, and the expected count comes from
            // SplitBarCount.
            this.ToCode(typeof(RadSplitter), "SplitBarCount");
        }
    }
    #endregion
}

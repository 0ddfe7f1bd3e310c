/*
 * Verification descriptors that check a live RadRotator's dimensions, durations, item count, item
 * index, type and scroll direction. Each works in two steps: ExtractData reads the current value
 * from ControlElement as a RadRotator and stores it in a DescriptorValueStore under a fixed key,
 * and Verify reads the same key back and compares it with the expected value the descriptor holds.
 * Enum and dimension checks use an Is/IsNot equality, while counts, indexes and durations go
 * through CompareUtils.NumberCompare with CompareType. Every property setter raises
 * OnPropertyChanged, and the values are serialized through DataMember. The descriptors that
 * implement IExtendedParamEditorInfo also fill unset sentence parameters from the live control and
 * refresh the expected value when the user picks a different type.
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Windows.Forms.Design;

    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Win32;

    using Telerik.WebAii.Controls;
    using Telerik.WebAii.Controls.Html;
    using Telerik.WebAii.Design.Translators.Html.Common;

    /// <summary>
    /// Checks the rotator's Width or Height for equality or inequality with Value; it offers no
    /// quick tasks.
    /// </summary>
    [Serializable]
    [Sentence("Rotator dimensions", "Verify Rotator {DimensionType} {IsOrIsNot} {Value}")]
    [DataContract(Name = "RotatorDimensionsVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class RotatorDimensionsVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private RotatorDimensionType type;
        private int dimension;
       
	/// <summary>
	/// Registers RadRotator under ControlName; type and dimension keep their defaults (the default
	/// enum value and 0) until the properties are set.
	/// </summary>
	public RotatorDimensionsVerificationDescriptor() 
            : base()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        /// <summary>
        /// The element passed in is the rotator itself, handed to the base constructor despite the
        /// parameter's name.
        /// </summary>
        public RotatorDimensionsVerificationDescriptor(Element toolTip, RotatorDimensionType type, int value)
            : base(toolTip)
        {
            this.type = type;
	    this.dimension = value;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        /// <summary>
        /// Expected dimension compared in Verify; DataDriven lets a data source supply it per
        /// iteration.
        /// </summary>
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataDriven]
        [Description("Rotator dimension (width, height) value.")]
        [Category("Behavior")]
        [DataMember]
        public int Value
        {
            get
            {
                return this.dimension;
            }

            set
            {
                this.dimension = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Selects which control property ExtractData reads.
        /// </summary>
        [SentenceParam("type?", IsExtractedValue = true)]
        [DataDriven]
        [Description("Rotator dimension type.")]
        [Category("Behavior")]
        [DataMember]
        public RotatorDimensionType DimensionType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
                OnPropertyChanged("DimensionType");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps show only the dimension name, with no comparison or value.
                if (StepType == AutomationDescriptorType.Extraction)
                    return this.DimensionType.ToString();

                // For example, Height with Is and 300 gives "'Height' is '300'.".
                return string.Format("'{0}' {1} '{2}'.", this.DimensionType, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.Value);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' verification failed.", "RadRotator", this.DimensionType);
            }
        }

        /// <summary>
        /// Stores the measured size under the key "DimensionType" even though the value is a
        /// number; Verify reads that same key, so the two must change together. A DimensionType
        /// other than Width or Height stores 0.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRotator control = ControlElement.As<RadRotator>();
            int value = 0;
            switch (this.DimensionType)
            {
                case RotatorDimensionType.Width:
                    value = control.Width;
                    break;
                case RotatorDimensionType.Height:
                    value = control.Height;
                    break;
            }

            dataStore.Add("DimensionType", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expectedResult = this.dimension;
            int actualResult = dataStore.GetValue<int>("DimensionType");
            // Equality is XNOR-ed with the Is/IsNot choice. With expected 200 and actual 200, Is
            // gives true == true, which passes, while IsNot gives true == false, which fails. With
            // actual 250 and IsNot, false == false passes.
            return new VerificationResult((actualResult == expectedResult) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // An empty array means no quick tasks are offered for dimensions.
            return new IQuickTask[0];
        }

        public override void ToCode()
        {
            // Passes the dimension name (Width or Height) and the current expected value to the
            // base code generator.
            ToCode(typeof(RadRotator), this.DimensionType.ToString(), this.Value);
        }

        /// <summary>
        /// Adds nothing to the editor's value store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {             
        }

        /// <summary>
        /// When the user switches DimensionType in a live sentence, Value is refreshed from the
        /// control: Height reads control.Height, and any other type reads control.Width.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "DimensionType")
            {
                RadRotator control = ControlElement.As<RadRotator>();
                context.Params["Value"].Value = (RotatorDimensionType)param.Value == RotatorDimensionType.Height ?
                                    control.Height : control.Width;
            }
        }

        /// <summary>
        /// Fills only parameters the sentence has not set yet, so values a user already chose are
        /// kept; the defaults are the descriptor's own IsOrIsNot, Width and the live control.Width.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                RadRotator control = ControlElement.As<RadRotator>();
                if (!context.Params["IsOrIsNot"].IsSet)
                {
                    context.Params["IsOrIsNot"].Value = this.IsOrIsNot;
                }

                if (!context.Params["DimensionType"].IsSet)
                {
                    context.Params["DimensionType"].Value = RotatorDimensionType.Width;
                }

                if (!context.Params["Value"].IsSet)
                {
                    context.Params["Value"].Value = control.Width;
                }
            }
        }
    }

    /// <summary>
    /// Compares the rotator's Scroll or Frame duration, in milliseconds, with DurationValue using
    /// the inherited CompareType.
    /// </summary>
    [Serializable]
    [Sentence("Rotator durations", "Verify Rotator {DurationType} {CompareType} {DurationValue}")]
    [DataContract(Name = "RotatorDurationVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class DurationValuesVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private int duration;
        private RotatorDurationType type;

        /// <summary>
        /// Registers RadRotator under ControlName; duration stays 0 and type at its default enum
        /// value.
        /// </summary>
        public DurationValuesVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        public DurationValuesVerificationDescriptor(Element rotator, RotatorDurationType type, int duration)
            : base(rotator)
        {
            this.duration = duration;
            this.type = type;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        /// <summary>
        /// Serialized under the DataMember name "DurationValue", so renaming the C# property alone
        /// leaves the contract name unchanged.
        /// </summary>
        [SentenceParam("value?", IsExtractedValue = true)]
        [DataMember(Name = "DurationValue")]
        [DataDriven]
        [Description("The rotator scroll or frame duration value.")]
        [Category("Behavior")]
        public int DurationValue
        {
            get
            {
                return this.duration;
            }

            set
            {
                this.duration = value;
                OnPropertyChanged("DurationValue");
            }
        }

        /// <summary>
        /// Chooses between ScrollDuration and FrameDuration in ExtractData, ToCode and
        /// OnParameterChanged.
        /// </summary>
        [SentenceParam("type?", IsExtractedValue = true)]
        [DataMember]
        [DataDriven]
        [Description("The rotator duration type -- either 'Scroll' or 'Frame' duration.")]
        [Category("Behavior")]
        public RotatorDurationType DurationType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
                OnPropertyChanged("DurationType");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("'{0}' duration", this.DurationType.ToString());

                // For example, Frame with a duration of 3000 gives "'Frame' duration
                // '<CompareType>' '3000' millis.", with CompareType in its string form.
                return string.Format("'{0}' duration '{1}' '{2}' millis.", this.DurationType.ToString(), this.CompareType, this.DurationValue);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' duration '{2}' verification failed", "RadRotator", this.DurationType, this.CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRotator control = ControlElement.As<RadRotator>();
            // -1 stays stored if DurationType matches neither case; the value is stored under the
            // key "DurationType", which Verify reads back.
            int value = -1;
            switch (this.DurationType)
            {
                case RotatorDurationType.Scroll:
                    value = control.ScrollDuration;
                    break;
                case RotatorDurationType.Frame:
                    value = control.FrameDuration;
                    break;
            }
            dataStore.Add("DurationType", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expectedResult = this.duration;
            int actualResult = dataStore.GetValue<int>("DurationType");
            // The live value goes first and the expected value second, so ordering comparisons
            // read as "actual CompareType expected".
            return new VerificationResult(CompareUtils.NumberCompare(actualResult, expectedResult, CompareType), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers one quick task for scroll duration and one for frame duration, each of which
            // builds a descriptor of this type.
            return new IQuickTask[]{new ScrollDurationQuickTask(), new FrameDurationQuickTask()};
        }

        public override void ToCode()
        {
            // The property name is built by concatenation: Scroll gives "ScrollDuration" and Frame
            // gives "FrameDuration", matching the RadRotator properties read in ExtractData. The
            // expected value is referenced by its descriptor property name, "DurationValue".
            ToCode(typeof(RadRotator), this.DurationType + "Duration", "DurationValue");
        }

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Switching DurationType in a live sentence reloads DurationValue from the matching
        /// control property: Frame reads FrameDuration and anything else reads ScrollDuration.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "DurationType")
            {
                RadRotator control = ControlElement.As<RadRotator>();
                context.Params["DurationValue"].Value = (RotatorDurationType)param.Value == RotatorDurationType.Frame ?
                                    control.FrameDuration : control.ScrollDuration;                  
            }
        }

        /// <summary>
        /// Only unset parameters are filled: CompareType comes from the descriptor, and
        /// DurationType defaults to Frame with DurationValue set to the live FrameDuration.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                RadRotator control = ControlElement.As<RadRotator>();
                if (!context.Params["CompareType"].IsSet)
                {
                    context.Params["CompareType"].Value = this.CompareType;
                }
                if (!context.Params["DurationType"].IsSet)
                {
                    context.Params["DurationType"].Value = RotatorDurationType.Frame;
                }
                if (!context.Params["DurationValue"].IsSet)
                {
                    context.Params["DurationValue"].Value = control.FrameDuration;
                }
            }
        }
    }

    /// <summary>
    /// Compares the rotator's ItemCount with the expected count using CompareType; it has no
    /// sentence template and no parameter-editor hooks.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RotatorItemCountVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class RotatorItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;

        /// <summary>
        /// This constructor does not add RadRotator to TargetsCustomControlTypes; only the
        /// two-argument constructor does.
        /// </summary>
        public RotatorItemCountVerificationDescriptor()
            : base()
        {
        }

        public RotatorItemCountVerificationDescriptor(Element rotator, int count)
            :base(rotator)
        {
            this.count = count;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        /// <summary>
        /// The SentenceParam label is empty; the value is serialized under the name "ItemCount".
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ItemCount")]
        [DataDriven]
        [Description("The rotator item count.")]
        [Category("Behavior")]
        public int ItemCount
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "item count";

                return string.Format("item count '{0}' '{1}'.", CompareType, this.ItemCount);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: item count '{1}' verification failed", "RadRotator", this.CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live count is stored under "ItemCount", the same key Verify reads.
            dataStore.Add("ItemCount", ControlElement.As<RadRotator>().ItemCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expectedResult = this.ItemCount;
            int actualResult = dataStore.GetValue<int>("ItemCount");
            // As in the other numeric checks, the actual value is the first argument and the
            // expected value the second.
            return new VerificationResult(CompareUtils.NumberCompare(actualResult, expectedResult, CompareType), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new RotatorItemCountQuickTask()};
        }

        public override void ToCode()
        {
            // Only the property name is passed to the base code generator.
            ToCode(typeof(RadRotator), "ItemCount");
        }
    }

    /// <summary>
    /// Compares the rotator's initial or current item index with ItemIndex using CompareType.
    /// </summary>
    [Serializable]
    [Sentence("Rotator item index", "The {ItemType} index of Rotator {CompareType} {ItemIndex}")]
    [DataContract(Name = "RotatorItemIndexVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class ItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private int index;
        private ItemIndexType type;

        public ItemIndexVerificationDescriptor()
            : base()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        public ItemIndexVerificationDescriptor(Element rotator, ItemIndexType type, int index)
            :base(rotator)
        {
            this.index = index;
            this.type = type;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        /// <summary>
        /// Expected index; OnParameterChanged and OnSentenceLoad fill it from the live control.
        /// </summary>
        [SentenceParam("index?", IsExtractedValue = true)]
        [DataMember(Name = "ItemIndex")]
        [DataDriven]
        [Description("The rotator item (initial or current) index.")]
        [Category("Behavior")]
        public int ItemIndex
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        /// <summary>
        /// Picks which index ExtractData reads: Initial reads InitialItemIndex and Current reads
        /// CurrentItemIndex.
        /// </summary>
        [SentenceParam("item type?", IsExtractedValue = true)]
        [DataMember(Name = "ItemType")]
        [DataDriven]
        [Description("The rotator item type -- either 'initial' or 'current' item.")]
        [Category("Behavior")]
        public ItemIndexType ItemType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
                OnPropertyChanged("ItemType");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("'{0}' item index", this.ItemType);

                // For example, Current with index 2 gives "'Current' item index '<CompareType>'
                // '2'.".
                return string.Format("'{0}' item index '{1}' '{2}'.", ItemType, CompareType, ItemIndex);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' item index '{2}' verification failed", "RadRotator", this.ItemType, this.CompareType);
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRotator control = ControlElement.As<RadRotator>();
            // -1 stays stored if ItemType matches neither case.
            int value = -1;
            switch (this.ItemType)
            {
                case ItemIndexType.Initial:
                    value = control.InitialItemIndex;
                    break;
                case ItemIndexType.Current:
                    value = control.CurrentItemIndex;
                    break;
            }
            dataStore.Add("ItemIndex", value);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int expectedResult = this.ItemIndex;
            int actualResult = dataStore.GetValue<int>("ItemIndex");
            return new VerificationResult(CompareUtils.NumberCompare(actualResult, expectedResult, CompareType), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {new CurrentItemIndexQuickTask(), new InitialItemIndexQuickTask()};
        }

        public override void ToCode()
        {
            // Builds "InitialItemIndex" or "CurrentItemIndex" from the enum name, matching the
            // RadRotator properties read in ExtractData.
            ToCode(typeof(RadRotator), this.ItemType + "ItemIndex", "ItemIndex");
        }

        /// <summary>
        /// The only GetExtendedEditorInfo here that supplies data: it stores the live index under
        /// "ItemIndex", choosing Current or Initial by the type field.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadRotator control = ControlElement.As<RadRotator>();
            int index = type == ItemIndexType.Current ? control.CurrentItemIndex : control.InitialItemIndex;
            valueStore.Add("ItemIndex", index);
        }

        /// <summary>
        /// Switching ItemType in a live sentence reloads ItemIndex: Current reads CurrentItemIndex,
        /// and any other type reads InitialItemIndex.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "ItemType")
            {
                RadRotator control = ControlElement.As<RadRotator>();
                context.Params["ItemIndex"].Value = (ItemIndexType)param.Value == ItemIndexType.Current ?
                                                control.CurrentItemIndex : control.InitialItemIndex;
            }
        }

        /// <summary>
        /// Fills unset parameters from the descriptor's own CompareType and ItemType, then sets
        /// ItemIndex from the live control according to the type field, so a descriptor made by a
        /// quick task keeps its index kind.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                RadRotator control = ControlElement.As<RadRotator>();
                if (!context.Params["CompareType"].IsSet)
                {
                    context.Params["CompareType"].Value = this.CompareType;
                }
                if (!context.Params["ItemType"].IsSet)
                {
                    context.Params["ItemType"].Value = this.ItemType;
                }
                if (!context.Params["ItemIndex"].IsSet)
                {
                    context.Params["ItemIndex"].Value = type == ItemIndexType.Current ?
                                            control.CurrentItemIndex : control.InitialItemIndex;
                }
            }
        }
    }

    /// <summary>
    /// Checks the RotatorType enum for equality or inequality, using the same XNOR logic as the
    /// dimension check.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RotatorTypeVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class RotatorTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private RotatorType type;
      
	/// <summary>
	/// This constructor does not register RadRotator in TargetsCustomControlTypes; the two-argument
	/// constructor does.
	/// </summary>
	public RotatorTypeVerificationDescriptor()
            : base()
        {
        }
	
        public RotatorTypeVerificationDescriptor(Element rotator, RotatorType type)
            : base(rotator)
        {
            this.type = type;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "RotatorType")]
        [DataDriven]
        [Description("The rotator type.")]
        [Category("Behavior")]
        public RotatorType RotatorType
        {
            get
            {
                return this.type;
            }

            set
            {
                this.type = value;
                OnPropertyChanged("RotatorType");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "rotator type";

                return string.Format("type {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.RotatorType);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadRotator: type verification failed";
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The live type is stored under "RotatorType" and read back with
            // GetValue<RotatorType>, so the stored value must keep that enum type.
            dataStore.Add("RotatorType", ControlElement.As<RadRotator>().RotatorType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            RotatorType expectedResult = this.RotatorType;
            RotatorType actualResult = dataStore.GetValue<RotatorType>("RotatorType");
            // For example, with expected and actual both equal and IsNot set, the result is true
            // == false, which fails.
            return new VerificationResult((actualResult == expectedResult) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{new RotatorTypeQuickTask()};
        }

        public override void ToCode()
        {
            // Passes the enum type as well as the value, so generated code can name the enum
            // member.
            ToCode(typeof(RadRotator), "RotatorType", typeof(RotatorType), this.RotatorType);
        }
    }

    /// <summary>
    /// Checks RotatorScrollDirection for equality or inequality; it follows the same pattern as the
    /// type check.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RotatorScrollDirectionVerification", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRotator")]
    public class ScrollDirectionVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private RotatorScrollDirection direction;

        public ScrollDirectionVerificationDescriptor()
            : base()
        {
        }

        public ScrollDirectionVerificationDescriptor(Element rotator, RotatorScrollDirection direction)
            : base(rotator)
        {
            this.direction = direction;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadRotator));
        }

        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ScrollDirection")]
        [DataDriven]
        [Description("The rotator scroll direction.")]
        [Category("Behavior")]
        public RotatorScrollDirection ScrollDirection
        {
            get
            {
                return this.direction;
            }

            set
            {
                this.direction = value;
                OnPropertyChanged("ScrollDirection");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "scroll direction";

                return string.Format("scroll direction {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.ScrollDirection);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadRotator: scroll direction verification failed";
            }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live direction under "ScrollDirection", the key Verify reads.
            dataStore.Add("ScrollDirection", ControlElement.As<RadRotator>().ScrollDirection);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            RotatorScrollDirection expectedResult = this.ScrollDirection;
            RotatorScrollDirection actualResult = dataStore.GetValue<RotatorScrollDirection>("ScrollDirection");
            // Passes when equality agrees with the Is/IsNot choice, and fails otherwise.
            return new VerificationResult((actualResult == expectedResult) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers a single scroll-direction quick task.
            return new IQuickTask[]{new ScrollDirectionQuickTask()};
        }

        public override void ToCode()
        {
            // Passes the RotatorScrollDirection type and value to the base code generator.
            ToCode(typeof(RadRotator), "ScrollDirection", typeof(RotatorScrollDirection), this.ScrollDirection);
        }
    }
}

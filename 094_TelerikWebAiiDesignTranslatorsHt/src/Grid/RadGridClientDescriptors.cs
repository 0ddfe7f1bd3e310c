using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    #region GridScrollingVerification

    /// <summary>
    /// Descriptor for grid scrolling verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GridScrollingVerification")]
    public class GridScrollingVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Expected static-header state, persisted through the StaticHeadersEnabled property;
        /// Verify compares it with the grid only when the grid reports scrolling as enabled.
        /// </summary>
        private bool staticHeadersEnabled;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="GridScrollingVerificationDescriptor"/>.
        /// </summary>
        /// <param name="grid">The grid element.</param>
        /// <param name="scrollingEnabled">The value for comparison.</param>
        /// <param name="staticHeadersEnabled">Thes value for static headers comparison.</param>
        public GridScrollingVerificationDescriptor(Element grid,
            bool scrollingEnabled, bool staticHeadersEnabled)
            : base(grid)
        {
            this.staticHeadersEnabled = staticHeadersEnabled;
            // The expected scrolling state has no field of its own: true is stored as
            // SimpleBooleanLogic.Is and false as IsNot, and Verify turns IsOrIsNot back into a
            // bool.
            this.IsOrIsNot = (scrollingEnabled) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            // Maps this descriptor's control name to RadGrid, the wrapper that ExtractData later
            // obtains with As<RadGrid>().
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadGrid));
        }

        /// <summary>
        /// Constructs instance of <see cref="GridScrollingVerificationDescriptor"/>.
        /// </summary>
        public GridScrollingVerificationDescriptor()
            :
            base()
        {
            // The parameterless path registers the same RadGrid mapping, so an instance created
            // without an element still names its target type.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(RadGrid));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether the static headers are enabled for the grid.
        /// </summary>
        [Category("Behavior")]
        [DataMember]
        [Description("Whether static headers are enabled for the Grid.")]
        [PrimaryProperty]
        public bool StaticHeadersEnabled
        {
            get
            {
                return this.staticHeadersEnabled;
            }

            set
            {
                this.staticHeadersEnabled = value;
                // Notifies under the property's own name so that bound editors pick up the new
                // value.
                this.OnPropertyChanged("StaticHeadersEnabled");
            }
        }

        protected override string Description
        {
            get
            {
                // Worked example: StaticHeadersEnabled true and IsOrIsNot Is give "Scrolling with
                // static headers is enabled."; with static headers off, the {0} slot is filled
                // with an empty string.
                string isExpandedString = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";
                string withHeaders = this.StaticHeadersEnabled ? "with static headers" : string.Empty;
                return string.Format("Scrolling {0} {1} enabled.", withHeaders, isExpandedString);                
            }
        }

        protected override string FailureMessage
        {
            get
            {
                string isExpandedString = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";
                string withHeaders = this.StaticHeadersEnabled ? "with static headers" : string.Empty;
                // Reuses the Description wording inside the RadGrid failure text, so the report
                // names the scrolling and static-header combination that was expected.
                return string.Format("RadGrid: 'Scrolling {0} {1} enabled' verification failed!", withHeaders, isExpandedString);                
            }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GridScrollingQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads both live values in one pass; "ScrollingEnabled" and "StaticHeadersEnabled"
            // are the exact keys Verify looks up, so renaming either side breaks the lookup.
            RadGrid grid = this.ControlElement.As<RadGrid>();
            dataStore.Add("ScrollingEnabled", grid.IsScrollingEnabled);
            dataStore.Add("StaticHeadersEnabled", grid.StaticHeadersEnabled);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>("ScrollingEnabled");
            // Recovers the expected scrolling flag from IsOrIsNot: Is means scrolling should be
            // enabled.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;

            bool actualStaticHeadersEnabled = dataStore.GetValue<bool>("StaticHeadersEnabled");
            // A static-header mismatch fails the step only when the grid actually scrolls.
            // Example: expected true, actual false, scrolling actually enabled gives the static
            // headers failure with Expected 'True', Actual 'False'. With scrolling actually
            // disabled, the mismatch is ignored and only the scrolling comparison decides.
            if (actualStaticHeadersEnabled != this.StaticHeadersEnabled)
            {
                if (actual == true)
                {
                    return new ArtOfTest.Common.Design.Extensibility.VerificationResult(false,
                        string.Format("Static headers verification failed! \r\nExpected: '{0}', Actual: '{1}'.",
                        this.StaticHeadersEnabled.ToString(), actualStaticHeadersEnabled.ToString()));
                }
            }

            // In every other case, the scrolling state alone decides the outcome, through the base
            // class's GenerateVerificationResult.
            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Emits code once for each RadGrid property that ExtractData records, starting with
            // static headers.
            this.ToCode(typeof(RadGrid), "StaticHeadersEnabled");
            this.ToCode(typeof(RadGrid), "IsScrollingEnabled");
        }

        #endregion
    }

    #endregion

    #region GroupExpandedVerification

    /// <summary>
    /// Descriptor for group expanded verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupExpandedVerification",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class GroupExpandedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// Header text.
        /// </summary>
        private string text;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="GroupExpandedVerificationDescriptor"/>.
        /// </summary>
        public GroupExpandedVerificationDescriptor(Element groupHeader,
            bool isExpanded, string text)
            : base("RadGridGroup", groupHeader)
        {
            // isExpanded true stores Is and false stores IsNot; Verify converts this back into the
            // expected bool.
            this.IsOrIsNot = (isExpanded == true) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.text = text;
            // Maps the control name to GridGroupHeader, the wrapper that ExtractData and ToCode
            // use.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }

        /// <summary>
        /// Constructs instance of <see cref="GroupExpandedVerificationDescriptor"/>.
        /// </summary>
        public GroupExpandedVerificationDescriptor()
            :
            base()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Text")]
        [Description("The group header text.")]
        [ReadOnly(true)]
        public string Text
        {
            // ReadOnly(true) shows the text as read-only in the property grid, but it can still be
            // set in code and is serialized under the name Text.
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only describe what is read, so no expected state appears.
                // Verification steps add "is" or "is not". Example: Text "Group A" with IsNot
                // gives "'Group A' is not expanded."
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' expanded state", this.Text);
                }

                return string.Format("'{0}' {1} expanded.",
                    this.Text, 
                    (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            // A fixed message; the format string has no placeholders, so it comes back unchanged.
            get { return string.Format("RadGridGroup: expanded verification failed!"); }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupExpandedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {   
            // Reads the live Expanded flag through the GridGroupHeader wrapper and stores it under
            // "Expanded", the key Verify reads.
            bool isExpanded = this.ControlElement.As<GridGroupHeader>().Expanded;
            dataStore.Add("Expanded", isExpanded);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actual = dataStore.GetValue<bool>("Expanded");
            // Is means the group is expected to be expanded.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is;
           
            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(GridGroupHeader), "Expanded");
        }
        #endregion
    }
    #endregion

    #region GroupHeaderTextIsOrIsNotVerificationDescriptor
    /// <summary>
    /// GroupHeaderTextIsOrIsNotVerificationDescriptor class.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupHeaderTextIsOrIsNotVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class GroupHeaderTextIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// Header text.
        /// </summary>
        private string text;
        #endregion
        
        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="GroupHeaderTextIsOrIsNotVerificationDescriptor"/>.
        /// </summary>
        public GroupHeaderTextIsOrIsNotVerificationDescriptor(Element groupHeader,
            string text)
            : base("RadGridGroup", groupHeader)
        {
            // Stores the captured header text as the expected value; because Text is DataDriven,
            // Verify gets the expected value through BindData rather than from this field.
            this.text = text;
            // Maps the control name to GridGroupHeader so that the header wrapper is the target
            // for this descriptor.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }

        /// <summary>
        /// Constructs instance of <see cref="GroupHeaderTextIsOrIsNotVerificationDescriptor"/>.
        /// </summary>
        public GroupHeaderTextIsOrIsNotVerificationDescriptor()
            :
            base()
        {
        }

        #endregion
        
        #region Properties

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [DataMember(Name = "Text")]
        [Description("The group header text.")]
        [SentenceParam("", IsExtractedValue = true)]
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // Extraction steps describe only which value is read; the expected text
                    // appears only in the verification wording.
                    return "header text";
                }

                // Example: Text "Group A" gives "header text is 'Group A'."
                return string.Format("header text is '{0}'.",
                    this.text);
            }
        }

        protected override string FailureMessage
        {
            // Puts the expected text into the failure report, so the reader sees which value the
            // header was checked against.
            get { return string.Format("RadGridGroup: text is '{0}'.", this.Text); }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            // Returns an empty array, so this descriptor offers no quick tasks.
            return new IQuickTask[] { };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the wrapper's HeaderText under "Text", the same name as the descriptor
            // property, and Verify reads that key back.
            string textValue = this.ControlElement.As<GridGroupHeader>().HeaderText;
            dataStore.Add("Text", textValue);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("Text");
            // The expected value comes from BindData for the data-driven Text property, not
            // directly from the field.
            string expected = this.BindData<string>("Text");
            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Names the wrapper's HeaderText property; the third argument is built by
            // BindDataCode("Text"), the code-side counterpart of the BindData call in Verify.
            this.ToCode(typeof(GridGroupHeader), "HeaderText", this.BindDataCode("Text"));
        }

        #endregion
    }
    #endregion

    #region GroupHeaderDataItemCountVerificationDescriptor
    /// <summary>
    /// GroupHeaderDataItemCountVerificationDesctiptor class.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupHeaderDataItemCountVerificationDescriptor")]
    public class GroupHeaderDataItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Items number.
        /// </summary>
        private int count;
        /// <summary>
        /// The group header item text.
        /// </summary>
        private string groupItemHeaderText;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="GroupHeaderDataItemCountVerificationDescriptor"/>.
        /// </summary>
        public GroupHeaderDataItemCountVerificationDescriptor(Element groupHeader, 
            int count, string groupItemHeaderText)
            :
            base("RadGridGroupItem", groupHeader)
        {
            // count is the expected item total. groupItemHeaderText only labels the step in
            // Description and takes no part in the comparison.
            this.count = count;
            this.groupItemHeaderText = groupItemHeaderText;
            // Maps the control name to GridGroupHeader, the wrapper whose GroupDataItemCount is
            // read.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }
        /// <summary>
        /// Constructs instance of <see cref="GroupHeaderDataItemCountVerificationDescriptor"/>.
        /// </summary>
        public GroupHeaderDataItemCountVerificationDescriptor()
            : base("RadGridGroupItem")
        {
            // Without an element, the base still receives the "RadGridGroupItem" control name, and
            // the same GridGroupHeader mapping is added.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the item count.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [DataMember(Name = "ItemCount")]
        [Description("The item count.")]
        [Category("Behavior")]
        [DataDriven]
        public int ItemCount
        {
            // Serialized and data-bound as "ItemCount", the same name used as the value-store key
            // and by BindData in Verify.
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
        /// <summary>
        /// Gets or sets the group item header text.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "GroupItemHeaderText")]
        [Description("The text of the group header item.")]
        public string GroupItemHeaderText
        {
            // Not DataDriven and not compared; it serves only as the label in Description.
            get
            {
                return this.groupItemHeaderText;
            }
            set
            {
                this.groupItemHeaderText = value;
                OnPropertyChanged("GroupItemHeaderText");
            }
        }
        protected override string Description
        {
            get
            {
                // Reads the fields directly. Example: header "Group A" and count 3 give "group
                // with header text 'Group A' has '3' items."
                return string.Format("group with header text '{0}' has '{1}' items.",
                    this.groupItemHeaderText, this.count);
            }
        }

        protected override string FailureMessage
        {
            // Names the comparison operator (CompareType) that failed rather than the numbers
            // involved.
            get { return string.Format("RadGridTable: group data item count '{0}' verification failed", this.CompareType); }
        }

        #endregion

        #region Methods

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridGroupHeader groupHeader = this.ControlElement.As<GridGroupHeader>();
            // GroupDataItemCount is stored under "ItemCount", not under the wrapper's property
            // name, to match Verify and ToCode.
            dataStore.Add("ItemCount", groupHeader.GroupDataItemCount);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("ItemCount");
            // The expected count is resolved through BindData, so a data-driven run can supply it
            // in place of the stored field.
            int expected = this.BindData<int>("ItemCount");

            // The base NumberComparer descriptor performs the comparison of actual against
            // expected.
            return this.GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupHeaderDateItemCountVerificationQuickTask() };
        }

        public override void ToCode()
        {
            // Runs the base code generation first, then adds the GroupDataItemCount code with
            // "ItemCount" as the third argument, the same name that ExtractData and Verify use.
            base.ToCode();

            this.ToCode(typeof(GridGroupHeader), "GroupDataItemCount", "ItemCount");
        }

        #endregion
    }

    #endregion

    #region GroupHeaderTextComparisonVerificationDescriptor
    /// <summary>
    /// GroupHeaderTextComparisonVerificationDescriptor class.
    /// </summary>
    [Serializable]
    [Sentence("Group Header Text", "Group Header Text {CompareType} {HeaderText}")]
    [DataContract(Name = "GroupHeaderTextComparisonVerificationDescriptor",
    Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class GroupHeaderTextComparisonVerificationDescriptor 
        : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// Expected group header text, exposed as the data-driven HeaderText property and as the
        /// {HeaderText} slot of the sentence.
        /// </summary>
        private string headerText;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a descriptor instance.
        /// </summary>
        /// <param name="input">The message label control element.</param>
        /// <param name="text">The text value.</param>
        public GroupHeaderTextComparisonVerificationDescriptor(Element input, string text)
            :
            base("RadGridGroup", input)
        {
            // The captured text becomes the expected value for the comparison.
            this.headerText = text;
            // Maps the control name to GridGroupHeader, the wrapper read by ExtractData and
            // GetExtendedEditorInfo.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }

        /// <summary>
        /// Constructs a descriptor instance.
        /// </summary>
        public GroupHeaderTextComparisonVerificationDescriptor()
            :
            base("RadGridGroup")
        {
            // Registers the same GridGroupHeader mapping when no element is supplied.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupHeader));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the header text.
        /// </summary>
        [DataDriven]
        [Description("The group header text.")]
        [Category("Behavior")]
        [DataMember(Name = "HeaderText")]
        [SentenceParam("header text?", IsExtractedValue = true)]
        public string HeaderText
        {
            // The property name has to match the {HeaderText} placeholder in the Sentence
            // attribute, the value-store key, and the parameter name used in OnSentenceLoad.
            get
            {
                return this.headerText;
            }

            set
            {
                this.headerText = value;
                this.OnPropertyChanged("HeaderText");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    // Extraction steps read as just "text"; the operator and expected value appear
                    // only for verification.
                    return "text";
                }
                // The inner Format wraps CompareType in single quotes, so the result is "text",
                // then the quoted operator, then the quoted header text.
                return string.Format("text {0} '{1}'",
                     string.Format("'{0}'", this.CompareType), this.HeaderText);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // The control name is passed as an argument instead of being written into the
                // format string; the message reports the operator, not the values.
                return string.Format("{0}: header text by operator '{1}' verification failed!",
                    "RadGridGroup", this.CompareType);
            }
        }

        #endregion

        #region Methods

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridGroupHeader groupHeader = this.ControlElement.As<GridGroupHeader>();
            // Stores the live header text under "HeaderText", the key that Verify reads back.
            dataStore.Add("HeaderText", groupHeader.HeaderText);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("HeaderText");
            string expected = this.BindData<string>("HeaderText");

            // Unlike most descriptors here, builds the result directly: CompareUtils.StringCompare
            // applies CompareType to actual and expected, and the fixed FailureMessage is
            // attached.
            return new ArtOfTest.Common.Design.Extensibility.VerificationResult(
                CompareUtils.StringCompare(actual, expected, this.CompareType),
                this.FailureMessage);
        }

        public override void ToCode()
        {
            // Emits code for the wrapper's HeaderText property.
            this.ToCode(typeof(GridGroupHeader), "HeaderText");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupHeaderTextQuickTask() };
        }

        #endregion

        #region IExtendedParamEditorInfo members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Reads the header from the current element, so the editor sees the live value rather
            // than the stored expected one.
            GridGroupHeader groupHeader = this.ControlElement.As<GridGroupHeader>();
            
            List<string> headerTexts = new List<string>();
           
            headerTexts.Add(groupHeader.HeaderText);

            // Stores a one-item list under "HeaderText", so the editor for that parameter gets the
            // current header text as its only entry.
            valueStore.Add("HeaderText", headerTexts);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Copies the stored values into the sentence parameters; the keys must match the
            // {HeaderText} and {CompareType} placeholders in the Sentence attribute.
            context.Params["HeaderText"].Value = this.HeaderText;
            context.Params["CompareType"].Value = this.CompareType;
        }
       
        #endregion
    }

    #endregion

    #region GroupPanelProperties

    /// <summary>
    /// Descriptor for GroupPanelFieldNamesVerificationDescriptor verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "GroupPanelItemsVerificationDescriptor",
    Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class GroupPanelFieldNamesVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Group field names.
        /// </summary>
        private string fieldNames;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="GroupPanelFieldNamesVerificationDescriptor"/>.
        /// </summary>
        public GroupPanelFieldNamesVerificationDescriptor(Element groupPanel,
            string names)
            : base("RadGridGroupPanel", groupPanel)
        {
            // The field is assigned before SetReadOnly runs, because SetReadOnly reads
            // GroupFieldNames to decide whether CompareType can be edited.
            this.fieldNames = names;
            this.SetReadOnly();
            // Maps the control name to GridGroupPanel, the wrapper whose GroupFieldNames is read.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridGroupPanel));
        }

        /// <summary>
        /// Constructs instance of <see cref="GroupPanelFieldNamesVerificationDescriptor"/>.
        /// </summary>
        public GroupPanelFieldNamesVerificationDescriptor()
            :
            base()
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the group field names.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "GroupItems")]
        [Description("The group panel field names.")]
        [DataDriven]
        [SentenceParam("", IsExtractedValue=true)]
        [RefreshProperties(RefreshProperties.All)]
        public string GroupFieldNames
        {
            // Serialized under the DataMember name "GroupItems", not under the property name.
            // Changing that name, or the contract name, affects how stored descriptors are read
            // back.
            get
            {
                return this.fieldNames;
            }

            set
            {
                this.fieldNames = value;
                // The field is assigned first so that SetReadOnly sees the new value.
                // RefreshProperties.All makes the property grid re-query every property, so the
                // read-only state of CompareType updates at once.
                this.SetReadOnly();

                this.OnPropertyChanged("GroupFieldNames");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "group field names";
                }

                // An empty or null value reads as "not grouped". Example: "Country" gives "data
                // '<operator>' grouped by Country."
                string groupFieldNamesString = string.IsNullOrEmpty(this.GroupFieldNames) ? "not grouped" : "grouped by " + this.GroupFieldNames;

                return string.Format("data '{0}' {1}.",
                    this.CompareType, groupFieldNamesString);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Reports the expected field names; an empty value leaves the slot after "grouped
                // by" empty.
                return string.Format("RadGridGroupPanel: data is grouped by {0}.",
                     this.GroupFieldNames);
            }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GroupPanelFieldNamesQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string groupFieldNames = this.ControlElement.As<GridGroupPanel>().GroupFieldNames;
            // Stores the panel's live field names under "GroupFieldNames", the key that Verify
            // reads.
            dataStore.Add("GroupFieldNames", groupFieldNames);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("GroupFieldNames");
            // The expected value comes through BindData because the property is DataDriven.
            string expected = this.BindData<string>("GroupFieldNames");

            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(GridGroupPanel), "GroupFieldNames");
        }
        private void SetReadOnly()
        {
            // CompareType is read-only while no field names are set. Example: "" or null gives
            // true (read-only); "Country" gives false (editable).
            this.DynamicReadOnlyProperties["CompareType"] = string.IsNullOrEmpty(this.GroupFieldNames);
        }
        #endregion
    }
    #endregion

    #region CurrentPageIndexVerificationDescriptor

    /// <summary>
    /// Descriptor for verification of current page index.
    /// </summary>
    [Serializable]
    [DataContract(Name = "CurrentPageIndexVerificationDescriptor",
    Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class CurrentPageIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Page index.
        /// </summary>
        private int index;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="CurrentPageIndexVerificationDescriptor"/>.
        /// </summary>
        public CurrentPageIndexVerificationDescriptor(Element pager,
            int pageIndex)
            : base("RadGridPager", pager)
        {
            // The captured pager index becomes the expected value.
            this.index = pageIndex;
            // Maps the control name to GridPager, the wrapper whose CurrentPageIndex is read.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        /// <summary>
        /// Constructs instance of <see cref="CurrentPageIndexVerificationDescriptor"/>.
        /// </summary>
        public CurrentPageIndexVerificationDescriptor() { }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the page index.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "PageIndex")]
        [Description("The current page index.")]
        [DataDriven]
        [SentenceParam("", IsExtractedValue = true)]
        public int PageIndex
        {
            // Its DataMember name, value-store key and BindData name are all "PageIndex"; these
            // must stay identical.
            get
            {
                return this.index;
            }

            set
            {
                this.index = value;
                OnPropertyChanged("PageIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "current page index";
                }
                // Example: with PageIndex 2, the result is "current page index '<operator>' '2'."
                return string.Format("current page index '{0}' '{1}'.", this.CompareType, this.PageIndex);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: current page index '{1}' verification failed",
                    "RadGridPager", this.CompareType);
            }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CurrentPageIndexQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The wrapper's CurrentPageIndex is stored under "PageIndex", the descriptor's name
            // for it, and not under the wrapper's property name.
            int currentPageIndex = this.ControlElement.As<GridPager>().CurrentPageIndex;
            dataStore.Add("PageIndex", currentPageIndex);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("PageIndex");
            // The expected index is resolved through BindData, so a data-driven run can override
            // the stored value.
            int expected = this.BindData<int>("PageIndex");

            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Maps the wrapper property CurrentPageIndex to the descriptor property PageIndex in
            // the generated code.
            this.ToCode(typeof(GridPager), "CurrentPageIndex", "PageIndex");
        }

        #endregion
    }

    #endregion

    #region PagerInfoTextVerificationDescriptor
    /// <summary>
    /// PagerInfoTextVerificationDescriptor class.
    /// </summary>
    [Serializable]
    [DataContract(Name = "PagerDisplayTextVerificationDescriptor",
        Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class PagerInfoTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        /// <summary>
        /// Content text.
        /// </summary>
        private string text;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs instance of <see cref="PagerInfoTextVerificationDescriptor"/>.
        /// </summary>
        public PagerInfoTextVerificationDescriptor(Element pager,
            string text)
            : base("RadGridPager", pager)
        {
            // The captured pager text becomes the expected value.
            this.text = text;
            // Maps the control name to GridPager so that the pager wrapper is the target.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        /// <summary>
        /// Constructs instance of <see cref="PagerInfoTextVerificationDescriptor"/>.
        /// </summary>
        public PagerInfoTextVerificationDescriptor()
            :
            base()
        {
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the info text.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "InfoText")]
        [Description("The pager info text.")]
        [SentenceParam("", IsExtractedValue = true)]
        public string InfoText
        {
            // Unlike the comparison variant below, this property has no DataDriven attribute, and
            // Verify uses its value as it is.
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                OnPropertyChanged("InfoText");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "info text";
                }
                string verifyString = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";
                // Example: InfoText "Page 1 of 5" with IsNot gives "info text is not 'Page 1 of
                // 5'."
                return string.Format("info text {0} '{1}'.", verifyString, this.InfoText);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadGridPager: info text verification failed"; }
        }

        #endregion

        #region Methods

        public override IQuickTask[] GetQuickTasks()
        {
            // Returns an empty array, so this descriptor offers no quick tasks.
            return new IQuickTask[] { };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the pager's live info text under "InfoText", the key that Verify reads.
            string infoText = this.ControlElement.As<GridPager>().InfoText;
            dataStore.Add("InfoText", infoText);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("InfoText");
            // The expected value is read straight from the property, without BindData, which fits
            // the property having no DataDriven attribute.
            string expected = this.InfoText;

            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Passes the stored InfoText value itself as the third argument, unlike the
            // data-driven descriptors, which pass a binding.
            this.ToCode(typeof(GridPager), "InfoText", this.InfoText);
        }

        #endregion
    }
    #endregion

    #region PagerInfoTextComparisonVerificationDescriptor

    /// <summary>
    /// PagerInfoTextComparisonVerificationDescriptor class.
    /// </summary>
    [Serializable]
    [Sentence("Pager Info Text", "Info text {CompareType} {InfoText}")]
    [DataContract(Name = "PagerDisplayTextComparisonVerificationDescriptor",
    Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    public class PagerInfoTextComparisonVerificationDescriptor
        : StringComparerVerificationDescriptor, IExtendedParamEditorInfo 
    {
        
        #region Fields

        /// <summary>
        /// Expected pager info text, exposed as the data-driven InfoText property and as the
        /// {InfoText} slot of the sentence.
        /// </summary>
        private string text;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a descriptor instance.
        /// </summary>
        /// <param name="gridPager">The message label control element.</param>
        /// <param name="text">The text value.</param>
        public PagerInfoTextComparisonVerificationDescriptor(Element gridPager,
            string text)
            : base("RadGridPager", gridPager)
        {
            // The captured pager text becomes the expected value for the string comparison.
            this.text = text;
            // Maps the control name to GridPager, the wrapper read by ExtractData and
            // GetExtendedEditorInfo.
            TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        /// <summary>
        /// Constructs a descriptor instance.
        /// </summary>
        public PagerInfoTextComparisonVerificationDescriptor() 
            : 
            base("RadGridPager")
        {
            // Registers the same GridPager mapping when the descriptor is created without an
            // element.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridPager));
        }

        #endregion

        #region Properties

        /// <summary>
        /// The pager info text.
        /// </summary>
        [DataDriven]
        [Description("The pager info text.")]
        [Category("Behavior")]
        [DataMember(Name = "InfoText")]
        [SentenceParam("text?", IsExtractedValue = true)]
        public string InfoText
        {
            // The name must match the {InfoText} placeholder, the value-store key, and the
            // parameter key in OnSentenceLoad.
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                this.OnPropertyChanged("InfoText");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "info text";
                }
                // The inner Format wraps CompareType in quotes, followed by the quoted expected
                // text, for example "info text '<operator>' 'Page 1 of 5'".
                return string.Format("info text {0} '{1}'",
                    string.Format("'{0}'", this.CompareType), this.InfoText);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Names the operator that failed; the expected and actual texts are not part of
                // the message.
                return string.Format("{0}: info text by operator '{1}' verification failed!",
                    "RadGridPager", this.CompareType);
            }
        }

        #endregion

        #region Methods

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridPager pager = this.ControlElement.As<GridPager>();
            // Stores the live info text under "InfoText" for Verify.
            dataStore.Add("InfoText", pager.InfoText);
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("InfoText");
            string expected = this.BindData<string>("InfoText");

            // Here, unlike the group header comparison, the result comes from the base class's
            // GenerateVerificationResult and not from a direct CompareUtils call.
            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Emits code for the pager's InfoText property.
            this.ToCode(typeof(GridPager), "InfoText");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PagerInfoTextQuickTask() };
        }

        #endregion

        #region IExtendedParamEditorInfo members
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            // Reads the current pager so that the editor is offered the text shown now, not the
            // stored expected value.
            GridPager pager = ControlElement.As<GridPager>();

            List<string> infoTexts = new List<string>();
            infoTexts.Add(pager.InfoText);

            // A one-item list under "InfoText" supplies the live text as the only entry for that
            // parameter's editor.
            valueStore.Add("InfoText", infoTexts);
        }

        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Copies InfoText and CompareType into the sentence parameters named by the Sentence
            // attribute's placeholders.
            context.Params["InfoText"].Value = this.InfoText;
            context.Params["CompareType"].Value = this.CompareType;
        }

        #endregion
    }
    #endregion
}

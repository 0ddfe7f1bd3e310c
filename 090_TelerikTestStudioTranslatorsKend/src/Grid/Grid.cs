/*
 * Verification descriptors for Kendo UI grid checks: a row's selection, a group's text, the grid's
 * groupable flag, its current groups, its data or selected item count, and its selectable and
 * sortable settings. Each descriptor follows one cycle. ExtractData reads the live value from
 * ControlElement and stores it in the DescriptorValueStore under a key. Verify reads that same key
 * back and passes it, with the expected value, to GenerateVerificationResult. The expected value
 * comes either from IsOrIsNot or from a data-driven property fetched with BindData. ToCode emits
 * code for the same grid property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;
using System.Runtime.Serialization;

namespace Telerik.TestStudio.Translators.KendoUI.Grid
{
    /// <summary>
    /// Verifies that a grid row is or is not selected. The expected state lives only in IsOrIsNot;
    /// ItemIndex is used for the description and is serialized.
    /// </summary>
    [Serializable]
    [DataContract(Name= "KendoUIRowSelectedVerificationDescriptor")]
    public class KendoUIRowSelectedVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructors
        
        private int index;

        /// <summary>
        /// The parameterless constructor passes "KendoGridRow" to the base and maps ControlName to
        /// KendoGridDataItem, as the element constructor also does.
        /// </summary>
        public KendoUIRowSelectedVerificationDescriptor()
            : base ("KendoGridRow")
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataItem));
        }

        public KendoUIRowSelectedVerificationDescriptor(Element kendoRow, int index, bool state)
            : base(kendoRow)
        {
            // true maps to Is and false to IsNot. Verify later turns this back into the desired
            // boolean.
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is :SimpleBooleanLogic.IsNot;
            this.index = index;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridDataItem));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Data-driven and serialized as "ItemIndex". The setter raises OnPropertyChanged with the
        /// same name as the property.
        /// </summary>
        [Description("Get index of the row."), Category("Behavior")]
        [DataMember(Name = "ItemIndex")]
        [DataDriven]
        public int ItemIndex
        { 
            get{
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get {
                // Extraction steps show only a short label; the full sentence below is for ordinary
                // verification steps.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }
                // Row index 3 with IsOrIsNot set to Is gives "Row with index '3' is selected".
                return string.Format("Row with index '{0}' {1} selected", index, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #endregion

        protected override string FailureMessage
        {
            get
            {
                return "IsRowSelected verification failed";
            }
        }

        #region Quicktask Logic
        
        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[]{new RowSelectedQuickTask()};
        }
        #endregion

        #region Execution logic
        
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live selection under the key "Selected"; Verify reads that exact key
            // back.
            dataStore.Add("Selected",  ControlElement.As<KendoGridDataItem>().Selected);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("Selected");
            // The expected value comes from IsOrIsNot alone: Is requires the row to be selected,
            // and IsNot requires it not to be.
            bool desiredValue = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(actualValue, desiredValue);
        }
        #endregion

        #region CodeGenerator Methods

        public override void ToCode()
        {
            // Generated code targets the Selected property of KendoGridDataItem.
            ToCode(typeof(KendoGridDataItem), "Selected");
        }

        #endregion
    }

    /// <summary>
    /// Compares a grid group's text with the expected GroupText, using the base class's string
    /// comparison. GroupIndex is only shown in the description.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIGridGroupVerificationDescriptor")]
    public class KendoUIGridGroupVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        #region Constructors
        private int index;
        private string name;

        public KendoUIGridGroupVerificationDescriptor(): base("KendoGridGroup")
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridGroup));
        }

        /// <summary>
        /// Stores the group text and index captured from a live group, and maps ControlName to
        /// KendoGridGroup.
        /// </summary>
        public KendoUIGridGroupVerificationDescriptor(Element kendoGridGroup, string name, int index) : base(kendoGridGroup)
        {            
            this.name = name;
            this.index = index;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGridGroup));
        }
        #endregion

        #region Properties

        [Description("Get text of the group."), Category("Behavior")]
        [DataMember(Name = "GroupText")]
        [DataDriven]
        public string GroupText
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
                this.OnPropertyChanged("GroupText");
            }
        }

        /// <summary>
        /// Serialized and data-driven, but Verify never reads it; it only appears in Description.
        /// </summary>
        [Description("Get text of the group."), Category("Behavior")]
        [DataMember(Name = "GroupIndex")]
        [DataDriven]
        public int GroupIndex
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                this.OnPropertyChanged("GroupIndex");
            }
        }

        protected override string Description
        {
            get {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
				  return "text";
                }
                // With GroupIndex 0 and GroupText "City", this gives "[0] group name '...'
                // 'City'", where the middle part is the text of the current CompareType.
                return string.Format("[{0}] group name '{1}' '{2}'", GroupIndex, CompareType, GroupText);
            }
        }
        #endregion

        #region ExecutionLogic

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads GroupText from the element cast to KendoGridGroup and stores it under
            // "GroupText", the key Verify reads.
            string actualValue = this.ControlElement.As<KendoGridGroup>().GroupText;
            dataStore.Add("GroupText", actualValue);            

        }

        protected override string FailureMessage
        {
            get { return "Cell text verification failed"; }
        }

        #endregion

        #region Quicktask logic

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new GroupNameQuickTask() };
        }

        #endregion


        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("GroupText");
            // The expected text is fetched with BindData by the property name "GroupText", so a
            // data-driven run can supply it.
            string desiredValue = this.BindData<string>("GroupText");
            return GenerateVerificationResult(actualValue, desiredValue);
        }

        #region CodeGenerator Methods

        public override void ToCode()
        {
            // Generated code reads the GroupText property of KendoGridGroup.
            ToCode(typeof(KendoGridGroup), "GroupText");
        }
        #endregion
    }

    /// <summary>
    /// Checks the grid's Groupable flag against IsOrIsNot, with no further expected value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIGroupableVerificationDescriptor")]
    public class KendoUIGroupableVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructors
        
        public KendoUIGroupableVerificationDescriptor(Element kendoPanel, bool state)
            : base(kendoPanel)
        {
            this.IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGrid));
        }

        /// <summary>
        /// This constructor sets nothing itself; only the element constructor maps ControlName to
        /// KendoGrid.
        /// </summary>
        public KendoUIGroupableVerificationDescriptor()
        {
        }

        #endregion

        #region Properties

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "Grid state";
                }
                return string.Format("Grid {0} groupable", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }
        #endregion

        protected override string FailureMessage
        {
            get { return "GridGroupable verification failed"; }
        }

        #region Quicktask logic

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new IsGroupableQuickTask() };
        }

        #endregion

        #region Execution logic

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "IsGroupable" ties this call to Verify, which reads the same key.
            dataStore.Add("IsGroupable", ControlElement.As<KendoGrid>().Groupable);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("IsGroupable");
            // Is requires Groupable to be true, and IsNot requires it to be false.
            bool desiredValue = this.IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(actualValue, desiredValue);
        }
        #endregion

        #region CodeGenerator Methods

        public override void ToCode()
        {
            ToCode(typeof(KendoGrid), "Groupable");
        }

        #endregion
    }

    /// <summary>
    /// Checks the grid's Groups string. The expected string comes from GridGroups through BindData,
    /// and IsOrIsNot is set from the state argument.
    /// </summary>
    [Serializable]
    [DataContract(Name="KendoUIGridGroupedByVerificationDescriptor")]
    public class KendoUIGridGroupedByVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructors
        
        private string groups;

        /// <summary>
        /// The groups text is stored as given. The quick task always passes state true here.
        /// </summary>
        public KendoUIGridGroupedByVerificationDescriptor(Element kendoGrid, bool state, string groups) : base(kendoGrid)
        {
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.groups = groups;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGrid));
        }

        public KendoUIGridGroupedByVerificationDescriptor()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Data-driven and serialized as "GridGroups". Verify binds its expected value under the
        /// same name.
        /// </summary>
        [DataDriven]
        [Description("The current Grid selection option."), Category("Behavior")]
        [DataMember(Name = "GridGroups")]
        public string GridGroups 
        { 
            get
            {
                return groups;
            } 
            set
            {
                groups = value;
                OnPropertyChanged("GridGroups");
            } 
        } 

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                   return "GridGroups state";
                }
                // With IsOrIsNot set to Is and GridGroups "Name", this gives "Grid is currently
                // grouped by 'Name': ".
                return string.Format("Grid {0} currently grouped by '{1}': ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", GridGroups);
            }
        }    
        #endregion

        protected override string FailureMessage
        {
            get
            {
                return "Grid Groups verification failed";
            }
        }

        #region Quicktask logic

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new GridGroupsQuickTask() };
        }

        #endregion

        #region Execution logic

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the grid's live Groups string under "GridGroups", matching the key that
            // Verify reads.
            string actualValue = this.ControlElement.As<KendoGrid>().Groups;
            dataStore.Add("GridGroups", actualValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("GridGroups");
            // The expected string is fetched through BindData by the property name, and Verify
            // hands it to GenerateVerificationResult together with the live value.
            string desiredValue = this.BindData<string>("GridGroups");

            return GenerateVerificationResult(actualValue, desiredValue);
        }
        #endregion       

        #region CodeGenerator Methods

        public override void ToCode()
        {
            // Generated code reads KendoGrid.Groups and takes its expected value from BindDataCode
            // for GridGroups.
            ToCode(typeof(KendoGrid), "Groups", this.BindDataCode("GridGroups"));
        }
        #endregion
    }

    /// <summary>
    /// Compares a grid item count with ItemCount, using the base class's number comparison.
    /// CountType chooses whether data items or selected items are counted. The Sentence attribute
    /// builds "{CountType} item count {CompareType} {ItemCount}" from these properties.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoGridItemCountVerificationDescriptor")]
    [Sentence("Grid Item count", "{CountType} item count {CompareType} {ItemCount}")]
    public class KendoGridItemCountVerificationDescriptor : KendoUINumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Constructors
        private int count;
        private ItemCountType countType;

        /// <summary>
        /// Takes the captured count and its kind from a quick task, and passes "KendoGrid" with the
        /// element to the base.
        /// </summary>
        public KendoGridItemCountVerificationDescriptor(Element gridTable, ItemCountType countType, int count)
            : base("KendoGrid", gridTable)
        {
            this.count = count;
            this.countType = countType;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGrid));
        }

        public KendoGridItemCountVerificationDescriptor() : base("KendoGrid")
        {
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGrid));
        }
        #endregion

        #region Properties
        /// <summary>
        /// The expected count. It is data-driven, and its sentence parameter is marked as an
        /// extracted value.
        /// </summary>
        [Description("The item count.")]
        [DataMember(Name = "ItemCount")]
        [DataDriven]
        [Category("Behavior")]
        [SentenceParam("", IsExtractedValue = true)]
        public int ItemCount
        { 
            get
            {
                return count;
            } 
            set
            {
                count = value;
                OnPropertyChanged("ItemCount");
            }  
        }

        /// <summary>
        /// Chooses which collection is counted, both in ExtractData and in ToCode.
        /// </summary>
        [Description("The type of the counted items.")]
        [DataMember]
        [Category("Behavior")]
        [SentenceParam("count type?", IsExtractedValue = true)]
        public ItemCountType CountType
        {
            get
            {
                return countType;
            }
            set
            {
                countType = value;
                OnPropertyChanged("CountType");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step with CountType Data gives "'Data' item count".
                    return string.Format("'{0}' item count", CountType.ToString());
                }
                else
                {
                    // With CountType Selected and ItemCount 3, this gives "'Selected' item count
                    // '...' '3'.", where the middle part is the text of the current CompareType.
                    return string.Format("'{0}' item count '{1}' '{2}'.", CountType.ToString(), CompareType.ToString(), ItemCount);
                }
            }
        }        
        #endregion

        protected override string FailureMessage
        {
            // Names both the count type and the comparison, so a failure shows which count was
            // checked and how.
            get { return string.Format("KendoGrid: '{0}' item count '{1}' verification failed", CountType, CompareType); }
        }

        #region Execution Logic

        /// <summary>
        /// Stores the live count under the key "CountType", even though the value is a number;
        /// Verify reads the same key. Selected counts SelectedItems and Data counts DataItems.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var kendoGrid = this.ControlElement.As<KendoGrid>();
            switch (CountType)
            {
                case ItemCountType.Selected:
                    dataStore.Add("CountType", kendoGrid.SelectedItems.Count);
                    break;
                case ItemCountType.Data:
                    dataStore.Add("CountType", kendoGrid.DataItems.Count);
                    break;
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("CountType");
            // The expected count is bound by the name "ItemCount", so a data-driven value
            // overrides the stored count in the same way as for the other descriptors.
            int desired = BindData<int>("ItemCount");

            return GenerateVerificationResult(actual, desired);
        }
        #endregion

        #region Quicktask logic

        public override IQuickTask[] GetQuickTasks()
        {
            // Both count quick tasks are offered. Each one builds this descriptor with its own
            // ItemCountType.
            return new IQuickTask[]{new KendoGridDataItemCountQuickTask(), new KendoGridSelectedItemCountQuickTask()};
        }

        #endregion

        #region CodeGenerator Methods

        public override void ToCode()
        {
            string countTypeDefinition = string.Empty;

            // Maps CountType to the member path used in generated code; for example, Data gives
            // "DataItems.Count". ToCode pairs that path with the ItemCount value.
            switch (CountType)
            {
                case ItemCountType.Selected:
                    countTypeDefinition = "SelectedItems.Count";
                    break;
                case ItemCountType.Data:
                    countTypeDefinition = "DataItems.Count";
                    break;
            }
            ToCode(typeof(KendoGrid), countTypeDefinition, "ItemCount", true);
        }        
        #endregion
        
        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// The body is empty, so this member adds nothing to the value store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// When the sentence has a live descriptor and the user changes CountType, ItemCount is
        /// refreshed from the grid. For example, switching to Selected while 2 rows are selected
        /// sets ItemCount to 2. Changes to other parameters, or a sentence without a live
        /// descriptor, leave ItemCount unchanged.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                var kendoGrid = this.ControlElement.As<KendoGrid>();

                if (param.Property.Name == "CountType")
                {
                    switch ((ItemCountType)param.Value)
                    {
                        case ItemCountType.Selected:
                            context.Params["ItemCount"].Value = kendoGrid.SelectedItems.Count;
                            break;
                        case ItemCountType.Data:
                            context.Params["ItemCount"].Value = kendoGrid.DataItems.Count;
                            break;
                        // Any other count type returns without touching ItemCount.
                        default:
                            return;
                    }
                }
            }
        }

        public void OnSentenceLoad(Sentence context)
        {
            // Seeds the sentence's CountType and CompareType parameters from this descriptor, so
            // an opened sentence shows the stored choices.
            context.Params["CountType"].Value = CountType;
            context.Params["CompareType"].Value = CompareType;
        }

        #endregion
    }

    #region Grid Selecion

    /// <summary>
    /// Checks the grid's Selectable text. The expected text is bound from GridSelectable, and
    /// IsOrIsNot comes from the state argument.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIGridSelectableVerificationDescriptor")]
    public class KendoUIGridSelectableVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructors
        
        private string selectable;

        public KendoUIGridSelectableVerificationDescriptor(Element kendoGrid, bool state, string selectable) : base(kendoGrid)
        {
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.selectable = selectable;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGrid));
        }

        public KendoUIGridSelectableVerificationDescriptor()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serialized and data-driven under the same name that Verify passes to BindData.
        /// </summary>
        [DataMember(Name = "GridSelectable")]
        [Description("The current Grid selection option."), Category("Behavior")]
        [DataDriven]
        public string GridSelectable
        {
            get
            {
                return selectable;
            }
            set
            {
                selectable = value;
                OnPropertyChanged("GridSelectable");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "GridSelectable state";
                }
                // With IsOrIsNot set to Is and GridSelectable "row", this gives "Current Grid
                // selection is 'row' ".
                return string.Format("Current Grid selection {0} '{1}' ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", GridSelectable);
            }
        }
        #endregion

        protected override string FailureMessage
        {
            get { return "Grid Groups verification failed"; }
        }

        #region Quicktask logic

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new GridSelectableQuickTask() };
        }
        #endregion

        #region Execution logic

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live Selectable string under "GridSelectable", the key that Verify reads
            // back.
            string actualValue = this.ControlElement.As<KendoGrid>().Selectable;
            dataStore.Add("GridSelectable", actualValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("GridSelectable");
            // Binds the expected text by the property name and compares it with the extracted
            // string.
            string desiredValue = this.BindData<string>("GridSelectable");

            return GenerateVerificationResult(actualValue, desiredValue);
        }
        #endregion

        #region CodeGenerator Methods

        public override void ToCode()
        {
            // Generated code reads KendoGrid.Selectable and takes its expected value from
            // BindDataCode for GridSelectable.
            ToCode(typeof(KendoGrid), "Selectable", this.BindDataCode("GridSelectable"));
        }

        #endregion
    }
    #endregion

    #region Grid Sorting

    /// <summary>
    /// Checks the grid's Sortable text, with the same structure as the selectable descriptor:
    /// IsOrIsNot comes from the state argument, and the expected string comes from GridSortable.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUIGridSortableVerificationDescriptor")]
    public class KendoUIGridSortableVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        #region Constructors
        
        private string sortable;

        public KendoUIGridSortableVerificationDescriptor(Element kendoGrid, bool state, string sortable) : base(kendoGrid)
        {
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.sortable = sortable;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(KendoGrid));
        }

        public KendoUIGridSortableVerificationDescriptor()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Serialized and data-driven as "GridSortable", the name that Verify and ToCode both use
        /// for binding.
        /// </summary>
        [Description("The current Grid sortable option."), Category("Behavior")]
        [DataMember(Name = "GridSortable")]
        [DataDriven]
        public string GridSortable
        {
            get
            {
                return sortable;
            }
            set
            {
                sortable = value;
                OnPropertyChanged("GridSortable");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "GridSortable state";
                }
                // With IsOrIsNot set to Is and GridSortable "single", this gives "Current Grid
                // sorting is set to: 'single' ".
                return string.Format("Current Grid sorting {0} set to: '{1}' ", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", GridSortable);
            }
        }
        #endregion

        protected override string FailureMessage
        {
            get { return "Grid Sortable verification failed"; }
        }

        #region Quicktask logic

        public override IQuickTask[] GetQuickTasks()
        {
            return new KendoUIQuickTask[] { new GridSortableQuickTask() };
        }

        #endregion

        #region Execution logic

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Stores the live Sortable string under "GridSortable", matching the key that Verify
            // reads.
            string actualValue = this.ControlElement.As<KendoGrid>().Sortable;
            dataStore.Add("GridSortable", actualValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("GridSortable");
            // The expected string is fetched through BindData by the property name, so a
            // data-driven run can replace it.
            string desiredValue = this.BindData<string>("GridSortable");

            return GenerateVerificationResult(actualValue, desiredValue);
        }
        #endregion

        #region CodeGenerator Methods

        public override void ToCode()
        {
            // Generated code reads KendoGrid.Sortable and takes its expected value from
            // BindDataCode for GridSortable.
            ToCode(typeof(KendoGrid), "Sortable", this.BindDataCode("GridSortable"));
        }

        #endregion
    }

    #endregion
}

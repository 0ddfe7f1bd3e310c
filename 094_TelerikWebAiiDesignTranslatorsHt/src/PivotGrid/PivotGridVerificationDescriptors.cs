/*
 * Defines verification steps for a pivot grid control in a recorded web test: the text of a row
 * header cell, the type and text of a data cell, whether field reordering is allowed, and how many
 * fields of a chosen kind the grid holds. Each step follows the same path: ExtractData reads the
 * live control through ControlElement.As and stores one value under a fixed key in a
 * DescriptorValueStore, and Verify later reads that key back and compares it with the expected
 * value. The key strings in those two methods must therefore match. The IExtendedParamEditorInfo
 * members serve the sentence editor, prefilling or adjusting sentence parameters from the live
 * control when one is attached. Description and FailureMessage build the step's text from the
 * stored positions and expected values, and ToCode names the control property that generated code
 * reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Drawing.Design;

using ArtOfTest.Common;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.TestTemplates;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Checks the text of one row header cell against CellText, using the string comparison mode
    /// held in the base class's CompareType.
    /// </summary>
    [SentenceAttribute("Cell Text", "RowHeader cell text {CompareType} {CellText}")]
    [Serializable]
    [DataContract(Name = "PivotGridRowHeaderCellTextStringComparisonVerificationDescriptor")]
    public class PivotGridRowHeaderCellTextStringComparisonVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected text behind CellText; it stays null when the parameterless constructor is used.
        /// </summary>
        private string text;
        /// <summary>
        /// Cell position. In this class it only labels the step in Description and FailureMessage;
        /// the cell itself comes from the element passed to the constructor.
        /// </summary>
        private int rowIndex, cellIndex;

        /// <summary>
        /// Binds the descriptor to a live cell and records its position and current text as the
        /// expected value. Setting RowIndex and CellIndex in DynamicReadOnlyProperties marks them
        /// read-only for an element-bound step.
        /// </summary>
        public PivotGridRowHeaderCellTextStringComparisonVerificationDescriptor(Element cell, int rowIndex, int cellIndex, string text)
            : base("RadPivotGridRowHeader", cell)
        {
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.text = text;
            // Registers PivotGridRowHeaderCell as the custom control type for this ControlName;
            // both constructors do this.
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridRowHeaderCell));

            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Creates an unbound descriptor: only the target type is registered, the indexes stay 0,
        /// the text stays null and no read-only flags are set.
        /// </summary>
        public PivotGridRowHeaderCellTextStringComparisonVerificationDescriptor()
            : base("RadPivotGridRowHeader")
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridRowHeaderCell));
        }

        /// <summary>
        /// The setter raises OnPropertyChanged, so updates made later by GetExtendedEditorInfo
        /// reach listeners of this descriptor.
        /// </summary>
        [Category("Behavior"), Description("The table cell row index."), ReadOnly(true)]
        [DataMember(Name = "RowIndex")]
        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }

            set
            {
                this.rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }
        [Category("Behavior"), Description("The table cell index in its row."), ReadOnly(true)]
        [DataMember(Name = "CellIndex")]
        public int CellIndex
        {
            get
            {
                return this.cellIndex;
            }

            set
            {
                this.cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }
        /// <summary>
        /// Expected text. Verify reads it through BindData with this property's name rather than
        /// from the field directly.
        /// </summary>
        [Category("Behavior")]
        [Description("The PivotGrid row header cell text.")]
        [DataMember(Name = "CellText")]
        [DataDriven]
        [SentenceParam("text?", IsExtractedValue = true)]
        public string CellText
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                OnPropertyChanged("CellText");
            }
        }
        #region VerificationDescriptor Overrides

        protected override string Description
        {
            get
            {
                // Extraction steps get a short label without the expected value. Other step types
                // include both the compare type and the text.
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("RowHeader cell [{0},{1}] text", this.RowIndex, this.CellIndex);

                // Example: RowIndex 2, CellIndex 0 and CellText "Sales" give "RowHeader cell [2,0]
                // text '<compare type>' 'Sales'.".
                return string.Format("RowHeader cell [{0},{1}] text '{2}' '{3}'.", this.RowIndex, this.CellIndex, this.CompareType.ToString(), this.CellText);
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridRowHeader: cell [{0},{1}] text verification failed", this.RowIndex, this.CellIndex);
            }
        }
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PivotGridRowHeaderCellTextQuickTask() };
        }
        /// <summary>
        /// Stores the live text under "CellText", the same key Verify reads back.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridRowHeaderCell elem = this.ControlElement.As<PivotGridRowHeaderCell>();
            dataStore.Add("CellText", elem.CellText);
        }
        /// <summary>
        /// Both the actual and the expected text pass through the same RemoveWhiteSpaces call, so
        /// the comparison runs on the normalized form of each and not on the raw cell text.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("CellText");
            string expectedValue = this.BindData<string>("CellText");

            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(actualValue), CommonHelper.RemoveWhiteSpaces(expectedValue));
        }
        /// <summary>
        /// Generated code reads the CellText property of PivotGridRowHeaderCell.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(PivotGridRowHeaderCell), "CellText");
        }
        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Gives the editor a one-item list holding the live cell's text under "CellText". It then
        /// refreshes the position from the live element: CellIndex from the element viewed as an
        /// HtmlTableCell and RowIndex from ParentItemIndex.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            PivotGridRowHeaderCell elem = this.ControlElement.As<PivotGridRowHeaderCell>();
            List<string> textItems = new List<string>();
            textItems.Add(elem.CellText);

            valueStore.Add("CellText", textItems);

            this.CellIndex = ((HtmlTableCell)elem).CellIndex;
            this.RowIndex = elem.ParentItemIndex;
        }
        /// <summary>
        /// When CellText is edited while a live descriptor is attached, the new value is appended
        /// to the editor's list of choices unless an equal string is already there, so the list
        /// holds no duplicates. Example: the list is ["A"] and the user enters "B" and then "A";
        /// the list becomes ["A","B"].
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "CellText" && context.ExtendedEditParamInfo["CellText"] != null)
            {
                List<string> c = context.ExtendedEditParamInfo["CellText"] as List<string>;

                if (!c.Contains(context.Params["CellText"].Value.ToString()))
                    c.Add(context.Params["CellText"].Value.ToString());
            }
        }
        /// <summary>
        /// Copies this descriptor's CompareType into the sentence, so the editor opens with the
        /// stored comparison mode.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            context.Params["CompareType"].Value = this.CompareType;
        }
        #endregion
    }

    /// <summary>
    /// Checks whether a data cell's type is or is not the given PivotGridDataCellType. Both sides
    /// are compared as enum names in string form.
    /// </summary>
    [SentenceAttribute("Cell Type", "Cell Type {IsOrIsNot} {DataCellType}")]
    [Serializable]
    [DataContract(Name = "PivotGridDataCellTypeVerificationDescriptor")]
    public class PivotGridDataCellTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        private PivotGridDataCellType cellType;
        private int rowIndex, cellIndex;

        /// <summary>
        /// Same setup as the text descriptors: it records the position and the expected type from
        /// the live cell and marks the indexes read-only.
        /// </summary>
        public PivotGridDataCellTypeVerificationDescriptor(Element cell, int rowIndex, int cellIndex, PivotGridDataCellType cellType)
            : base("RadPivotGridDataCell", cell)
        {
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.cellType = cellType;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridDataCell));

            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Unbound form: the cell type keeps its enum default and the indexes stay 0.
        /// </summary>
        public PivotGridDataCellTypeVerificationDescriptor()
            : base("RadPivotGridDataCell")
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridDataCell));
        }

        [Category("Behavior"), Description("The table cell row index."), ReadOnly(true)]
        [DataMember(Name = "RowIndex")]
        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }

            set
            {
                this.rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }
        [Category("Behavior"), Description("The table cell index in its row."), ReadOnly(true)]
        [DataMember(Name = "CellIndex")]
        public int CellIndex
        {
            get
            {
                return this.cellIndex;
            }

            set
            {
                this.cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }
        [Category("Behavior"), Description("The PivotGrid data cell type.")]
        [DataMember(Name = "DataCellType")]
        [DataDriven]
        [SentenceParam("type?", IsExtractedValue = true)]
        public PivotGridDataCellType DataCellType
        {
            get
            {
                return this.cellType;
            }

            set
            {
                this.cellType = value;
                OnPropertyChanged("DataCellType");
            }
        }
        #region VerificationDescriptor Overrides

        protected override string Description
        {
            get
            {
                // Extraction steps leave out the expected value. Otherwise cell [1,4] with
                // IsOrIsNot set to Is gives "cell [1,4] cell type 'Is' '<type>'.".
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("cell [{0},{1}] cell type", this.RowIndex, this.CellIndex);

                return string.Format("cell [{0},{1}] cell type '{2}' '{3}'.", this.RowIndex, this.CellIndex, this.IsOrIsNot.ToString(), this.DataCellType.ToString());
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridDataCell: cell [{0},{1}] cell type verification failed", this.RowIndex, this.CellIndex);
            }
        }
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PivotGridDataCellTypeQuickTask() };
        }
        /// <summary>
        /// Stores the live type as its enum name under "CellType". Verify reads this key, while the
        /// expected value is bound through the property name DataCellType.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridDataCell elem = this.ControlElement.As<PivotGridDataCell>();
            dataStore.Add("CellType", elem.DataCellType.ToString());
        }
        /// <summary>
        /// The expected enum is bound as a string, so both sides are enum names. Whitespace
        /// handling matches the text checks.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("CellType");
            string expectedValue = this.BindData<string>("DataCellType");

            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(actualValue), CommonHelper.RemoveWhiteSpaces(expectedValue));
        }
        /// <summary>
        /// Besides the property name, this passes the enum type and the current expected value.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(PivotGridDataCell), "DataCellType", typeof(PivotGridDataCellType), this.DataCellType);
        }
        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Adds nothing to the store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
           
        }
        /// <summary>
        /// Keeps IsOrIsNot in line with the live cell. Picking the cell's current type sets Is, and
        /// any other type sets IsNot, so the edited sentence holds for the recorded cell.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "DataCellType")
            {
                PivotGridDataCell elem = this.ControlElement.As<PivotGridDataCell>();

                context.Params["IsOrIsNot"].Value = (elem.DataCellType == (PivotGridDataCellType)param.Value) ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }
        /// <summary>
        /// Prefills DataCellType from the live cell only when the sentence has no value yet, so a
        /// stored value is left unchanged.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            if (context.HasLiveDescriptor && !context.Params["DataCellType"].IsSet)
            {
                PivotGridDataCell elem = this.ControlElement.As<PivotGridDataCell>();

                context.Params["DataCellType"].Value = elem.DataCellType;
            }
        }
        #endregion
    }
    /// <summary>
    /// Same flow as the row header text check, but for a data cell handled as PivotGridDataCell.
    /// </summary>
    [SentenceAttribute("Cell Text", "Data Cell Text {CompareType} {CellText}")]
    [Serializable]
    [DataContract(Name = "PivotGridDataCellTextStringComparisonVerificationDescriptor")]
    public class PivotGridDataCellTextStringComparisonVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private string text;
        private int rowIndex, cellIndex;

        /// <summary>
        /// Records the live cell's position and text, then marks the indexes read-only, just as the
        /// row header descriptor does.
        /// </summary>
        public PivotGridDataCellTextStringComparisonVerificationDescriptor(Element cell, int rowIndex, int cellIndex, string text)
            : base("RadPivotGridDataCell", cell)
        {
            this.rowIndex = rowIndex;
            this.cellIndex = cellIndex;
            this.text = text;
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridDataCell));

            this.DynamicReadOnlyProperties["RowIndex"] = true;
            this.DynamicReadOnlyProperties["CellIndex"] = true;
        }

        /// <summary>
        /// Unbound form: the text stays null and the indexes stay 0.
        /// </summary>
        public PivotGridDataCellTextStringComparisonVerificationDescriptor()
            : base("RadPivotGridDataCell")
        {
            TargetsCustomControlTypes.Add(this.ControlName, typeof(PivotGridDataCell));
        }

        [Category("Behavior"), Description("The table cell row index."), ReadOnly(true)]
        [DataMember(Name = "RowIndex")]
        public int RowIndex
        {
            get
            {
                return this.rowIndex;
            }

            set
            {
                this.rowIndex = value;
                OnPropertyChanged("RowIndex");
            }
        }

        [Category("Behavior"), Description("The table cell index in its row."), ReadOnly(true)]
        [DataMember(Name = "CellIndex")]
        public int CellIndex
        {
            get
            {
                return this.cellIndex;
            }

            set
            {
                this.cellIndex = value;
                OnPropertyChanged("CellIndex");
            }
        }
        [Category("Behavior"), Description("The PivotGrid data cell text.")]
        [DataMember(Name = "CellText")]
        [DataDriven]
        [SentenceParam("text?", IsExtractedValue = true)]
        public string CellText
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
                OnPropertyChanged("CellText");
            }
        }
        #region VerificationDescriptor Overrides

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("cell [{0},{1}] text", this.RowIndex, this.CellIndex);

                // Example: cell [0,2] with CellText "12" gives "cell [0,2] text '<compare type>'
                // '12'.".
                return string.Format("cell [{0},{1}] text '{2}' '{3}'.", this.RowIndex, this.CellIndex, this.CompareType.ToString(), this.CellText);
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGridDataCell: cell [{0},{1}] text verification failed", this.RowIndex, this.CellIndex);
            }
        }
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PivotGridDataCellTextQuickTask() };
        }
        /// <summary>
        /// Stores the live text under "CellText", the key Verify reads.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            PivotGridDataCell elem = this.ControlElement.As<PivotGridDataCell>();
            dataStore.Add("CellText", elem.CellText);
        }
        /// <summary>
        /// Both sides go through RemoveWhiteSpaces before the comparison, as in the row header
        /// check.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualValue = dataStore.GetValue<string>("CellText");
            string expectedValue = this.BindData<string>("CellText");

            return GenerateVerificationResult(CommonHelper.RemoveWhiteSpaces(actualValue), CommonHelper.RemoveWhiteSpaces(expectedValue));
        }
        public override void ToCode()
        {
            ToCode(typeof(PivotGridDataCell), "CellText");
        }
        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Offers the live text as a one-item choice list and refreshes CellIndex and RowIndex from
        /// the live element. The property setters raise change notifications.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            PivotGridDataCell elem = this.ControlElement.As<PivotGridDataCell>();
            List<string> textItems = new List<string>();
            textItems.Add(elem.CellText);

            valueStore.Add("CellText", textItems);

            this.CellIndex = ((HtmlTableCell)elem).CellIndex;
            this.RowIndex = elem.ParentItemIndex;
        }
        /// <summary>
        /// Appends an edited CellText to the editor's choice list only when it is not already
        /// present.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor && param.Property.Name == "CellText" && context.ExtendedEditParamInfo["CellText"] != null)
            {
                List<string> c = context.ExtendedEditParamInfo["CellText"] as List<string>;

                if (!c.Contains(context.Params["CellText"].Value.ToString()))
                    c.Add(context.Params["CellText"].Value.ToString());
            }
        }
        /// <summary>
        /// Carries the stored CompareType into the sentence on load.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            context.Params["CompareType"].Value = this.CompareType;
        }
        #endregion
    }

    /// <summary>
    /// Checks whether field reordering is enabled on the grid. The live value comes from
    /// EnableFieldsDragDrop.
    /// </summary>
    [DataContract(Name = "AllowFieldsReorderingVerificationDescriptor")]
    [SentenceAttribute("FieldsReordering", "FieldsReordering {IsOrIsNot} allowed.")]
    [Serializable]
    public class AllowFieldsReorderingVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Stores the recorded state as IsOrIsNot: true becomes Is and false becomes IsNot. Unlike
        /// the other descriptors, the base constructor receives only the element.
        /// </summary>
        public AllowFieldsReorderingVerificationDescriptor(Element pivotGrid, bool enabled)
            : base(pivotGrid)
        {
            this.IsOrIsNot = enabled ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPivotGrid));
        }

        public AllowFieldsReorderingVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPivotGrid));
        }

        #region VerificationDescriptor Overrides

        /// <summary>
        /// Uses "is" or "is not" according to IsOrIsNot. Extraction steps get a fixed label
        /// instead.
        /// </summary>
        protected override string Description
        {
            get
            {
                string desc = String.Empty;
                string isOrIsNot = (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not";
                if (this.StepType == AutomationDescriptorType.Extraction)
                    desc = "FieldsReordering enabled state";
                else
                    desc = string.Format("FieldsReordering {0} allowed.", isOrIsNot);
                return desc;
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGrid: FieldsReordering allowed verification failed!");
            }
        }
        /// <summary>
        /// Offers no quick tasks.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadPivotGrid elem = this.ControlElement.As<RadPivotGrid>();
            // Fields reordering is read from EnableFieldsDragDrop.
            dataStore.Add("FieldsReordering", elem.EnableFieldsDragDrop);
        }
        /// <summary>
        /// The expected value is true exactly when IsOrIsNot is Is, and it is compared as a bool
        /// with the extracted flag. Example: the grid flag is false and IsOrIsNot is IsNot, so
        /// expected is false and the two values agree.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("FieldsReordering");
            bool expectedValue = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(actualValue, expectedValue);
        }
        /// <summary>
        /// Generated code reads EnableFieldsDragDrop, the same property ExtractData uses.
        /// </summary>
        public override void ToCode()
        {
            ToCode(typeof(RadPivotGrid), "EnableFieldsDragDrop");
        }
        #endregion

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Adds nothing to the store.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            
        }
        /// <summary>
        /// Parameter edits cause no changes here.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
           
        }
        public void OnSentenceLoad(Sentence context)
        {
            // On load, IsOrIsNot is taken from the live grid's state only when no value is set
            // yet, so an edited expectation survives reloading the sentence.
            if (context.HasLiveDescriptor && !context.Params["IsOrIsNot"].IsSet)
            {
                RadPivotGrid elem = this.ControlElement.As<RadPivotGrid>();
                context.Params["IsOrIsNot"].Value = elem.EnableFieldsDragDrop ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            }
        }
        #endregion
    }

    /// <summary>
    /// Compares the number of grid fields of the kind chosen by FieldsType with FieldsCount, using
    /// the base class's numeric CompareType.
    /// </summary>
    [SentenceAttribute("FieldsCount", "{FieldsType} fields count {CompareType} {FieldsCount}")]
    [Serializable]
    [DataContract(Name = "FieldsCountVerificationDescriptor")]
    public class FieldsCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected count behind FieldsCount.
        /// </summary>
        private int count;
        /// <summary>
        /// Selects which of the grid's field counts ExtractData, ToCode and the editor use.
        /// </summary>
        private FieldType fieldsType;

        /// <summary>
        /// Records the field kind and the count seen at recording time. No properties are marked
        /// read-only here.
        /// </summary>
        public FieldsCountVerificationDescriptor(Element pivotGrid, FieldType fieldsType, int count)
            : base("RadPivotGrid", pivotGrid)
        {
            this.count = count;
            this.fieldsType = fieldsType;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPivotGrid));
        }

        public FieldsCountVerificationDescriptor()
            : base("RadPivotGrid")
        {
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPivotGrid));
        }

        [Category("Behavior"), Description("The fields count.")]
        [DataMember(Name = "FieldsCount")]
        [DataDriven]
        [SentenceParam("count?", IsExtractedValue = true)]
        public int FieldsCount
        {
            get
            {
                return this.count;
            }

            set
            {
                this.count = value;
                OnPropertyChanged("FieldsCount");
            }
        }
        #region VerificationDescriptor Overrides
        [Category("Behavior"), Description("The type of the counted fields.")]
        [DataMember]
        [SentenceParam("fields type?", IsExtractedValue = true)]
        public FieldType FieldsType
        {
            get
            {
                return this.fieldsType;
            }

            set
            {
                this.fieldsType = value;
                OnPropertyChanged("FieldsType");
            }
        }
        /// <summary>
        /// Extraction steps show only the field kind. Example: Row fields with a count of 3 give
        /// "'Row' item count '&lt;compare type&gt;' '3'.".
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("'{0}' fields count", this.FieldsType);

                return string.Format("'{0}' item count '{1}' '{2}'.", this.FieldsType, this.CompareType.ToString(), this.FieldsCount);
            }
        }
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadPivotGrid: '{0}' item count '{1}' verification failed", this.FieldsType, this.CompareType);
            }
        }
        /// <summary>
        /// Picks the live count that matches FieldsType. AllVisible is derived as all fields minus
        /// hidden ones, so FieldsCount 7 and HiddenFieldsCount 2 store 5. A FieldsType outside
        /// these six cases stores nothing under "FieldsCount".
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadPivotGrid elem = this.ControlElement.As<RadPivotGrid>();
            switch (FieldsType)
            {
                case FieldType.Aggregate:
                    dataStore.Add("FieldsCount", elem.AggregateFieldsCount);
                    break;
                case FieldType.Column:
                    dataStore.Add("FieldsCount", elem.ColumnFieldsCount);
                    break;
                case FieldType.Row:
                    dataStore.Add("FieldsCount", elem.RowFieldsCount);
                    break;
                case FieldType.Hidden:
                    dataStore.Add("FieldsCount", elem.HiddenFieldsCount);
                    break;
                case FieldType.AllVisible:
                    dataStore.Add("FieldsCount", elem.FieldsCount - elem.HiddenFieldsCount);
                    break;
                case FieldType.Filter:
                    dataStore.Add("FieldsCount", elem.FilterFieldsCount);
                    break;
            }
        }
        /// <summary>
        /// Compares the extracted int with the bound expected count. Unlike the text checks, there
        /// is no normalization step.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualValue = dataStore.GetValue<int>("FieldsCount");
            int expectedValue = this.BindData<int>("FieldsCount");

            return GenerateVerificationResult(actualValue, expectedValue);
        }
        /// <summary>
        /// Offers VisibleFieldsCountQuickTask whatever the FieldsType is.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new VisibleFieldsCountQuickTask() };
        }
        /// <summary>
        /// Maps FieldsType to the RadPivotGrid property named in generated code. A value outside
        /// the listed cases leaves the name empty.
        /// </summary>
        public override void ToCode()
        {
            string propertyName = string.Empty;
            switch (FieldsType)
            {
                case FieldType.Aggregate:
                    propertyName = "AggregateFieldsCount";
                    break;
                case FieldType.Column:
                    propertyName = "ColumnFieldsCount";
                    break;
                case FieldType.Row:
                    propertyName = "RowFieldsCount";
                    break;
                case FieldType.Hidden:
                    propertyName = "HiddenFieldsCount";
                    break;
                case FieldType.AllVisible:
                    propertyName = "FieldsCount";
                    break;
                case FieldType.Filter:
                    propertyName = "FilterFieldsCount";
                    break;
            }
            ToCode(typeof(RadPivotGrid), propertyName, "FieldsCount");
        }
        #endregion

        #region IExtendedParamEditorInfo Members

        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {

        }
        /// <summary>
        /// When FieldsType changes while a live grid is attached, resets FieldsCount to the live
        /// count for the new kind, including the AllVisible subtraction. This uses the same mapping
        /// as ExtractData, so both switches must change together. Edits to other parameters are
        /// ignored.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                RadPivotGrid elem = this.ControlElement.As<RadPivotGrid>();
                if (param.Property.Name == "FieldsType")
                {
                    switch ((FieldType)param.Value)
                    {
                        case FieldType.Aggregate:
                            context.Params["FieldsCount"].Value = elem.AggregateFieldsCount;
                            break;
                        case FieldType.Column:
                            context.Params["FieldsCount"].Value = elem.ColumnFieldsCount;
                            break;
                        case FieldType.Row:
                            context.Params["FieldsCount"].Value = elem.RowFieldsCount;
                            break;
                        case FieldType.Hidden:
                            context.Params["FieldsCount"].Value = elem.HiddenFieldsCount;
                            break;
                        case FieldType.AllVisible:
                            context.Params["FieldsCount"].Value = elem.FieldsCount - elem.HiddenFieldsCount;
                            break;
                        case FieldType.Filter:
                            context.Params["FieldsCount"].Value = elem.FilterFieldsCount;
                            break;
                    }
                }
            }

        }
        /// <summary>
        /// Pushes the stored FieldsType and CompareType into the sentence. FieldsCount is not
        /// touched here.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
            context.Params["FieldsType"].Value = this.FieldsType;
            context.Params["CompareType"].Value = this.CompareType;
        }
        #endregion
    }
}

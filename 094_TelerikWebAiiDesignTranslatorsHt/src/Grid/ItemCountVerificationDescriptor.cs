/*
 * Checks a grid table view's item count against an expected number, where CountType chooses which
 * items are counted: selected, virtual, data, edited or expanded. ExtractData reads the chosen
 * count from the live GridTableView into the value store, and Verify reads it back and compares it
 * with the expected ItemCount using the comparison from the number-comparer base. ToCode emits the
 * matching GridTableView member path. In the sentence editor, OnSentenceLoad fills in the saved
 * choices, and OnParameterChanged refills ItemCount from the live grid when the count type
 * changes.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.Grid
{
    /// <summary>
    /// Descriptor class to support verification of items count with specific properties.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadGrid")]
    [Sentence("Grid Item count", "{CountType} item count {CompareType} {ItemCount}")]
    public class ItemCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Expected count. The default constructor leaves it at 0 until ItemCount is set.
        /// </summary>
        private int count;
        /// <summary>
        /// Chooses which grid count is used. ExtractData, ToCode, the description and the editor
        /// refill all switch on it, so their cases must stay in step.
        /// </summary>
        private ItemCountType countType;

        #region Constructor(s)

        /// <summary>
        /// Count verification constructor.
        /// </summary>
        /// <param name="gridTable">The GridTableView element.</param>
        /// <param name="countType">Specifies which items will be counted.</param>
        /// <param name="count">The count to verify.</param>
        public ItemCountVerificationDescriptor(Element gridTable, ItemCountType countType, int count)
            : base("RadGridTable", gridTable)
        {
            this.count = count;
            this.countType = countType;
            // Ties this step to the GridTableView control type under the base class's control
            // name.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        /// <summary>
        /// Count verification default constructor.
        /// </summary>
        public ItemCountVerificationDescriptor() : base("RadGridTable")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(GridTableView));
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets and sets the expected count.
        /// </summary>
        [DataMember(Name = "ItemCount")]
        [SentenceParam("count?", IsExtractedValue = true)]
        [Description("The item count.")]
        [Category("Behavior")]
        [DataDriven()]
        public int ItemCount
        {
            get { return this.count; }
            // The change is raised after the field is stored, so listeners read the new value.
            set { this.count = value; OnPropertyChanged("ItemCount"); }
        }

        /// <summary>
        /// Gets and sets a value indicating which type of items should be counted.
        /// </summary>
        [DataMember()]
        [SentenceParam("count type?", IsExtractedValue = true)]
        [Description("The type of the counted items.")]
        [Category("Behavior")]
        public ItemCountType CountType
        {
            get { return this.countType; }
            set { this.countType = value; OnPropertyChanged("CountType"); }
        }

        #region CommonVerificationDescriptor Members

        /// <summary>
        /// Gets the description of this descriptor.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extraction steps name only the counted type, for example "'Selected' item
                // count", because the expected number is not part of that step.
                if (this.StepType == AutomationDescriptorType.Extraction)

                    return string.Format("'{0}' item count", CountType);

                // With CountType Data and ItemCount 5 this gives "'Data' item count '<compare
                // type>' '5'.", where the middle part is the comparison's enum name.
                return string.Format("'{0}' item count '{1}' '{2}'.", CountType, 
                                                                      CompareType.ToString(), 
                                                                      ItemCount);
            }
        }

        /// <summary>
        /// Gets the error message upon failing verification.
        /// </summary>
        protected override string FailureMessage
        {
            // Names the counted type and the comparison, but not the expected number.
            get { return string.Format("RadGridTable: '{0}' item count '{1}' verification failed", 
                                       CountType, 
                                       CompareType); }
        }
        #endregion // Properties
        #endregion 

        #region Methods

        #region ExtractData_Verify_ToCode
        /// <summary>
        /// Method to support extraction.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            GridTableView gridView = this.ControlElement.As<GridTableView>();
            // Each type reads a different GridTableView member. The count is stored under the key
            // "CountType" even though it is a number, and Verify reads that same key.
            switch (CountType)
            {
                case ItemCountType.Selected:
                    dataStore.Add("CountType", gridView.SelectedItems.Count);
                    break;
                case ItemCountType.Virtual:
                    // Virtual reads the grid's VirtualItemCount value directly instead of counting
                    // a collection.
                    dataStore.Add("CountType", gridView.VirtualItemCount);
                    break;
                case ItemCountType.Data:
                    dataStore.Add("CountType", gridView.DataItems.Count);
                    break;
                case ItemCountType.Edited:
                    dataStore.Add("CountType", gridView.EditedItems.Count);
                    break;
                case ItemCountType.Expanded:
                    dataStore.Add("CountType", gridView.ExpandedItems.Count);
                    break;
            }
        }

        /// <summary>
        /// Method to support verification.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("CountType");
            // The expected value is resolved through BindData by the property name ItemCount,
            // which is marked DataDriven, rather than read straight from the field.
            int expected = this.BindData<int>("ItemCount");

            // Actual is passed first and expected second. The base class applies CompareType to
            // the pair.
            return GenerateVerificationResult(actual, expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offers quick tasks for the data and selected counts only.
            return new IQuickTask[] { new DataItemCountQuickTask(), new SelectedItemCountQuickTask() };
        }

        /// <summary>
        /// Translate the verification descriptor into code.
        /// </summary>
        public override void ToCode()
        {
            string code = string.Empty;
            // Maps each count type to the GridTableView member path that the generated code reads.
            // These paths mirror the members read in ExtractData.
            switch (CountType)
            {
                case ItemCountType.Selected:
                    code = "SelectedItems.Count";
                    break;
                case ItemCountType.Virtual:
                    code = "VirtualItemCount";
                    break;
                case ItemCountType.Data:
                    code = "DataItems.Count";
                    break;
                case ItemCountType.Edited:
                    code = "EditedItems.Count";
                    break;
                case ItemCountType.Expanded:
                    code = "ExpandedItems.Count";
                    break;
            }
            // Passes the member path and the name of the expected-value property to the base code
            // generator.
            ToCode(typeof(GridTableView), code, "ItemCount", true);
        }

        #endregion // Extraction/Verify methods

        #region IExtendedParamEditorInfo
        /// <summary>
        /// Initialize a new verification method instance with passed-in live params associated with its parent step.
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Validate the dependency within the newly introduced values of the sentence params.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // The grid is read only when the sentence has a live descriptor. Otherwise the change
            // leaves ItemCount as it was.
            if (context.HasLiveDescriptor)
            {
                GridTableView gridView = this.ControlElement.As<GridTableView>();
                // Only a change to CountType triggers the refill. Edits to ItemCount or
                // CompareType pass through untouched.
                if (param.Property.Name == "CountType")
                {
                    ItemCountType value = (ItemCountType)param.Value ;
                    // Prefills ItemCount with the current count for the newly chosen type. For
                    // example, switching to Edited while two rows are in edit mode sets ItemCount
                    // to 2.
                    switch (value)
                    {
                        case ItemCountType.Data:
                            context.Params["ItemCount"].Value = gridView.DataItems.Count;
                            break;
                        case ItemCountType.Selected:
                            context.Params["ItemCount"].Value = gridView.SelectedItems.Count;
                            break;
                        case ItemCountType.Virtual:
                            context.Params["ItemCount"].Value = gridView.VirtualItemCount;
                            break;
                        case ItemCountType.Edited:
                            context.Params["ItemCount"].Value = gridView.EditedItems.Count;
                            break;
                        case ItemCountType.Expanded:
                            context.Params["ItemCount"].Value = gridView.ExpandedItems.Count;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Called after the sentence is initialized.
        /// </summary>
        /// <param name="context">the context</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Seeds the sentence's CountType and CompareType params from the stored values so the
            // editor opens with the saved choices. ItemCount is not set here.
            context.Params["CountType"].Value = CountType;
            context.Params["CompareType"].Value = CompareType;
        }

        #endregion
        #endregion
    }
}

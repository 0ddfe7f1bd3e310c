using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using Telerik.WebAii.Controls.Html;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.TreeList
{
    /// <summary>
    /// Verification descriptor, designed to verify a RadTreeList item count.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TreeListItemCountVerificationDescriptor")]
    [Sentence("TreeList Item count", "{CountType} item count {CompareType} {ItemCount}")]
    public class TreeListItemCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        private int count;
        private ItemCountType countType;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListItemCountVerificationDescriptor"/> class.
        /// </summary>
        /// <param name="treeList">The RadTreeList control element.</param>
        /// <param name="countType">The countType.</param>
        /// <param name="count"> The expected count.</param>
        public TreeListItemCountVerificationDescriptor(Element treeList, ItemCountType countType, int count)
            : base("RadTreeList", treeList)
        {
            this.count = count;
            this.countType = countType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TreeListItemCountVerificationDescriptor"/> class.
        /// </summary>
        public TreeListItemCountVerificationDescriptor()
            : base("RadTreeList")
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadTreeList));
        }

        /// <summary>
        /// Gets or sets the item count.
        /// </summary>
        /// <value>The number.</value>
        [SentenceParam("count?", IsExtractedValue = true)]
        [Description("The item count.")]
        [Category("Behavior")]
        [DataMember(Name = "ItemCount")]
        [DataDriven]
        public int ItemCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        [SentenceParam("count type?", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The type of the counted items.")]
        [DataMember]
        public ItemCountType CountType
        {
            get { return countType; }
            set
            {
                countType = value;
                OnPropertyChanged("CountType");
            }
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>The description.</value>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' item count", CountType);
                }

                return string.Format("'{0}' item count '{1}' '{2}'.",
                    CountType, CompareType.ToString(), count);
            }
        }

        /// <summary>
        /// Gets the failure message.
        /// </summary>
        /// <value>The failure message.</value>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadTreeList: '{0}' item count '{1}' verification failed",
                    CountType, CompareType);
            }
        }

        /// <summary>
        /// Extracts the data.
        /// </summary>
        /// <param name="targetHost">The host proxy.</param>
        /// <param name="dataStore">The data store.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live control, so this needs a connected element; the value is stored under
            // the key "CountType" even though it holds a count, and Verify reads that same key
            // back.
            RadTreeList radTreeList = ControlElement.As<RadTreeList>();
            // get the actual item count
            switch (CountType)
            {
                // A CountType outside these four cases adds nothing, so the later GetValue on
                // "CountType" finds no entry.
                case ItemCountType.Selected:
                    dataStore.Add("CountType", radTreeList.SelectedItems.Count);
                    break;
                case ItemCountType.Data:
                    dataStore.Add("CountType", radTreeList.DataItems.Count);
                    break;
                case ItemCountType.Expanded:
                    dataStore.Add("CountType", radTreeList.ExpandedItems.Count);
                    break;
                case ItemCountType.Edited:
                    dataStore.Add("CountType", radTreeList.EditedItems.Count);
                    break;
            }
        }

        /// <summary>
        /// Verifies the specified data store.
        /// </summary>
        /// <param name="dataStore">The data store.</param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The key must match the one written in ExtractData; it names the count type but holds
            // the actual number.
            int actualCount = dataStore.GetValue<int>("CountType");
            // BindData is used rather than the field, so a data-driven test can supply ItemCount
            // per row.
            int expectedCount = this.BindData<int>("ItemCount");

            return GenerateVerificationResult(actualCount, expectedCount);
        }

        /// <summary>
        /// Gets the quick tasks associated with this element.
        /// </summary>
        /// <returns>An array of quick tasks to associate with this element.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Only the data and selected count quick tasks are offered; the expanded and edited
            // counts are reachable only by changing CountType in the sentence.
            return new IQuickTask[] { new DataItemCountQuickTask(), new SelectedItemCountQuickTask() };
        }

        /// <summary>
        /// Converts information on this element to code for use in tests.
        /// </summary>
        public override void ToCode()
        {
            // Stays empty if CountType matches no case, and the generated code then names no
            // property.
            string property = string.Empty;
            switch (this.CountType)
            {
                case ItemCountType.Selected:
                    property = "SelectedItems.Count";
                    break;
                case ItemCountType.Data:
                    property = "DataItems.Count";
                    break;
                case ItemCountType.Expanded:
                    property = "ExpandedItems.Count";
                    break;
                case ItemCountType.Edited:
                    property = "EditedItems.Count";
                    break;
            }

            // The property path must match the RadTreeList members read in ExtractData, so that
            // generated code checks the same value the recorder checked.
            this.ToCode(typeof(RadTreeList), property, "ItemCount", true);
        }

        #region IExtendedParamEditorInfo
        /// <summary>
        /// Gets the sentence param extended editor info.
        /// </summary>
        /// <param name="valueStore">The value store.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called when a sentence parameter value changes.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="context">The context sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Without a live descriptor there is no control to read, so editing the count type
            // leaves ItemCount unchanged.
            if (context.HasLiveDescriptor)
            {
                RadTreeList radTreeList = ControlElement.As<RadTreeList>();
                // Only a change of CountType refreshes ItemCount; editing the comparison or the
                // count itself never overwrites what the user typed.
                if (param.Property.Name == "CountType")
                {
                    // Prefills the expected count with the current live value of the newly chosen
                    // type, so a fresh step passes against the page it was recorded on.
                    switch ((ItemCountType)param.Value)
                    {
                        case ItemCountType.Data:
                            context.Params["ItemCount"].Value = radTreeList.DataItems.Count;
                            break;

                        case ItemCountType.Selected:
                            context.Params["ItemCount"].Value = radTreeList.SelectedItems.Count;
                            break;

                        case ItemCountType.Expanded:
                            context.Params["ItemCount"].Value = radTreeList.ExpandedItems.Count;
                            break;

                        case ItemCountType.Edited:
                            context.Params["ItemCount"].Value = radTreeList.EditedItems.Count;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Called when the sentence is loaded at the current context.
        /// </summary>
        /// <param name="context">The context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Pushes the stored values into the sentence so a reloaded step shows its saved count
            // type and comparison instead of defaults.
            context.Params["CountType"].Value = CountType;
            context.Params["CompareType"].Value = CompareType;
        }
        #endregion 
    }
}

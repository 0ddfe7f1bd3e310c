/*
 * Builds a verification step that counts the items of a whole panel bar, either every item or only
 * the root items, as chosen by ItemType. ExtractData counts the live control by that choice and
 * stores the count under "ItemCount". Verify compares that count with the bound expected count,
 * and ToCode emits the matching property path. For the sentence editor, GetExtendedEditorInfo
 * offers both possible counts. OnParameterChanged recounts the live control whenever ItemType
 * changes, so the expected count shown follows the chosen item type.
 */
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    [Sentence("PanelBar Item Count", "Verify {ItemType}item count{CompareType}{ItemCount}")]
    [Serializable]
    [DataContract(Name = "PanelBarItemsCountVerificationDescriptor", Namespace =
      "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadPanelBar")]
    public class PanelBarItemCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// Unlike the item-level descriptors, the parameterless form also maps ControlName to
        /// RadPanelBar, so a deserialized step still resolves its target type.
        /// </summary>
        public PanelBarItemCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBar));
        }

        /// <summary>
        /// count is the expected number and type picks which collection is counted, e.g. Root
        /// counts only RootItems.
        /// </summary>
        public PanelBarItemCountVerificationDescriptor(Element panelBarElement, int count, PanelItemType type)
            : base(panelBarElement)
        {
            this.count = count;
            this.type = type;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBar));
        }

        private int count;
        private PanelItemType type;

        /// <summary>
        /// Gets or sets the expected count to validate.
        /// </summary>
        [Description("Get or set the item count to validate.")]
        [DataDriven]
        [DataMember(Name = "ItemCount")]
        [SentenceParam("Item count?", IsExtractedValue=true)]
        [Category("Behavior")]
        public int ItemCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        [DataMember(Name = "ItemType")]
        [Description("The PanelBar item type.")]
        [DataDriven]
        [SentenceParam("Item type?", IsExtractedValue=true)]
        [Category("Behavior")]
        public PanelItemType ItemType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ItemType");
            }
        }

        protected override string Description
        {
            get
            {
                // The extraction text names only the item type, e.g. "'Root' item count"; a
                // verification adds the comparison and the expected count.
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' item count", ItemType.ToString());

                return String.Format("'{0}' item count '{1}' '{2}'.", ItemType.ToString(), CompareType, ItemCount);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: '{1}' item count '{2}' verification failed",
                                                "RadPanelBar", ItemType, CompareType); }
        }
        

        #region Sentence API

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            RadPanelBar panelBar = ControlElement.As<RadPanelBar>();

            // Any ItemType other than All or Root matches no case and stores 0.
            int panelItems = 0;

            switch (ItemType)
            {
                case PanelItemType.All:
                    panelItems = panelBar.AllItems.Count;
                    break;

                case PanelItemType.Root:
                    panelItems = panelBar.RootItems.Count;
                    break;
            }

            dataStore.Add("ItemCount", panelItems);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Reads the count ExtractData stored under "ItemCount"; BindData supplies the expected
            // count from the ItemCount property.
            int actualCount = dataStore.GetValue<int>("ItemCount");

            int expectedCount = BindData<int>("ItemCount");

            return GenerateVerificationResult(actualCount, expectedCount);
        }

        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PanelBarRootItemCountQuickTask(), new PanelBarAllItemCountQuickTask() };
        }

        public override void ToCode()
        {
            // Stays empty for any ItemType other than All or Root, and that empty path reaches the
            // ToCode helper.
            string parameter = string.Empty;

            switch (ItemType)
            {
                case PanelItemType.All:
                    parameter = "AllItems.Count";
                    break;
                case PanelItemType.Root:
                    parameter = "RootItems.Count";
                    break;
            }

            ToCode(typeof(RadPanelBar), parameter, "ItemCount", true);
        }

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Offers the editor both candidate counts in a fixed order, all items first and root items
        /// second, e.g. 9 items in total and 3 at the root store [9, 3] under "ItemCount".
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadPanelBar panelBar = ControlElement.As<RadPanelBar>();
            List<int> counts = new List<int>();
            counts.Add(panelBar.AllItems.Count);
            counts.Add(panelBar.RootItems.Count);
            valueStore.Add("ItemCount", counts);
        }

        /// <summary>
        /// Runs when a sentence parameter is edited; only a change to ItemType acts, and it reloads
        /// the matching count from the live control.
        /// </summary>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Without a live descriptor there is no control to read, so the sentence stays
            // unchanged.
            if (context.HasLiveDescriptor)
            {
                RadPanelBar panelBar = ControlElement.As<RadPanelBar>();
                int value = 0;

                if (param.Property.Name == "ItemType")
                {
                    // Matches the value's string form against the enum member names; any other
                    // value leaves the count at 0.
                    switch (param.Value.ToString())
                    {
                        case "Root":
                            value = panelBar.RootItems.Count;
                            break;
                        case "All":
                            value = panelBar.AllItems.Count;
                            break;
                    }

                    // Writes the fresh count into the sentence's ItemCount parameter and copies
                    // this descriptor's CompareType back into its CompareType parameter.
                    context.Params["ItemCount"].Value = value;
                    context.Params["CompareType"].Value = CompareType;
                }
            }
        }

        /// <summary>
        /// Nothing needs preparing when a sentence loads.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {

        }

        #endregion
    }
}

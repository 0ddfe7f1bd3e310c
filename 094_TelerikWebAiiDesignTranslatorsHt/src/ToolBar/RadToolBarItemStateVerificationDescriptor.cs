using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Descriptor for validating the ToolBar item state.
    /// </summary>
    [Sentence("RadToolBarItem State", "Verify Item{ItemIndex}{IsOrIsNot}{ItemState}")]
    [DataContract(Name = "ToolBarItemStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    [Serializable]
    public class RadToolBarItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// itemState picks which live flag is read, while itemIndex and itemText identify the item
        /// in the sentence and description. The DataContract name differs from the class name and
        /// must stay as is for saved steps to load.
        /// </summary>
        RadToolBarItemState itemState;
        int itemIndex;
        string itemText;

        /// <summary>
        /// Ctor used for deserialization.
        /// </summary>
        public RadToolBarItemStateVerificationDescriptor()
            : base("RadToolBarItem")
        {
            // The parameterless path has no element, but it still registers the target type so a
            // loaded step targets RadToolBarItem.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItem));
        }

        /// <summary>
        /// Constructor. Initialize a new instance of the RadToolBarItemStateVerificationDescriptor class.
        /// </summary>
        /// <param name="item">Represent an item element.</param>
        /// <param name="type">Represent the state of the item to validate.</param>
        /// <param name="index">Represent the index of the item.</param>
        /// <param name="text">Represent the text of the item.</param>
        /// <param name="value">Represent the value to compare by.</param>
        public RadToolBarItemStateVerificationDescriptor(Element item, RadToolBarItemState type, int index, string text, bool value)
            : base("RadToolBarItem", item)
        {            
            itemState = type;
            itemIndex = index;
            this.itemText = text;
            // The bool becomes IsOrIsNot: true expects the state to hold, and false expects it not
            // to.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarItem));
        }

        /// <summary>
        /// Get or set the state of the item to validate.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the state of the item to validate.")]
        [SentenceParam("state?")]
        [DataMember(Name = "ItemState")]
        public RadToolBarItemState ItemState
        {
            get
            {
                return itemState;
            }
            set
            {
                itemState = value;
                OnPropertyChanged("ItemState");
            }
        }

        /// <summary>
        /// Get or set the index of the item.
        /// </summary>
        [Category("Behavior"), SentenceParam("index?")]
        [Description("Get or set the index of the item.")]
        [ReadOnly(true)]
        [DataDriven]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            get
            {
                return itemIndex;
            }
            set
            {
                itemIndex = value;
            }
        }

        /// <summary>
        /// Get or set the text of the item.
        /// </summary>
        [SentenceParam("text?", DisableTextBoxEdit = true)]
        [Category("Behavior")]
        [Description("Get or set the text of the item.")]
        [ReadOnly(true)]
        [DataDriven]
        [DataMember(Name = "ItemText")]
        public string ItemText
        {
            get
            {
                return itemText;
            }
            set
            {
                itemText = value;
            }
        }

        /// <summary>
        /// Get the description of the current step.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Empty or null text falls back to the index; for example, text "" with index 2
                // gives "'2' is Enabled".
                string name = String.IsNullOrEmpty(itemText) ? itemIndex.ToString() : ItemText;
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}'", name);
                else
                    return String.Format("'{0}' {1} '{2}'", name, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", ItemState.ToString());
            }
        }
        
        /// <summary>
        /// Get the failure message for this verification set.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return String.Format("RadToolBar item '{0}' state '{1}' verification failed", ItemIndex, ItemState);
            }
        }

        /// <summary>
        /// Query the data source for descriptor data
        /// </summary>
        /// <param name="targetHost">A reference to the host of the specific Investigator. 
        ///  If the Investigator is a C# Execution, then targetHost.Channel can be used to communicate with the AUT host and 
        ///  targetHost.Playback for playback operations.</param>
        /// <param name="dataStore">The store to add the extracted data to.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadToolBarItem item = ControlElement.As<RadToolBarItem>();
            bool extractedValue = false;
            // Only Enabled, Focused and Visible are read. Any other state records false.
            switch (ItemState)
            {
                case RadToolBarItemState.Enabled:
                    extractedValue = item.Enabled;
                    break;
                case RadToolBarItemState.Focused:
                    extractedValue = item.Focused;
                    break;
                case RadToolBarItemState.Visible:
                    extractedValue = item.Visible;
                    break;
            }
            // The value is keyed by the state name, so Verify finds it only while ItemState is the
            // same as at extract time.
            dataStore.Add(ItemState.ToString(), extractedValue);
        }

        /// <summary>
        /// Verification function.
        /// </summary>
        /// <param name="dataStore">Datastore that contains all the extracted data by this investigator.</param>
        /// <returns> Returns the results of the verification.</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Is expects true and IsNot expects false, and the live flag is compared with that.
            bool expectedValue = (IsOrIsNot == SimpleBooleanLogic.Is);
            bool extractedValue = dataStore.GetValue<bool>(ItemState.ToString());
            return GenerateVerificationResult(extractedValue, expectedValue);
        }

        /// <summary>
        /// Generate model code for this descriptor. Called on code generation.
        /// Override this if the verification set can generate a code equivalent.
        /// </summary>
        public override void ToCode()
        {
            // Generated code checks the RadToolBarItem property named after ItemState, the same
            // flag ExtractData reads.
            ToCode(typeof(RadToolBarItem), ItemState.ToString());
        }

        /// <summary>
        /// Add any QuickTasks to this descriptor. 
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] {
                new ItemFocusedQuickTask(),
                new ItemEnabledQuickTask()
            };
        }
        /// <summary>
        /// Update the state of the item base on the new index.
        /// </summary>
        /// <param name="newIndex">A new index for the current item</param>
        public void UpdateElement(int newIndex)
        {
            RadToolBarItem item = ControlElement.As<RadToolBarItem>();
            // Root items (Level 0) are looked up in the toolbar's RootItems, and nested items in
            // their parent item's Items. newIndex must be valid in that sibling list, which is the
            // list GetExtendedEditorInfo offers.
            RadToolBarItem newItem = item.Level == 0 ? item.Parent<RadToolBar>().RootItems[newIndex] : item.Parent<RadToolBarItem>().Items[newIndex];
            // This retargets the step to the sibling, so later extracts and generated code use the
            // new item.
            ControlElement = newItem.BaseElement;
        }

        /// <summary>
        /// Send all ToolBarItem property values to the value editors so that they can render the aprropriate editors. 
        /// </summary>
        /// <param name="valueStore">The property values.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadToolBarItem item = ControlElement.As<RadToolBarItem>();
            RadToolBar toolbar = item.Parent<RadToolBar>();
            // This is the same sibling list that UpdateElement indexes into.
            IList<RadToolBarItem> items = item.Level == 0 ? toolbar.RootItems : item.Parent<RadToolBarItem>().Items;

            List<int> indexes = new List<int>();
            // Duplicate indexes are dropped, and first-seen order is kept.
            foreach (RadToolBarItem tempItem in items)
            {
                if (!indexes.Contains(tempItem.Index))
                    indexes.Add(tempItem.Index);
            }
            
            valueStore.Add("ItemIndex", indexes);
        }

        /// <summary>
        /// Send the property that is changed so that you can update you context if needed.
        /// </summary>
        /// <param name="param">The propery that was changed.</param>
        /// <param name="context">The sentence context.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            if (context.HasLiveDescriptor)
            {
                if (param.Property.Name == "ItemIndex")
                {
                    RadToolBarItem item = ControlElement.As<RadToolBarItem>();
                    // The step is retargeted only when the chosen index differs from the current
                    // one and the current item does not report -1.
                    if (item.Index != -1 && item.Index != (int)context.Params["ItemIndex"].Value)
                    {
                        UpdateElement((int)context.Params["ItemIndex"].Value);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the sentence context was loaded in memory.
        /// </summary>
        /// <param name="context">The sentence context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // This runs only while ItemIndex is unset, so a saved or edited index is never
            // overwritten. The three parameters are seeded from the live item and the current
            // fields.
            if (context.HasLiveDescriptor && !context.Params["ItemIndex"].IsSet)
            {
                RadToolBarItem item = ControlElement.As<RadToolBarItem>();
                context.Params["ItemIndex"].Value = item.Index;
                context.Params["IsOrIsNot"].Value = IsOrIsNot;
                context.Params["ItemState"].Value = ItemState;
            }
        }
    }
}

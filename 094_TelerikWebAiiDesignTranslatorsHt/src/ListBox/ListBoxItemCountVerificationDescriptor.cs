using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// Verification Descriptor for count the RadListBox items (All,Checked,Selected).
    /// </summary>
    [System.Serializable]
    [ArtOfTest.Common.Design.Extensibility.Sentence("ListBox item count", "Verify {ItemType}item count{CompareType}{ItemCount}")]
    [DataContract(Name = "ListBoxItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class ListBoxItemCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        /// <summary>
        /// The expected count; which items are counted depends on the item type.
        /// </summary>
        int count;
        ListBoxItemType type;

        /// <summary>
        /// Constructor
        /// </summary>
        public ListBoxItemCountVerificationDescriptor()
        {
            // The parameterless constructor also registers the type, because sentence creation
            // builds the descriptor through it.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBox));
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ListBoxItemCountVerificationDescriptor"/>.
        /// </summary>
        public ListBoxItemCountVerificationDescriptor(Element list, int count, ListBoxItemType type)
            : base(list)
        {
            this.count = count;
            this.type = type;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBox));
        }

       
        /// <summary>
        /// Get or set the RadListBox item count.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("Item count?", IsExtractedValue = true)]
        [Description("The ListBox item count.")]
        [DataDriven]
        [DataMember(Name = "ItemCount")]
        public int ItemCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ItemCount");
            }
        }

        /// <summary>
        /// Get or set the RadListBox item type.
        /// </summary>
        [Category("Behavior")]
        [SentenceParam("type?", IsExtractedValue = true)]
        [Description("The ListBox item type.")]
        [DataMember]
        public ListBoxItemType ItemType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// Get the sentence description.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' item count", ItemType);
                }
                else
                {
                    return string.Format("'{0}' item count '{1}' '{2}'.", ItemType, CompareType, ItemCount);
                }
            }
        }

        /// <summary>
        /// Get the failure message.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' item count '{2}' verification failed", "RadListBox", ItemType, CompareType);
            }
        }

        /// <summary>
        /// Extract the RadListBox item count
        /// </summary>
        /// <param name="targetHost"></param>
        /// <param name="dataStore"></param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            //Find the RadListBox
            RadListBox listBox = ControlElement.As<RadListBox>();
            // An item type outside the three cases leaves the count at zero.
            int count = 0;
            /// Determine the ListBox action
            switch (ItemType)
            {
                /// Get the ListBox item count
                case ListBoxItemType.All:
                    count = listBox.Items.Count;
                    break;
                /// Get the selected listbox item count
                case ListBoxItemType.Selected:
                    count = listBox.SelectedItems.Count;
                    break;
                /// Get the checked listbox item count
                case ListBoxItemType.Checked:
                    count = listBox.CheckedItems.Count;
                    break;
            }

            // Add count into the store.
            dataStore.Add("ItemCount", count);
        }

        /// <summary>
        /// Generate the verification result.
        /// </summary>
        /// <param name="dataStore"></param>
        /// <returns></returns>
        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Get the RadListBox count
            int count = dataStore.GetValue<int>("ItemCount");

            // Get the expected listbox count
            int expected = BindData<int>("ItemCount");

            // Genrate the verification result.
            return GenerateVerificationResult(count, expected);
        }

        /// <summary>
        /// Get the VerificationSentence quicktask action
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ListBoxItemCountQuickTask(), new ListBoxSelectedItemCount(), new ListBoxCheckedItemCount() };
        }

        /// <summary>
        /// Generate the code.
        /// </summary>
        public override void ToCode()
        {
            string methodPath = string.Empty;
            /// Determine the code action.
            switch (ItemType)
            {
                case ListBoxItemType.All:
                    methodPath = "Items.Count";
                    break;
                case ListBoxItemType.Selected:
                    methodPath = "SelectedItems.Count";
                    break;
                case ListBoxItemType.Checked:
                    methodPath = "CheckedItems.Count";
                    break;
            }
            // The method path follows the item type; an unhandled type leaves it empty and
            // produces a call path with no member.
            ToCode(typeof(RadListBox), methodPath, "ItemCount", true);
        }

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Get the extended editor info.
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore valueStore)
        {
            RadListBox listBox = ControlElement.As<RadListBox>();

            // The list include the itemCount, selectedItems count, checkedItem count.
            List<int> counts = new List<int>();

            // The order All, Selected, Checked must match the order of the three quick tasks and
            // the item type values.
            counts.Add(listBox.Items.Count);
            counts.Add(listBox.SelectedItems.Count);
            counts.Add(listBox.CheckedItems.Count);

            valueStore.Add("ItemCount", counts);
        }

        /// <summary>
        /// When parameter has changed, generate the new Paramater's Value.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="context"></param>
        public void OnParameterChanged(ArtOfTest.Common.Design.Extensibility.SentenceParam param, Sentence context)
        {
            // Without a live descriptor there is no page to read, so the parameters are left as
            // they were.
            if (context.HasLiveDescriptor)
            {
                RadListBox listBox = ControlElement.As<RadListBox>();

                int count = 0;
                // Add the listboxItem count into Param's value.
                if (param.Property.Name == "ItemType")
                {
                    // Compared as text, so the cases must match the ListBoxItemType member names
                    // exactly.
                    switch (param.Value.ToString())
                    {
                        case "Selected":
                            count = listBox.SelectedItems.Count;
                            break;
                        case "Checked":
                            count = listBox.CheckedItems.Count;
                            break;
                        case "All":
                            count = listBox.Items.Count;
                            break;
                        default:
                            break;
                    }
                    // Both parameters are set together so the sentence shows the fresh count with
                    // the current comparison.
                    context.Params["ItemCount"].Value = count;
                    context.Params["CompareType"].Value = CompareType;
                }
            }
        }

        /// <summary>
        /// Sentence Load event.
        /// </summary>
        /// <param name="context"></param>
        public void OnSentenceLoad(ArtOfTest.Common.Design.Extensibility.Sentence context)
        {
            // No UI is needed as the ListBoxItemCountVerificationDescriptor class will list out all the count
            //that are going to be verified.
        }
        #endregion
    }
}

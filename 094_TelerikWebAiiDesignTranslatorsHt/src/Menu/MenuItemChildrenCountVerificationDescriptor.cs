/*
 * Checks how many child items a RadMenuItem has against an expected count, using the comparison
 * chosen in CompareType. ExtractData reads Items.Count from the live item and stores it under
 * "ItemCount". Verify reads that stored value back and gets the expected count from the ItemCount
 * property through BindData. Both values then go to the base comparison. ItemText is only a label
 * for Description and FailureMessage.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "MenuItemChildrenCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuItemChildrenCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        //Internal fields
        private int count;
        /// <summary>
        /// Label only: ExtractData and Verify never read it.
        /// </summary>
        private string itemText;

        /// <summary>
        /// Leaves the count at 0 and the text null, and registers no control type.
        /// </summary>
        public MenuItemChildrenCountVerificationDescriptor()
        {
        }


        /// <summary>
        /// The count seen at recording time becomes the expected value. RadMenuItem is registered
        /// under ControlName, as in the other item descriptors.
        /// </summary>
        public MenuItemChildrenCountVerificationDescriptor(Element node, int count, string text) : base("RadMenuItem", node)
        {
            this.count = count;
            this.itemText = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItem));
        }

        [Category("Behavior")]
        [Description("The item text.")]
        [ReadOnly(true)]
        [DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "ItemText")]
        public string ItemText
        {
            get { return itemText; }
            set { itemText = value; OnPropertyChanged("ItemText"); }
        }

        /// <summary>
        /// Exposed as the sentence's "count" parameter and marked DataDriven, so it is the value
        /// Verify binds through BindData.
        /// </summary>
        [SentenceParam("count", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("The child item count.")]
        [DataDriven]
        [System.Runtime.Serialization.DataMember(Name = "ItemCount")]
        public int ItemCount
        {
            get { return count; }
            set { count = value; OnPropertyChanged("ItemCount"); }
        }

        protected override string Description
        {
            get
            {
                //if we are rendering the descriptor as an extraction step ("AutomationDescriptorType.Extraction")
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // The extraction form names only what is read, without the comparison or the
                    // expected count.
                    return String.Format("'{0}' children count",  ItemText);
                }
                else
                {
                    // Example: ItemText "File" and ItemCount 3 give "'File' children count
                    // '<CompareType>' '3'."
                    return String.Format("'{0}' children count '{1}' '{2}'.", ItemText, this.CompareType, ItemCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return String.Format("{0}: '{1}' children count '{2}' verification failed", ItemText, this.CompareType, ItemCount);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The "ItemCount" key here must match the key Verify reads.
            int itemCount = ControlElement.As<RadMenuItem>().Items.Count;
            dataStore.Add("ItemCount", itemCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int controlValue = dataStore.GetValue<int>("ItemCount");
            // The expected count comes through BindData for the ItemCount property, not straight
            // from the count field.
            int appValue = this.BindData<int>("ItemCount");
            return base.GenerateVerificationResult(controlValue, appValue);
        }

        public override void ToCode()
        {
            // The generated code reads the Items.Count path of RadMenuItem and compares it with
            // the ItemCount property.
            ToCode(typeof(RadMenuItem), "Items.Count", "ItemCount", true);
        }

        /// <summary>
        /// Offers the MenuItemChildrenCount quick task for this check.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]{ new MenuItemChildrenCount()};
        }
    }
}

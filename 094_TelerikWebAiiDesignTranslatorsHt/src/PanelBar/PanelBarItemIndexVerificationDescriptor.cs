/*
 * Builds a verification step that checks a panel bar item's position. The three-argument
 * constructor records the item's text and expected index. ExtractData reads the live item's Index
 * and stores it under "ItemIndex". Verify compares that stored value with the bound expected index
 * through the base number comparison. The text appears only in descriptions and failure messages.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    [Serializable]
    [DataContract(Name = "PanelBarItemIndexVerificationDescriptor", Namespace =
      "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadPanelBar")]
    public class PanelBarItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        public PanelBarItemIndexVerificationDescriptor()
        {
        }

        /// <summary>
        /// item is the panel bar item element; index is the expected position and text is kept as a
        /// label.
        /// </summary>
        public PanelBarItemIndexVerificationDescriptor(Element item, int index, string text)
            : base("RadPanelBarItem", item)
        {
            this.index = index;
            this.text = text;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        private int index;
        private string text;

        /// <summary>
        /// Read-only in the property grid; it labels the step and takes no part in the comparison.
        /// </summary>
        [Description("Get or set the item Text to validate.")]
        [DataDriven]
        [ReadOnly(true)]
        [DataMember(Name = "ItemText")]
        [Category("Behavior")]
        public string ItemText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("ItemText");
            }
        }

        /// <summary>
        /// Expected position; the sentence editor treats it as a value taken from the live item.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the item index to validate.")]
        [SentenceParam("index", IsExtractedValue=true)]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get
            {
                // The extraction text names only the item, e.g. "item 'Files' index"; a
                // verification adds the comparison and the expected index.
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("item '{0}' index", ItemText);

                return String.Format("item '{0}' index '{1}' '{2}' ",
                    ItemText, CompareType, ItemIndex);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: '{1}' index '{2}' verification failed",
                                                "RadPanelBar", ItemText, CompareType); }
        }

        #region Sentence API

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Uses whatever Index the RadPanelBarItem control reports; no offset is applied here.
            int index = ControlElement.As<RadPanelBarItem>().Index;
            dataStore.Add("ItemIndex", index);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Must find the value ExtractData stored under the same "ItemIndex" key; BindData
            // supplies the expected index.
            int actualIndex = dataStore.GetValue<int>("ItemIndex");

            int expectedIndex = BindData<int>("ItemIndex");

            return GenerateVerificationResult(actualIndex, expectedIndex);
        }

        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemIndexQuickTask() };
        }

        public override void ToCode()
        {
            // Generated code reads Index from a RadPanelBarItem and compares it with ItemIndex.
            ToCode(typeof(RadPanelBarItem), "Index", "ItemIndex");
        }
    }
}

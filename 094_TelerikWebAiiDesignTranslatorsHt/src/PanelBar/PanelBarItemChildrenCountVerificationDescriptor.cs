/*
 * Builds a verification step that checks how many child items a panel bar item has. The
 * three-argument constructor records the expected count and the item's text. At run time,
 * ExtractData reads the live item's Items.Count into the value store under "ItemCount". Verify
 * then takes that value back out and compares it with the bound expected count through the base
 * number comparison. The text only feeds descriptions and failure messages, so ExtractData must
 * run before Verify, and both must use the same "ItemCount" key.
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
    [DataContract(Name = "PanelBarItemChildrenCountVerificationDescriptor", Namespace =
      "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadPanelBar")]
    public class PanelBarItemChildrenCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Parameterless form for serialization; it registers no target control type, which only
        /// the three-argument constructor does.
        /// </summary>
        public PanelBarItemChildrenCountVerificationDescriptor()
        {
        }

        /// <summary>
        /// node is the panel bar item element; the base receives it with the control name
        /// "RadPanelBarItem".
        /// </summary>
        public PanelBarItemChildrenCountVerificationDescriptor(Element node, int count, string text)
            : base("RadPanelBarItem", node)
        {
            this.count = count;
            this.itemText = text;
            // Maps ControlName to RadPanelBarItem, so ControlElement.As<RadPanelBarItem>() in
            // ExtractData matches the registered type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        private int count;
        private string itemText;

		[DataDriven]
        [DataMember(Name = "text")]
        [Description("Get or set the text to validate.")]
        [ReadOnly(true)]
        [Category("Behavior")]
        public string Text
        {
            get { return itemText; }
            set
            {
                itemText = value;
                OnPropertyChanged("Text");
            }
        }

        [DataMember(Name = "ItemCount")]
        [Description("Get or set the child item count.")]
        [DataDriven]
        [SentenceParam("count", IsExtractedValue = true)]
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

        /// <summary>
        /// An extraction step shows only what is read; a verification also shows the comparison and
        /// expected value, e.g. Text "Files" and ItemCount 4 give "'Files' item count
        /// '&lt;CompareType&gt;' '4'."
        /// </summary>
        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return String.Format("'{0}' item count", Text);

                return String.Format("'{0}' item count '{1}' '{2}'.", Text, CompareType, ItemCount);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: '{1}' children count '{2}' verification failed",
                                                "RadPanelBarItem", itemText, CompareType); }
        }

        #region Sentence API

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            // Counts the entries in the live item's Items collection; the value store carries it
            // to Verify.
            int itemCount = ControlElement.As<RadPanelBarItem>().Items.Count;

            dataStore.Add("ItemCount", itemCount);
        }

        /// <summary>
        /// actualCount is what ExtractData stored, and the expected count comes from BindData on
        /// ItemCount, so a data-driven value can replace the recorded one.
        /// </summary>
        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            int actualCount = dataStore.GetValue<int>("ItemCount");

            int expectedCount = BindData<int>("ItemCount");

            return GenerateVerificationResult(actualCount, expectedCount);
        }

        public override void ToCode()
        {
            // Generated code reads Items.Count from a RadPanelBarItem and compares it with the
            // ItemCount value.
            ToCode(typeof(RadPanelBarItem), "Items.Count", "ItemCount", true);
        }

        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new PanelBarItemChildrenCount() };
        }
    }
}

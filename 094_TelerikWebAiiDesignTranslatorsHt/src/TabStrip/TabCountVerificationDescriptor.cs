/*
 * Verifies the number of tabs in a tab strip, counting either all tabs or only the root tabs as
 * TabType chooses. ExtractData counts the live strip and stores the number under "TabCount".
 * Verify compares that number with the bound expected count, and ToCode emits the matching
 * AllTabs.Count or RootTabs.Count expression. As a sentence step it also feeds the editor:
 * GetExtendedEditorInfo supplies both live counts, and OnParameterChanged refills the count when
 * TabType changes. The All and Root cases must stay in step across ExtractData, ToCode and
 * OnParameterChanged.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// The braced names in the template match TabType, TabCount and the base's CompareType.
    /// OnParameterChanged uses the same names as parameter keys.
    /// </summary>
    [Sentence("Tab Count", "Verify {TabType}{CompareType}{TabCount}")]
    [DataContract(Name = "TabsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadTabStrip")]
    [Serializable]
    public class TabCountVerificationDescriptor : NumberComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields

        /// <summary>
        /// This is the expected count. Whether it means all tabs or root tabs depends on the type
        /// field.
        /// </summary>
        private int count;
        private TabType type;

        #endregion

        #region Constructors

        /// <summary>
        /// Unlike the other descriptors in this folder, the parameterless constructor also
        /// registers RadTabStrip as the target type, so a descriptor built from a sentence targets
        /// a strip.
        /// </summary>
        public TabCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabStrip));
        }

        public TabCountVerificationDescriptor(Element tabStripElement, int count, TabType type)
            : base(tabStripElement)
        {
            this.count = count;
            this.type = type;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadTabStrip));
        }

        #endregion

        #region Properties

        [Category("Behavior")]
        [DataMember(Name = "TabCount")]
        [SentenceParam("Tab count?", IsExtractedValue = true)]
        [Description("Get or set the tab count of the TabStrip.")]
        [DataDriven]
        public int TabCount
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
                OnPropertyChanged("TabCount");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "TabType")]
        [SentenceParam("type?", IsExtractedValue = true)]
        [Description("The type of tab.")]
        [DataDriven]
        public TabType TabType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                OnPropertyChanged("TabType");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step only names the tab type, such as "'Root' tab count". A
                    // verification step adds the comparison and the expected count.
                    return String.Format("'{0}' tab count", TabType);
                }
                else
                {
                    return String.Format("'{0}' tab count '{1}' '{2}'.",
                                         TabType, CompareType, TabCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: '{1}' tab count '{2}' verification failed", "RadTabStrip", TabType, CompareType); }
        }

        #endregion

        #region Methods

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadTabStrip tabStrip = ControlElement.As<RadTabStrip>();
            // A TabType other than All or Root matches no case and leaves the count at 0.
            int count = 0;

            switch (TabType)
            {
                case TabType.All:
                    count = tabStrip.AllTabs.Count;
                    break;
                case TabType.Root:
                    count = tabStrip.RootTabs.Count;
                    break;
            }
            // The same "TabCount" key is read back in Verify. The key does not depend on TabType.
            dataStore.Add("TabCount", count);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actual = dataStore.GetValue<int>("TabCount");
            // The expected value comes through BindData under the TabCount property name.
            int expected = this.BindData<int>("TabCount");

            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // As in ExtractData, a TabType outside the two cases leaves the member path empty.
            string tabMethod = String.Empty;

            switch (TabType)
            {
                case TabType.All:
                    tabMethod = "AllTabs.Count";
                    break;
                case TabType.Root:
                    tabMethod = "RootTabs.Count";
                    break;
            }
            // The member path depends on TabType. With TabType.Root, for example, the generated
            // code reads RootTabs.Count and compares it with TabCount.
            ToCode(typeof(RadTabStrip), tabMethod, "TabCount", true);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Root tabs come first and all tabs second. Each quick task captures its own kind of
            // count.
            return new IQuickTask[] 
            {
                new RootTabCountQuickTask(),
                new AllTabCountQuickTask(),
            };
        }
        
        /// <summary>
        /// Supplies the editor with both live counts under "ItemCount" in a fixed order, all tabs
        /// first and then root tabs. For example, counts of 8 and 2 are stored as [8, 2].
        /// </summary>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
            RadTabStrip tabStrip = ControlElement.As<RadTabStrip>();

            List<int> counts = new List<int>();
            counts.Add(tabStrip.AllTabs.Count);
            counts.Add(tabStrip.RootTabs.Count);

            valueStore.Add("ItemCount", counts);
        }
        
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
            // Only reacts when a live descriptor is attached, because it reads the actual strip to
            // refresh the count.
            if (context.HasLiveDescriptor)
            {
                RadTabStrip tabStrip = ControlElement.As<RadTabStrip>();

                int count = 0;

                if (param.Property.Name == "TabType")
                {
                    // The new value is compared in its string form, so it has to match the enum
                    // names All and Root exactly. Any other value writes 0.
                    switch (param.Value.ToString())
                    {
                        case "All":
                            count = tabStrip.AllTabs.Count;
                            break;
                        case "Root":
                            count = tabStrip.RootTabs.Count;
                            break;
                    }

                    // Changing TabType overwrites any count typed earlier with the live count for
                    // the new type.
                    context.Params["TabCount"].Value = count;
                    // The current CompareType is written back into the sentence together with the
                    // refreshed count.
                    context.Params["CompareType"].Value = CompareType;
                }
            }
        }

        /// <summary>
        /// Nothing happens when the sentence loads. The method exists to complete
        /// IExtendedParamEditorInfo.
        /// </summary>
        public void OnSentenceLoad(Sentence context)
        {
        }

        #endregion
    }
}

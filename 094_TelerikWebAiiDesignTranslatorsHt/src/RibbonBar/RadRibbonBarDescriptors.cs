/*
 * Defines four verification steps for a ribbon bar: an item's image URL, the tab count, the group
 * count of one tab, and whether a tab is selected. Each one follows the same cycle. A constructor
 * stores the expected value taken from a live element. ExtractData reads the actual value from
 * ControlElement into the DescriptorValueStore under a fixed key. Verify reads that key back, gets
 * the expected value through BindData on the property of the same name, and passes both to the
 * base GenerateVerificationResult. The key strings in ExtractData and Verify must match each other
 * and the property name, or the comparison reads the wrong entry.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;

using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    /// <summary>
    /// The DataContract Name and Namespace set the serialized contract identity, so changing either
    /// changes the form in which stored steps are written and read.
    /// </summary>
    [DataContract(Name="ItemImageUrlVerificationDescriptor", Namespace="http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class RibbonBarItemImageUrlVerificationDescriptor : Telerik.WebAii.Design.Translators.Html.Common.StringComparerVerificationDescriptor
    {
        string url;
        /// <summary>
        /// The index, parent indices and item type are only shown in Description and
        /// FailureMessage. Verify compares the URL alone, and ExtractData finds the item through
        /// ControlElement, not through these indices.
        /// </summary>
        int index;
        ItemImageUrlVariants imageState;
        int parentItemIndex;
        int groupIndex;
        int tabIndex;
        RadRibbonBarItemType type;

        /// <summary>
        /// This parameterless constructor leaves every field at its default, but it still registers
        /// the same ControlName-to-RadRibbonBarItem mapping as the full constructor.
        /// </summary>
        public RibbonBarItemImageUrlVerificationDescriptor()
            : base("RadRibbonBarItem")
        {
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBarItem));
        }

        /// <summary>
        /// The item image quick tasks call this constructor. They pass 0 as parentItemIndex when
        /// the item has no parent item, because they leave their own field at its int default.
        /// </summary>
        public RibbonBarItemImageUrlVerificationDescriptor(Element Item, 
            ItemImageUrlVariants state,
            int index, RadRibbonBarItemType type, 
            int parentItemIndex, int parentGroupIndex, int parentTabIndex, string url) : 
                base("RadRibbonBarItem", Item)
        {
            this.imageState = state;
            this.index= index;
            this.url = url;
            this.parentItemIndex = parentItemIndex;
            this.groupIndex = parentGroupIndex;
            this.tabIndex = parentTabIndex;
            this.type = type;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBarItem));
        }

        /// <summary>
        /// ImageUrl holds the expected URL. Its name is also the key that BindData and the data
        /// store use in Verify and ExtractData.
        /// </summary>
        [SentenceParamAttribute("ImageUrl", IsExtractedValue = true)]
        [Description("Item image url")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember]
        public string ImageUrl
        {
            get
            {
                return url;
            }
            set
            {
                url = value;
                // The name passed to OnPropertyChanged must equal the property name so that bound
                // editors refresh. The same pattern appears in every setter below.
                OnPropertyChanged("ImageUrl");
            }
        }

        [SentenceParamAttribute("Index", IsExtractedValue = true)]
        [Description("Item index")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember]
        public int Index
        {
            get
            {
                return index;
            }
            set
            {
                index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// Selects which of the four item image addresses ExtractData reads and ToCode checks, so
        /// changing it changes what is compared.
        /// </summary>
        [Description("The image url variants.")]
        [Category("Behavior")]
        [DataMember(Name="ImageUrlState")]
        public ItemImageUrlVariants ImageUrlState
        {
            get { return imageState; }
            set
            {
                imageState = value;
                OnPropertyChanged("ImageUrlState");
            }
        }

        [Description("Get or set the parent item index to validate.")]
        [Category("Behavior")]
        [DataMember(Name="ParentItemIndex")]
        [DataDriven]
        public int ParentItemIndex
        {
            get { return parentItemIndex; }
            set
            {
                parentItemIndex = value;
                OnPropertyChanged("ParentItemIndex");
            }
        }

        [Description("Get or set the parent group index to validate.")]
        [Category("Behavior")]
        [DataMember(Name = "ParentGroupIndex")]
        [DataDriven]
        public int ParentGroupIndex
        {
            get { return groupIndex; }
            set
            {
                groupIndex = value;
                OnPropertyChanged("ParentGroupIndex");
            }
        }

        [Description("Get or set the parent tab index to validate.")]
        [Category("Behavior")]
        [DataMember(Name = "ParentTabIndex")]
        [DataDriven]
        public int ParentTabIndex
        {
            get { return tabIndex; }
            set
            {
                tabIndex = value;
                OnPropertyChanged("ParentTabIndex");
            }
        }

        [Description("Get or set the item type to validate.")]
        [Category("Behavior")]
        [DataMember(Name = "ItemType")]
        [DataDriven]
        public RadRibbonBarItemType ItemType
        {
            get { return type; }
            set
            {
                type = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// A Verification step gets a short label. Otherwise a Button item also shows its parent
        /// item index, and the other item types leave it out. For tab 1, group 2, parent item 0,
        /// index 3 and state ImageUrl, the Button text starts "tab '1'-&gt; group'2'-&gt; item '0'
        /// button '3' 'ImageUrl'", followed by the compare type and the URL.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return string.Format("'{0}' image URL", Index);
                }
                else if (ItemType == RadRibbonBarItemType.Button)
                {
                    return string.Format("tab '{0}'-> group'{1}'-> item '{2}' {3} '{4}' '{5}' {6} {7}",
                        ParentTabIndex, ParentGroupIndex, parentItemIndex, ItemType.ToString().ToLower(), Index, ImageUrlState.ToString(), CompareType, ImageUrl);

                }
                else
                {
                    return string.Format("tab '{0}'-> group'{1}'-> {2}  '{3}' '{4}' {5} {6}",
                        ParentTabIndex, ParentGroupIndex, ItemType.ToString().ToLower(), Index, ImageUrlState.ToString(), CompareType, ImageUrl);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RibbonBarItem '{0}' image url state '{1}' verification failed", Index, ImageUrlState);
            }
        }

        /// <summary>
        /// The switch reads only the control property that matches ImageUrlState, so the step
        /// compares the same image variant the quick task captured. A state outside the four cases
        /// leaves url at its initial value.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadRibbonBarItem item = this.ControlElement.As<RadRibbonBarItem>();
            string url = "";
            switch (this.ImageUrlState)
            {
                case ItemImageUrlVariants.ImageUrl:
                    url = item.ImageUrl;
                    break;
                case ItemImageUrlVariants.ImageUrlLarge:
                    url = item.ImageUrlLarge;
                    break;
                case ItemImageUrlVariants.DisabledImageUrl:
                    url = item.DisabledImageUrl;
                    break;
                case ItemImageUrlVariants.DisabledImageUrlLarge:
                    url = item.DisabledImageUrlLarge;
                    break;
            }
            // Verify looks this value up under the same "ImageUrl" key.
            dataStore.Add("ImageUrl", url);
        }

        /// <summary>
        /// The actual URL comes from the store filled by ExtractData, and the expected URL comes
        /// from BindData on ImageUrl. The string comparer base class decides how they are matched.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actualUrl = dataStore.GetValue<string>("ImageUrl");
            string expectedUrl = this.BindData<string>("ImageUrl");

            return this.GenerateVerificationResult(actualUrl, expectedUrl);
        }

        /// <summary>
        /// Returns one quick task per image variant, so the recorder can offer each URL property of
        /// the item as its own step.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemImageUrlQuickTask(),
                new ItemImageUrlLargeQuickTask(),
                new ItemDisabledImageUrlQuickTask(),
                new ItemIDisabledmageUrlLargeQuickTask()};
        }

        /// <summary>
        /// Emits a check of the item property named after ImageUrlState, the one ExtractData reads.
        /// </summary>
        public override void ToCode()
        {
            // As in the count descriptors below, where TabsCount pairs with TabCount, the second
            // argument names the control member and the third the descriptor property that holds
            // the expected value.
            this.ToCode(typeof(RadRibbonBarItem), this.ImageUrlState.ToString(), "ImageUrl");
        }
    }

    /// <summary>
    /// Checks the number of tabs on the whole ribbon bar against TabCount, using the comparison set
    /// by CompareType in the number comparer base class.
    /// </summary>
    [DataContract(Name = "RibbonBarTabCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class RibbonBarTabCountVerificationDescriptor : Telerik.WebAii.Design.Translators.Html.Common.NumberComparerVerificationDescriptor
    {
        int count;
        /// <summary>
        /// Unlike the full constructor, this one calls base() with no control name and adds no
        /// control type mapping. The count starts at 0.
        /// </summary>
        public RibbonBarTabCountVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// The ribbon bar element is the target, and count is the tab count seen when the step was
        /// created.
        /// </summary>
        public RibbonBarTabCountVerificationDescriptor(Element ribbonBar, int count)
            : base("RadRibbonBar", ribbonBar)
        {
            this.count = count;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBar));
        }

        /// <summary>
        /// TabCount is the expected value, and its name is the key that both ExtractData and Verify
        /// use.
        /// </summary>
        [SentenceParamAttribute("count", IsExtractedValue = true)]
        [Description("The RibbonBar tab count.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "TabCount")]
        public int TabCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("TabCount");
            }
        }

        /// <summary>
        /// Outside a Verification step, the text shows the compare type and then the count, for
        /// example "tab count '&lt;compare type&gt;' '5'." for five tabs.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return "tab count";
                }
                else
                {
                    return string.Format("tab count '{0}' '{1}'.",
                        CompareType, TabCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadRibbonBar: tab count '{0}' verification failed",
                    CompareType);
            }
        }
        /// <summary>
        /// The control member is TabsCount, but the value is stored under "TabCount", the key
        /// Verify reads.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            int actualTabCount = this.ControlElement.As<RadRibbonBar>().TabsCount;
            dataStore.Add("TabCount", actualTabCount);
        }

        /// <summary>
        /// The expected value is bound through the TabCount property, so a data-driven value
        /// replaces the recorded count.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualTabCount = dataStore.GetValue<int>("TabCount");
            int expectedTabCount = this.BindData<int>("TabCount");

            return this.GenerateVerificationResult(actualTabCount, expectedTabCount);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonBarTabCountQuickTask() };
        }

        public override void ToCode()
        {
            this.ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBar), "TabsCount","TabCount", true);            
        }
    }

    /// <summary>
    /// Checks how many groups one ribbon bar tab contains. The tab element itself is the target.
    /// </summary>
    [DataContract(Name = "RibbonBarTabGroupCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class RibbonBarTabGroupCountVerificationDescriptor : Telerik.WebAii.Design.Translators.Html.Common.NumberComparerVerificationDescriptor
    {
        int count;
        int index;
        public RibbonBarTabGroupCountVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// count is the group count at creation time. index is kept only for the description text.
        /// </summary>
        public RibbonBarTabGroupCountVerificationDescriptor(Element ribbonBarTab, int count, int index)
            : base("RibbonBarTab", ribbonBarTab)
        {
            this.count = count;
            this.index = index;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBarTab));
        }

        [SentenceParamAttribute("count", IsExtractedValue = true)]
        [Description("The RibbonBar tab group count.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "GroupCount")]
        public int GroupCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("GroupCount");
            }
        }

        /// <summary>
        /// TabIndex appears only in Description. ExtractData reads the group count from
        /// ControlElement, not by looking the tab up through this index.
        /// </summary>
        [Description("The RibbonBar tab index.")]
        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "TabIndex")]
        public int TabIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("TabIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return "group count";
                }
                else
                {
                    // For tab 2 holding three groups, this gives "tab'2' group count '<compare
                    // type>' '3'.".
                    return string.Format("tab'{0}' group count '{1}' '{2}'.",
                        TabIndex, CompareType, GroupCount);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadRibbonBarTab: group count '{0}' verification failed",
                    CompareType);
            }
        }
        /// <summary>
        /// The value is stored under "GroupCount", the key that Verify and BindData use.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            int actualGroupCount = this.ControlElement.As<RadRibbonBarTab>().GroupCount;
            dataStore.Add("GroupCount", actualGroupCount);
        }

        /// <summary>
        /// The actual count from ExtractData is compared with the bound GroupCount value according
        /// to CompareType.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            int actualGroupCount = dataStore.GetValue<int>("GroupCount");
            int expectedGroupCount = this.BindData<int>("GroupCount");

            return this.GenerateVerificationResult(actualGroupCount, expectedGroupCount);
        }
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonBarTabGroupCountQuickTask() };
        }

        public override void ToCode()
        {
            this.ToCode(typeof(Telerik.WebAii.Controls.Html.RadRibbonBarTab), "GroupCount", "GroupCount", true);            
        }
    }

    /// <summary>
    /// Checks whether one ribbon bar tab is selected. The expected state is kept as Is or IsNot,
    /// not as a bool.
    /// </summary>
    [DataContract(Name = "RibbonBarTabSelectedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    [Serializable]
    public class RibbonBarTabSelectedVerificationDescriptor : Telerik.WebAii.Design.Translators.Html.Common.IsOrIsNotVerificationDescriptor
    {
        string tabText;

        public RibbonBarTabSelectedVerificationDescriptor()
            : base()
        {
        }

        /// <summary>
        /// A value of true maps to Is and false maps to IsNot. The text is kept only for the
        /// description.
        /// </summary>
        public RibbonBarTabSelectedVerificationDescriptor(Element ribbonBarTab, string text, bool value)
            : base("RibbonBarTab", ribbonBarTab)
        {
            tabText=text;
            IsOrIsNot= value ? SimpleBooleanLogic.Is:SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadRibbonBarTab));
        }

        /// <summary>
        /// Text is shown in Description only and plays no part in the comparison.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the text to validate.")]
        [DataDriven]
        [DataMember(Name="Text")]
        public string Text
        {
            get { return tabText; }
            set 
            {
                tabText = value;
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Verification)
                {
                    return "selection";
                }
                else
                {
                    return string.Format("'{0}' {1} selected",
                        Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" :"is not");
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("RadRibbonBarTab: selected tab verification failed");
            }
        }

        /// <summary>
        /// IsSelected is read from the tab wrapper and stored under "TabSelected" for Verify.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            bool actualResult = this.ControlElement.As<RadRibbonBarTab>().IsSelected;
            dataStore.Add("TabSelected", actualResult);
        }

        /// <summary>
        /// The expected value is true only for Is. A step recorded with value false holds IsNot,
        /// expects false, and is compared with the tab's IsSelected flag stored by ExtractData.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expectedResult = (IsOrIsNot == SimpleBooleanLogic.Is);
            bool actualValue = dataStore.GetValue<bool>("TabSelected");

            return this.GenerateVerificationResult(actualValue, expectedResult);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new RibbonBarTabSelectedQuickTask()};
        }

        public override void ToCode()
        {
            // Only the control member is given, with no descriptor property, because the expected
            // state comes from IsOrIsNot and not from a bound value.
            this.ToCode(typeof(RadRibbonBarTab), "IsSelected");            
        }
    }
}

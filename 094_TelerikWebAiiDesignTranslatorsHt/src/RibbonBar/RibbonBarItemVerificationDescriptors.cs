using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    /// <summary>
    /// Defines the descriptor for the RadRibbonBarItem.Enabled property (offered by ItemEnabledQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ItemEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class ItemEnabledVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields
        int index;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int groupIndex;
        int tabIndex;
        #endregion

        #region Constructor
        /// <summary>
        /// Creates a new instance of ItemEnabledVerificationDescriptor
        /// </summary>
        public ItemEnabledVerificationDescriptor(Element item, bool value, int index, RadRibbonBarItemType type, int parentItemIndex, int parentGroupIndex, int parentTabIndex)
            : base("RadRibbonBarItem", item)
        {
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            this.index = index;
            this.type = type;
            this.parentItemIndex = parentItemIndex;
            this.groupIndex = parentGroupIndex;
            this.tabIndex = parentTabIndex;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarItem));
        }

        /// <summary>
        /// Used when deserializing an instance of this class
        /// </summary>
        public ItemEnabledVerificationDescriptor() { }
        #endregion

        #region Properties
        [DataDriven]
        [DataMember(Name = "TabIndex"), Description("Get or set the tab index to validate.")]
        [Category("Behavior")]
        public int TabIndex
        {
            get { return tabIndex; }
            set { tabIndex = value; OnPropertyChanged("TabIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value; OnPropertyChanged("GroupIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "ParentItemIndex"), Description("Get or set the parent item index to validate.")]
        [Category("Behavior")]
        public int ParentItemIndex
        {
            get { return parentItemIndex; }
            set { parentItemIndex = value; OnPropertyChanged("ParentItemIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "Index"), Description("Get or set the item index to validate.")]
        [Category("Behavior")]
        public int Index
        {
            get { return index; }
            set { index = value; OnPropertyChanged("Index"); }
        }

        [DataDriven]
        [DataMember(Name = "ItemType"), Description("Get or set the item type to validate.")]
        [Category("Behavior")]
        public RadRibbonBarItemType ItemType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("ItemType"); }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("tab '{0}'->group '{1}' {2} '{3}' enabled state", TabIndex, GroupIndex, ItemType, Index);
                }
                return String.Format("tab '{0}'->group '{1}' {2} {3} {4} enabled", TabIndex, GroupIndex, ItemType, Index, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RadRibbonBarItem '{0}' enabled verification failed", Index); }
        }
        #endregion

        #region Snapshot and verification
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ItemEnabled", ControlElement.As<RadRibbonBarItem>().Enabled);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(dataStore.GetValue<bool>("ItemEnabled"), expected);
        }
        #endregion

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemEnabledQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBarItem), "Enabled");
        }
    }

    /// <summary>
    /// The opened state of a ribbon bar menu or split button: the shared part of MenuOpenedVerificationDescriptor
    /// and SplitButtonOpenedVerificationDescriptor, which read the Opened property of their own control type.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RibbonBarItemOpenedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public abstract class RibbonBarItemOpenedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        int index;
        RadRibbonBarItemType type;
        int groupIndex;
        int tabIndex;

        protected RibbonBarItemOpenedVerificationDescriptor(string target, Element item, bool value, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex)
            : base(target, item)
        {
            IsOrIsNot = (value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot);
            this.index = index;
            this.type = type;
            this.groupIndex = parentGroupIndex;
            this.tabIndex = parentTabIndex;
        }

        protected RibbonBarItemOpenedVerificationDescriptor() { }

        [DataDriven]
        [DataMember(Name = "TabIndex"), Description("Get or set the tab index to validate.")]
        [Category("Behavior")]
        public int TabIndex
        {
            get { return tabIndex; }
            set { tabIndex = value; OnPropertyChanged("TabIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value; OnPropertyChanged("GroupIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "ItemIndex"), Description("Get or set the item index to validate.")]
        [Category("Behavior")]
        public int ItemIndex
        {
            get { return index; }
            set { index = value; OnPropertyChanged("ItemIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "ItemType"), Description("Get or set the item type to validate.")]
        [Category("Behavior")]
        public RadRibbonBarItemType ItemType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("ItemType"); }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("tab '{0}'->group '{1}' {2} '{3}' opened state", TabIndex, GroupIndex, ItemType, ItemIndex);
                }
                return String.Format("tab '{0}'->group '{1}' {2} {3} {4} opened", TabIndex, GroupIndex, ItemType, ItemIndex, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0} '{1}' opened verification failed", ItemType, ItemIndex); }
        }

        /// <summary>
        /// The Opened state of the item, read from the page.
        /// </summary>
        protected abstract bool Opened { get; }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Opened", Opened);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = (IsOrIsNot == SimpleBooleanLogic.Is);
            return GenerateVerificationResult(dataStore.GetValue<bool>("Opened"), expected);
        }
    }

    /// <summary>
    /// Defines the descriptor for the RadRibbonBarMenu.Opened property (offered by MenuOpenedQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuOpenedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class MenuOpenedVerificationDescriptor : RibbonBarItemOpenedVerificationDescriptor
    {
        public MenuOpenedVerificationDescriptor(Element menu, bool value, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex)
            : base("RibbonBarMenu", menu, value, index, type, parentTabIndex, parentGroupIndex)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarMenu));
        }

        public MenuOpenedVerificationDescriptor() { }

        protected override bool Opened
        {
            get { return ControlElement.As<RadRibbonBarMenu>().Opened; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MenuOpenedQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBarMenu), "Opened");
        }
    }

    /// <summary>
    /// Defines the descriptor for the RadRibbonBarSplitButton.Opened property (offered by SplitButtonOpenedQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "SplitButtonOpenedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class SplitButtonOpenedVerificationDescriptor : RibbonBarItemOpenedVerificationDescriptor
    {
        public SplitButtonOpenedVerificationDescriptor(Element splitButton, bool value, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex)
            : base("RibbonBarSplitButton", splitButton, value, index, type, parentTabIndex, parentGroupIndex)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarSplitButton));
        }

        public SplitButtonOpenedVerificationDescriptor() { }

        protected override bool Opened
        {
            get { return ControlElement.As<RadRibbonBarSplitButton>().Opened; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SplitButtonOpenedQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBarSplitButton), "Opened");
        }
    }

    /// <summary>
    /// The item count of a ribbon bar menu or split button: the shared part of RibbonBarMenuItemsCountVerificationDescriptor
    /// and SplitButtonItemsCountVerificationDescriptor, which read the ItemCount property of their own control type.
    /// </summary>
    [Serializable]
    [DataContract(Name = "RibbonBarItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public abstract class RibbonBarItemsCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        int count;
        int index;
        RadRibbonBarItemType type;
        int groupIndex;
        int tabIndex;

        protected RibbonBarItemsCountVerificationDescriptor(string target, Element item, int count, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex)
            : base(target, item)
        {
            this.count = count;
            this.index = index;
            this.type = type;
            this.groupIndex = parentGroupIndex;
            this.tabIndex = parentTabIndex;
        }

        protected RibbonBarItemsCountVerificationDescriptor() { }

        [DataDriven]
        [SentenceParam(ParamName = "count?", IsExtractedValue = true), DataMember, Description("The item count.")]
        [Category("Behavior")]
        public int ItemCount
        {
            get { return count; }
            set { count = value; OnPropertyChanged("ItemCount"); }
        }

        [DataDriven]
        [DataMember(Name = "TabIndex"), Description("Get or set the tab index to validate.")]
        [Category("Behavior")]
        public int TabIndex
        {
            get { return tabIndex; }
            set { tabIndex = value; OnPropertyChanged("TabIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value; OnPropertyChanged("GroupIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "ItemIndex"), Description("Get or set the item index to validate.")]
        [Category("Behavior")]
        public int ItemIndex
        {
            get { return index; }
            set { index = value; OnPropertyChanged("ItemIndex"); }
        }

        [DataMember(Name = "ItemType"), Description("Get or set the item type to validate.")]
        [Category("Behavior")]
        public RadRibbonBarItemType ItemType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("ItemType"); }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("tab'{0}'->group'{1}' {2} '{3}' item count", TabIndex, GroupIndex, ItemType, ItemIndex);
                }
                return String.Format("tab'{0}'->group'{1}' {2} '{3}' item count '{4}' '{5}'.", TabIndex, GroupIndex, ItemType, ItemIndex, CompareType, ItemCount);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: '{1}' item count verification failed", ItemType, CompareType); }
        }

        /// <summary>
        /// The ItemCount of the item, read from the page.
        /// </summary>
        protected abstract int ActualItemCount { get; }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ItemCount", ActualItemCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("ItemCount"), BindData<int>("ItemCount"));
        }
    }

    /// <summary>
    /// Defines the descriptor for the RadRibbonBarMenu.ItemCount property (offered by MenuItemCountQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "RibbonBarMenuItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class RibbonBarMenuItemsCountVerificationDescriptor : RibbonBarItemsCountVerificationDescriptor
    {
        public RibbonBarMenuItemsCountVerificationDescriptor(Element menu, int count, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex)
            : base("RibbonBarMenu", menu, count, index, type, parentTabIndex, parentGroupIndex)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarMenu));
        }

        public RibbonBarMenuItemsCountVerificationDescriptor() { }

        protected override int ActualItemCount
        {
            get { return ControlElement.As<RadRibbonBarMenu>().ItemCount; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new MenuItemCountQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBarMenu), "ItemCount", "ItemCount");
        }
    }

    /// <summary>
    /// Defines the descriptor for the RadRibbonBarSplitButton.ItemCount property (offered by SplitButtonItemCountQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "SplitButtonItemsCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class SplitButtonItemsCountVerificationDescriptor : RibbonBarItemsCountVerificationDescriptor
    {
        public SplitButtonItemsCountVerificationDescriptor(Element splitButton, int count, int index, RadRibbonBarItemType type, int parentTabIndex, int parentGroupIndex)
            : base("RibbonBarSplitButton", splitButton, count, index, type, parentTabIndex, parentGroupIndex)
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarSplitButton));
        }

        public SplitButtonItemsCountVerificationDescriptor() { }

        protected override int ActualItemCount
        {
            get { return ControlElement.As<RadRibbonBarSplitButton>().ItemCount; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SplitButtonItemCountQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBarSplitButton), "ItemCount", "ItemCount");
        }
    }

    /// <summary>
    /// Defines the descriptor for the RadRibbonBarSplitButton.SelectedButtonIndex property (offered by
    /// SplitButtonSelectedIndexQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "SplitButtonSelectedIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadRibbonBar")]
    public class SplitButtonSelectedIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        int selectedIndex;
        int index;
        int groupIndex;
        int tabIndex;

        public SplitButtonSelectedIndexVerificationDescriptor(Element splitButton, int selectedIndex, int parentTabIndex, int parentGroupIndex, int index)
            : base("RibbonBarSplitButton", splitButton)
        {
            this.selectedIndex = selectedIndex;
            this.tabIndex = parentTabIndex;
            this.groupIndex = parentGroupIndex;
            this.index = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadRibbonBarSplitButton));
        }

        public SplitButtonSelectedIndexVerificationDescriptor() { }

        [DataDriven]
        [SentenceParam(ParamName = "index?", IsExtractedValue = true), DataMember, Description("The selected button index.")]
        [Category("Behavior")]
        public int SelectedButtonIndex
        {
            get { return selectedIndex; }
            set { selectedIndex = value; OnPropertyChanged("SelectedButtonIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "TabIndex"), Description("Get or set the tab index to validate.")]
        [Category("Behavior")]
        public int TabIndex
        {
            get { return tabIndex; }
            set { tabIndex = value; OnPropertyChanged("TabIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "GroupIndex"), Description("Get or set the group index to validate.")]
        [Category("Behavior")]
        public int GroupIndex
        {
            get { return groupIndex; }
            set { groupIndex = value; OnPropertyChanged("GroupIndex"); }
        }

        [DataDriven]
        [DataMember(Name = "ItemIndex"), Description("Get or set the split button index to validate.")]
        [Category("Behavior")]
        public int ItemIndex
        {
            get { return index; }
            set { index = value; OnPropertyChanged("ItemIndex"); }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("tab'{0}'->group'{1}' split button '{2}' selected button index", TabIndex, GroupIndex, ItemIndex);
                }
                return String.Format("tab'{0}'->group'{1}' split button '{2}' selected button index '{3}' '{4}'.", TabIndex, GroupIndex, ItemIndex, CompareType, SelectedButtonIndex);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("{0}: '{1}' selected button index verification failed", "RibbonBarSplitButton", CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("SelectedButtonIndex", ControlElement.As<RadRibbonBarSplitButton>().SelectedButtonIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("SelectedButtonIndex"), BindData<int>("SelectedButtonIndex"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new SplitButtonSelectedIndexQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadRibbonBarSplitButton), "SelectedButtonIndex", "SelectedButtonIndex");
        }
    }
}

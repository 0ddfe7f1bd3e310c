/*
 * Builds ribbon bar quick tasks, the ready-made steps offered for a selected element. Initialize
 * calls the base Initialize with a control name, converts ControlElement to the matching ribbon
 * bar wrapper, and copies its current state into fields. DisplayMessage shows those values, and
 * GetTask passes them to a verification descriptor as expected values. Initialize must therefore
 * run before DisplayMessage or GetTask, or they see default field values. Most tasks return true
 * from Initialize. The split button selected index task requires an item index above -1, and the
 * image URL tasks require a non-empty URL.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Design.Translators.Html.Common;

using Telerik.WebAii.Controls.Html;

namespace Telerik.WebAii.Design.Translators.Html.RibbonBar
{
    /// <summary>
    /// Captures the application tab's text and offers a step that checks for that text.
    /// </summary>
    public class ApplicationTabTextQuickTask : RadControlQuickTask
    {
        string text;
        public ApplicationTabTextQuickTask() { }

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("text is '{0}'", text);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ApplicationTabTextVerificationDescriptor(ControlElement, text);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // base.Initialize must run first, because ControlElement is read right after it.
            base.Initialize(currentElement, "RibbonBarApplicationTab");
            RadRibbonBarApplicationTab tab = ControlElement.As<RadRibbonBarApplicationTab>();
            this.text = tab.Text;
            return true;
        }
    }

    /// <summary>
    /// The opened state captured here becomes the expected Is or IsNot value of the created
    /// descriptor.
    /// </summary>
    public class ApplicationTabOpenedQuickTask : RadControlIsOrIsNotQuickTask
    {
        public ApplicationTabOpenedQuickTask() { }
        bool isOpened;
        string text;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("application tab '{0}' is {1}",
                    text, isOpened ? "opened" : "not opened");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // This descriptor takes the flag before the text, the reverse of the order in the text
            // quick task.
            return new ApplicationTabOpenedVerificationDescriptor(ControlElement,
                isOpened, text);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarApplicationTab");
            RadRibbonBarApplicationTab tab = ControlElement.As<RadRibbonBarApplicationTab>();
            isOpened = tab.Opened;
            text = tab.Text;
            return true;
        }
    }

    /// <summary>
    /// Captures which button of a split button is selected, along with its position in the ribbon.
    /// </summary>
    public class SplitButtonSelectedIndexQuickTask : RadControlQuickTask
    {
        public SplitButtonSelectedIndexQuickTask() { }
        int index;
        int selectedIndex;
        int parentTabIndex, parentGroupIndex;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("selected button index is '{0}'.", selectedIndex);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor takes the tab index before the group index and gets the item index
            // last.
            return new SplitButtonSelectedIndexVerificationDescriptor(ControlElement,
                selectedIndex, parentTabIndex, parentGroupIndex, 
                index);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarSplitButton");
            RadRibbonBarSplitButton button = ControlElement.As<RadRibbonBarSplitButton>();
            index = button.ItemIndex;
            selectedIndex = button.SelectedButtonIndex;
            parentTabIndex = button.ParentTab.TabIndex;
            parentGroupIndex = button.ParentGroup.GroupIndex;
            // An ItemIndex of -1 or below makes Initialize return false, for example when the
            // split button is not found as an indexed item.
            return index > -1;
        }
    }

    /// <summary>
    /// Captures a split button's item count and position, for a step that compares the count.
    /// </summary>
    public class SplitButtonItemCountQuickTask : RadControlQuickTask
    {
        public SplitButtonItemCountQuickTask() { }
        int count;
        int ItemIndex;
        int parentGroupIndex;
        int parentTabIndex;
        RadRibbonBarItemType itemType;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item count is '{0}'.", count);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarSplitButton");
            RadRibbonBarSplitButton button = ControlElement.As<RadRibbonBarSplitButton>();
            count = button.ItemCount;
            this.ItemIndex = button.ItemIndex;
            this.parentGroupIndex = button.ParentGroup.GroupIndex;
            this.parentTabIndex = button.ParentTab.TabIndex;
            this.itemType = button.ItemType;
            return true;
        }
        public override AutomationDescriptor GetTask()
        {
            // The item type is passed as the constant SplitButton, followed by the tab index and
            // then the group index.
            return new SplitButtonItemsCountVerificationDescriptor(ControlElement, count,
                this.ItemIndex, RadRibbonBarItemType.SplitButton, this.parentTabIndex, this.parentGroupIndex);
        }
    }

    /// <summary>
    /// Same as the split button count task, but for a ribbon bar menu, so it reads ItemCount from
    /// RadRibbonBarMenu.
    /// </summary>
    public class MenuItemCountQuickTask : RadControlQuickTask
    {
        public MenuItemCountQuickTask() { }
        int count;
        int ItemIndex;
        int parentGroupIndex;
        int parentTabIndex;
        RadRibbonBarItemType itemType;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item count is '{0}'.", count);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarMenu");
            RadRibbonBarMenu menu = ControlElement.As<RadRibbonBarMenu>();
            count = menu.ItemCount;
            this.ItemIndex = menu.ItemIndex;
            this.parentGroupIndex = menu.ParentGroup.GroupIndex;
            this.parentTabIndex = menu.ParentTab.TabIndex;
            this.itemType = menu.ItemType;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The item type is passed as the constant Menu. The tab index again comes before the
            // group index.
            return new RibbonBarMenuItemsCountVerificationDescriptor(ControlElement, count,
                this.ItemIndex, RadRibbonBarItemType.Menu, this.parentTabIndex, this.parentGroupIndex);
        }
    }

    /// <summary>
    /// The recorded opened state becomes the expected state, and DisplayMessage names the split
    /// button by its item index.
    /// </summary>
    public class SplitButtonOpenedQuickTask : RadControlIsOrIsNotQuickTask
    {
        public SplitButtonOpenedQuickTask() { }
        bool isOpened;
        int ItemIndex;
        int parentGroupIndex;
        int parentTabIndex;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("split button '{0}' is {1}",
                    ItemIndex, isOpened ? "opened" : "not opened");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonOpenedVerificationDescriptor(ControlElement, isOpened,
                ItemIndex, RadRibbonBarItemType.SplitButton, 
                this.parentTabIndex, this.parentGroupIndex);
        }

        /// <summary>
        /// The parent group and tab are read without null checks, so the split button must sit
        /// inside a tab and a group.
        /// </summary>
        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarSplitButton");
            RadRibbonBarSplitButton splitButton = ControlElement.As<RadRibbonBarSplitButton>();
            isOpened = splitButton.Opened;
            parentGroupIndex = splitButton.ParentGroup.GroupIndex;
            parentTabIndex = splitButton.ParentTab.TabIndex;
            this.ItemIndex = splitButton.ItemIndex;
            return true;
        }
    }

    /// <summary>
    /// This is the menu version of the opened check, with Menu as the item type.
    /// </summary>
    public class MenuOpenedQuickTask : RadControlIsOrIsNotQuickTask
    {
        public MenuOpenedQuickTask() { }
        bool isOpened;
        int ItemIndex;
        int parentGroupIndex;
        int parentTabIndex;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("menu '{0}' is {1}",
                    ItemIndex, isOpened ? "opened" : "not opened");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new MenuOpenedVerificationDescriptor(ControlElement, isOpened,
                ItemIndex, RadRibbonBarItemType.Menu,
                this.parentTabIndex, this.parentGroupIndex);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RibbonBarMenu");
            RadRibbonBarMenu menu = ControlElement.As<RadRibbonBarMenu>();
            isOpened = menu.Opened;
            parentGroupIndex = menu.ParentGroup.GroupIndex;
            parentTabIndex = menu.ParentTab.TabIndex;
            this.ItemIndex = menu.ItemIndex;
            return true;
        }
    }

    /// <summary>
    /// Captures an item's disabled large image URL. GetTask fixes DisabledImageUrlLarge as the
    /// descriptor's ImageUrlState, so its ExtractData later reads this same property.
    /// </summary>
    public class ItemIDisabledmageUrlLargeQuickTask : RadControlQuickTask
    {
        string url;
        int index;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int parentGroupIndex;
        int parentTabIndex;
        public ItemIDisabledmageUrlLargeQuickTask() { }
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("disabled image url large of Item '{0}' is '{1}'", index, url);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The arguments follow the descriptor constructor's order: state, index, type, parent
            // item, group, tab, URL.
            return new RibbonBarItemImageUrlVerificationDescriptor(ControlElement, ItemImageUrlVariants.DisabledImageUrlLarge, index, type,
                parentItemIndex, this.parentGroupIndex, this.parentTabIndex, url);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadRibbonBarItem");
            RadRibbonBarItem item = ControlElement.As<RadRibbonBarItem>();
            index = item.ItemIndex;
            url = item.DisabledImageUrlLarge;
            type = item.ItemType;
            // For an item with no parent item, parentItemIndex stays at its default of 0.
            if (item.ParenItem != null)
            {
                this.parentItemIndex = item.ParenItem.ItemIndex;
            }
            this.parentGroupIndex = item.ParentGroup.GroupIndex;
            this.parentTabIndex = item.ParentTab.TabIndex;
            // Returns false for a null or empty URL, so an item with no disabled large image does
            // not get this step.
            return !string.IsNullOrEmpty(url);
        }
    }

    /// <summary>
    /// Same as the disabled large task, but reads ImageUrlLarge and fixes ImageUrlLarge as the
    /// state.
    /// </summary>
    public class ItemImageUrlLargeQuickTask : RadControlQuickTask
    {
        public ItemImageUrlLargeQuickTask() { }

        string url;
        int index;
        RadRibbonBarItemType type;
        int parentItemIndex;
        int parentGroupIndex;
        int parentTabIndex;
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("image url large of Item '{0}' is '{1}'", index, url);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RibbonBarItemImageUrlVerificationDescriptor(ControlElement, ItemImageUrlVariants.ImageUrlLarge, index, type,
                parentItemIndex, this.parentGroupIndex, this.parentTabIndex, url);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadRibbonBarItem");
            RadRibbonBarItem item = ControlElement.As<RadRibbonBarItem>();
            index = item.ItemIndex;
            url = item.ImageUrlLarge;
            type = item.ItemType;
            if (item.ParenItem != null)
            {
                this.parentItemIndex = item.ParenItem.ItemIndex;
            }
            this.parentGroupIndex = item.ParentGroup.GroupIndex;
            this.parentTabIndex = item.ParentTab.TabIndex;
            // Here too, an empty or null large image URL makes Initialize return false.
            return !string.IsNullOrEmpty(url);
        }
    }
}

/*
 * Quick tasks for a RadMenu and its items. Each Initialize resolves the target element, takes a
 * snapshot of one value from the live control and, for item tasks, the item text. DisplayMessage
 * shows the snapshot, and GetTask wraps the same captured values in a verification descriptor.
 * Initialize must run before DisplayMessage or GetTask, since both read only the fields it fills.
 * The count tasks yield count descriptors, the index task an index descriptor, and the five state
 * tasks a MenuItemStateVerificationDescriptor for their own state.
 */
#region MenuAllItemsCountQuickTask
using System;
using System.Linq;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    /// <summary>
    /// Represents the menu all items count quick task.
    /// </summary>
    public class MenuAllItemsCountQuickTask : RadControlQuickTask
    {
        /// <summary>
        /// Number of all items in the menu, taken when Initialize runs.
        /// </summary>
        int count;

        protected override string DisplayMessage
        {
            get
            {
                return  string.Format("all item count is '{0}'.", count);
            }
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // No control name is passed, so ControlElement is read as the RadMenu itself; the base
            // result is not checked and true is always returned.
            base.Initialize(currentElement);
            RadMenu menu = ControlElement.As<RadMenu>();
            count = menu.AllItems.Count;
            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // MenuItemType.All tells the count descriptor to count all items rather than one
            // level.
            return new MenuItemCountVerificationDescriptor(ControlElement, count, MenuItemType.All);
        }
    }
    #endregion
    #region MenuItemChildrenCount

    /// <summary>
    /// Represents the menu children items count quick task.
    /// </summary>
    public class MenuItemChildrenCount : RadControlQuickTask
    {
        string itemText;
        int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' item count is '{1}'.", itemText, count);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new MenuItemChildrenCountVerificationDescriptor(ControlElement, count, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The "RadMenuItem" name tells the base which control to resolve before ControlElement
            // is read as an item.
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem menuItem = ControlElement.As<RadMenuItem>();

            itemText = menuItem.Text;
            // Items holds the direct children only, unlike AllItems in the menu-wide task.
            count = menuItem.Items.Count;

            return true;
        }
    }
    #endregion
    #region ItemEnabledQuickTask

    /// <summary>
    /// Represents the Item Menu Item Enabled quick task.
    /// </summary>
    public class ItemEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        bool isEnabled;

        protected override string DisplayMessage
        {
            get
            {
                // Uses "enabled"/"disabled" wording where the other state tasks use "not".
                return string.Format("item '{0}' is {1}", itemText, (isEnabled ? "enabled" : "disabled"));
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // A disabled item gives false, which becomes IsNot, so the step asserts the state seen
            // now.
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Enabled, isEnabled, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem menuItem = ControlElement.As<RadMenuItem>();

            isEnabled = menuItem.Enabled;
            itemText = menuItem.Text;

            return true;
        }
    }

    #endregion
    #region ItemFocusedQuickTask

    /// <summary>
    /// Represents the menu item Focused quick task.
    /// </summary>
    public class ItemFocusedQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        bool isFocused;

        protected override string DisplayMessage
        {
            get
            {
                // For a focused item "Home" this reads "item 'Home' is focused"; otherwise "is not
                // focused".
                return string.Format("item '{0}' is {1}", itemText, ((isFocused) ? "" : "not ") + "focused");
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The snapshot decides Is or IsNot in the descriptor.
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Focused, isFocused, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem item = ControlElement.As<RadMenuItem>();

            isFocused = item.Focused;
            itemText = item.Text;

            return true;
        }
    }

    #endregion
    #region ItemIndexQuickTask

    /// <summary>
    /// Represents the menu item index quick task.
    /// </summary>
    public class ItemIndexQuickTask : RadControlQuickTask
    {
        string itemText;
        int itemIndex;

        protected override string DisplayMessage
        {
            get
            {
                // Shows the index captured at initialization, which GetTask also uses as the
                // expected value.
                return string.Format("item '{0}' has index '{1}'", itemText, itemIndex);
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The index task builds a number-comparer descriptor, not a state descriptor.
            return new MenuItemIndexVerificationDescriptor(ControlElement, itemIndex, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem item = ControlElement.As<RadMenuItem>();

            // Index and text are read from the live item at initialization.
            itemIndex = item.Index;
            itemText = item.Text;
            return true;
        }
    }
    #endregion
    #region ItemOpenedQuickTask

    /// <summary>
    /// Represents the menu item is opened quick task.
    /// </summary>
    public class ItemOpenedQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        bool isOpened;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item '{0}' is {1}", itemText, ((isOpened) ? "" : "not ") + "opened");
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The descriptor asserts the opened state captured at initialization.
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Opened, isOpened, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem item = ControlElement.As<RadMenuItem>();

            isOpened = item.Opened;
            itemText = item.Text;

            // The result follows HasChildren, while every other task here returns true.
            return item.HasChildren;
        }
    }
    #endregion
    #region ItemSelectedQuickTask

    /// <summary>
    /// Represents the menu item is selected quick task.
    /// </summary>
    public class ItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        bool isSelected;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item '{0}' is {1}", itemText, ((isSelected) ? "" : "not ") + "selected");
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The descriptor asserts the selected state captured at initialization.
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Selected, isSelected, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem item = ControlElement.As<RadMenuItem>();

            isSelected = item.Selected;
            itemText = item.Text;
            // Returns true whether or not the item is selected, so the task is not limited by the
            // state.
            return true;
        }
    }

    #endregion
    #region ItemVisibleQuickTask

    /// <summary>
    /// Represents the menu item visible quick task.
    /// </summary>
    public class ItemVisibleQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        bool isVisible;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item '{0}' is {1}", itemText, ((isVisible) ? "" : "not ") + "visible");
            }
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The descriptor asserts the visibility captured at initialization.
            return new MenuItemStateVerificationDescriptor(ControlElement, MenuItemState.Visible, isVisible, itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadMenuItem");
            RadMenuItem item = ControlElement.As<RadMenuItem>();

            isVisible = item.Visible;
            itemText = item.Text;
            // Returns true for hidden items too, since the snapshot records whichever state was
            // found.
            return true;
        }
    }

    #endregion
}

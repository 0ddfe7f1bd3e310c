/*
 * Builds quick tasks for toolbar elements. Each task reads the live element's current state in
 * Initialize and stores it in fields. DisplayMessage shows that state as text, and GetTask wraps
 * it in a verification descriptor that expects the same state. Initialize must therefore run
 * before DisplayMessage or GetTask. It also calls base.Initialize first, because ControlElement is
 * only read after that call. A false return from Initialize means the task does not apply to the
 * element, such as a button that is not a plain button, an empty group or blank text.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Captures whether a plain toolbar button is checked, and identifies the button by its text,
    /// or by its index when the text is empty.
    /// </summary>
    public class ButtonCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        int itemIndex;
        string itemText;
        bool isChecked;

        protected override string DisplayMessage
        {
            get
            {
                // Text wins over index. With empty text and index 2 the message reads "'2' is
                // checked."; with text "Bold" it reads "'Bold' is not checked." when unchecked.
                string item = string.IsNullOrEmpty(this.itemText) ? this.itemIndex.ToString() : this.itemText;
                return string.Format("'{0}' is {1}.", item, this.isChecked ? "checked" : "not checked");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Both identifiers are passed. itemIndex stays 0 unless the text was empty in
            // Initialize, so the index only carries meaning in that case.
            return new ToolBarButtonCheckedStateVerificationDescriptor(base.ControlElement, this.itemText, this.itemIndex, this.isChecked);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Passing the button type name lets the base resolve ControlElement, which the next
            // line reads as a RadToolBarButton.
            base.Initialize(currentElement, typeof(RadToolBarButton).Name);

            RadToolBarButton button = base.ControlElement.As<RadToolBarButton>();
            // Drop-down, split and other button kinds are rejected here, before any state is
            // stored, so this task is never offered for them.
            if (button.ButtonType != ToolBarButtonType.ToolBarButton)
            {
                return false;
            }

            this.isChecked = button.Checked;
            this.itemText = button.Text;
            // The index is recorded only as a fallback identifier for buttons without text.
            if (string.IsNullOrEmpty(this.itemText))
            {
                this.itemIndex = button.Index;
            }

            return true;
        }
    }

    /// <summary>
    /// Captures the group a toolbar button belongs to, and applies only to buttons that have one.
    /// </summary>
    public class ButtonGroupQuickTask : RadControlQuickTask
    {
        int buttonIndex;
        string buttonText;
        string group;

        protected override string DisplayMessage
        {
            get
            {
                // Uses the same text-or-index choice as the other item tasks, e.g. "'Left' group
                // is 'Align'".
                string button = string.IsNullOrEmpty(this.buttonText) ? this.buttonIndex.ToString() : this.buttonText;
                return string.Format("'{0}' group is '{1}'", button, this.group);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarButtonGroupVerificationDescriptor(base.ControlElement, this.buttonIndex, this.buttonText, this.group);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarButton).Name);

            RadToolBarButton button = base.ControlElement.As<RadToolBarButton>();
            this.buttonIndex = button.Index;
            this.buttonText = button.Text;
            this.group = button.Group;

            // The fields are filled even when the group is null or empty, but false keeps the task
            // from being offered for ungrouped buttons.
            return !string.IsNullOrEmpty(button.Group);
        }
    }

    /// <summary>
    /// Captures whether a drop-down button's list is currently open or closed.
    /// </summary>
    public class DropDownButtonDropDownstateQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isOpen;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("drop down is {0}", this.isOpen ? "opened" : "closed");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownButtonDropDownstateVerificationDescriptor(base.ControlElement, this.isOpen);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The element type name here is passed as a literal string, while the element is then
            // read as RadToolBarDropDownButton.
            base.Initialize(currentElement, "RadToolBarDropDown");

            RadToolBarDropDownButton dropDown = base.ControlElement.As<RadToolBarDropDownButton>();
            this.isOpen = dropDown.DropDownVisible;

            return true;
        }
    }

    /// <summary>
    /// Captures how many buttons a drop-down button holds, so the verification expects that same
    /// count.
    /// </summary>
    public class DropDownButtonItemCountQuickTask : RadControlQuickTask
    {
        int count;

        protected override string DisplayMessage
        {
            get
            {
                // e.g. a drop-down with 4 buttons shows "button count is '4'.".
                return string.Format("button count is '{0}'.", this.count);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new DropDownButtonItemCountVerificationDescriptor(base.ControlElement, this.count);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadToolBarDropDown");

            RadToolBarDropDownButton dropDown = base.ControlElement.As<RadToolBarDropDownButton>();
            this.count = dropDown.ButtonCount;

            return true;
        }
    }

    /// <summary>
    /// Captures whether a toolbar item is enabled. Index and text are both stored, and the message
    /// prefers the text.
    /// </summary>
    public class ItemEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        int itemIndex;
        bool isEnabled;
        string itemText;

        protected override string DisplayMessage
        {
            get
            {
                string item = string.IsNullOrEmpty(this.itemText) ? this.itemIndex.ToString() : this.itemText;
                return string.Format("item '{0}' is {1}", item, this.isEnabled ? "enabled" : "disabled");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The enabled and focused tasks share one descriptor type and are told apart only by
            // the RadToolBarItemState value.
            return new RadToolBarItemStateVerificationDescriptor(base.ControlElement, RadToolBarItemState.Enabled, this.itemIndex, this.itemText, this.isEnabled);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarItem).Name);

            RadToolBarItem item = base.ControlElement.As<RadToolBarItem>();
            this.isEnabled = item.Enabled;
            this.itemIndex = item.Index;
            this.itemText = item.Text;

            return true;
        }
    }

    /// <summary>
    /// Captures whether a toolbar item has focus, built the same way as the enabled task.
    /// </summary>
    public class ItemFocusedQuickTask : RadControlIsOrIsNotQuickTask
    {
        int itemIndex;
        bool isFocused;
        string itemText;

        protected override string DisplayMessage
        {
            get
            {
                string item = string.IsNullOrEmpty(this.itemText) ? this.itemIndex.ToString() : this.itemText;
                return string.Format("item '{0}' is {1}", item, this.isFocused ? "focused" : "not focused");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // Passes the Focused state kind with the same index and text, so the descriptor checks
            // focus instead of enabled.
            return new RadToolBarItemStateVerificationDescriptor(base.ControlElement, RadToolBarItemState.Focused, this.itemIndex, this.itemText, this.isFocused);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarItem).Name);

            RadToolBarItem item = base.ControlElement.As<RadToolBarItem>();
            this.isFocused = item.Focused;
            this.itemIndex = item.Index;
            this.itemText = item.Text;

            return true;
        }
    }

    /// <summary>
    /// Captures a toolbar item's position so that the verification expects that index.
    /// </summary>
    public class ItemIndexQuickTask : RadControlQuickTask
    {
        int itemIndex;
        string itemText;

        protected override string DisplayMessage
        {
            get
            {
                // Null text becomes an empty string, so an item without text shows e.g. "index of
                // item '' is '3'".
                string item = string.IsNullOrEmpty(this.itemText) ? string.Empty : this.itemText;
                return string.Format("index of item '{0}' is '{1}'", item, this.itemIndex);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadToolBarItemIndexVerificationDescriptor(base.ControlElement, this.itemIndex, this.itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarItem).Name);

            RadToolBarItem item = base.ControlElement.As<RadToolBarItem>();
            this.itemIndex = item.Index;
            this.itemText = item.Text;

            return true;
        }
    }

    /// <summary>
    /// Captures a toolbar item's trimmed text, and applies only when some text remains after
    /// trimming.
    /// </summary>
    public class ItemTextQuickTask : RadControlQuickTask
    {
        string itemText;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("text is '{0}'", this.itemText);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadToolBarItemTextVerificationDescriptor(base.ControlElement, this.itemText);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarItem).Name);

            RadToolBarItem item = base.ControlElement.As<RadToolBarItem>();
            // Leading and trailing whitespace are dropped, so "  Save " is verified as "Save".
            this.itemText = item.Text.Trim();

            // Whitespace-only text trims to empty and makes the task unavailable.
            return !string.IsNullOrEmpty(this.itemText);
        }
    }

    /// <summary>
    /// Captures the toolbar's orientation so that the verification expects the same value.
    /// </summary>
    public class ToolBarOrientationQuickTask : RadControlIsOrIsNotQuickTask
    {
        ToolBarOrientationType type;

        protected override string DisplayMessage
        {
            get
            {
                // The enum value is formatted by name inside the quotes.
                return string.Format("orientation is '{0}'.", this.type);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new ToolBarOrientationVerificationDescriptor(base.ControlElement, this.type);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // No type name is passed here, because the element is the toolbar itself and not one
            // of its items.
            base.Initialize(currentElement);

            RadToolBar toolbar = base.ControlElement.As<RadToolBar>();
            this.type = toolbar.OrientationType;

            return true;
        }
    }

    /// <summary>
    /// Captures how many root-level items the toolbar has.
    /// </summary>
    public class ToolBarRootItemCountQuickTask : RadControlQuickTask
    {
        int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("root item count is '{0}'.", this.count);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The Root item type limits the verification to top-level items, matching the
            // RootItems count read in Initialize.
            return new RadToolBarItemCountVerificationDescriptor(base.ControlElement, this.count, RadToolBarItemType.Root);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);
            
            RadToolBar toolbar = base.ControlElement.As<RadToolBar>();
            this.count = toolbar.RootItems.Count;
            
            return true;
        }
    }

    /// <summary>
    /// Captures whether a split button's drop-down is open or closed.
    /// </summary>
    public class SplitButtonDropDownstateQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isOpen;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("drop down is {0}", this.isOpen ? "opened" : "closed");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonDropDownstateVerificationDescriptor(base.ControlElement, this.isOpen);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarSplitButton).Name);

            // The split button type is resolved by its type name, unlike the drop-down tasks
            // above, which pass a literal.
            RadToolBarSplitButton split = base.ControlElement.As<RadToolBarSplitButton>();
            this.isOpen = split.DropDownVisible;

            return true;
        }
    }

    /// <summary>
    /// Captures how many buttons a split button holds, so the verification expects that same count.
    /// </summary>
    public class SplitButtonItemCountQuickTask : RadControlQuickTask
    {
        int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("button count is '{0}'.", this.count);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new SplitButtonItemCountVerificationDescriptor(base.ControlElement, this.count);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadToolBarSplitButton).Name);

            RadToolBarSplitButton split = base.ControlElement.As<RadToolBarSplitButton>();
            this.count = split.ButtonCount;

            return true;
        }
    }
}

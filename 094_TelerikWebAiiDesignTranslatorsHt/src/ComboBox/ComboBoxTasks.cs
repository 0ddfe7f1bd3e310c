using System;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ComboBox
{
    /// <summary>
    /// Represents quick task for combo's checkboxes enabled state.
    /// Post build step for checkboxes enabled state.
    /// </summary>
    public class CheckboxesEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Read once in Initialize and then used both as the expected state in GetTask and in
        /// DisplayMessage, so Initialize must run before either of them.
        /// </summary>
        private bool value;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("checkboxes are {0}.", (value) ? "enabled" : "disabled");
            }
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();
            this.value = combo.CheckBoxesEnabled;

            // Returning the captured flag means this task is offered only when checkboxes are
            // enabled.
            return value;
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new CheckBoxesEnabledVerificationDescriptor(
                this.ControlElement,
                this.value);
        }
    }

    /// <summary>
    /// Represents quick task for combo's checked item count.
    /// Post build step for combo checked item count.
    /// </summary>
    public class ComboBoxCheckedItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("checked item count is '{0}'.", count);
            }
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();

            // Checked items are counted only for combos with checkboxes. Otherwise no task is
            // offered and count keeps its default of 0.
            if (combo.CheckBoxesEnabled)
            {
                this.count = combo.CheckedItems.Count;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxCheckedItemCountVerificationDescriptor(
                this.ControlElement,
                this.count);
        }
    }

    /// <summary>
    /// Represents quick task for combo's simple rendering enabled state.
    /// Post build step for combo simple rendering enabled state.
    /// </summary>
    public class ComboSimpleRenderingEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("simple rendering {0} enabled.", (this.isEnabled) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxSimpleRenderingVerificationDescriptor(
                this.ControlElement,
                this.isEnabled);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();
            this.isEnabled = combo.SimpleRendering;
            // The task is offered only when simple rendering is on, and the descriptor then
            // expects it to be on.
            return isEnabled;
        }
    }

    /// <summary>
    /// Represents quick task for combo's drop down width.
    /// Post build step for combo's drop down width.
    /// </summary>
    public class ComboDropDownWidthQuickTask : RadControlQuickTask
    {
        private int width;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("drop down width is '{0}'.", this.width);
            }
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = this.ControlElement.As<RadComboBox>();
            // The width is read even while the drop-down is closed, but the task is offered only
            // while the drop-down is visible.
            this.width = combo.DropDownWidth;

            return combo.DropDownVisible;
        }

        /// <summary>
        /// Return the combo task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboDropDownWidthVerificationDescriptor(
                this.ControlElement,
                this.width);
        }
    }

    /// <summary>
    /// Represents quick task for combo item checked state.
    /// </summary>
    public class ItemCheckedQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        bool isChecked;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' is {1}",
                    this.itemText,
                    this.isChecked ? "checked" : "not checked");
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxItemStateVerificationDescriptor(
                this.ControlElement,
                this.itemText,
                ComboBoxItemState.Checked,
                this.isChecked);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // This task initializes with the item type name, unlike the combo-level tasks, because
            // ControlElement is read as a RadComboBoxItem below.
            base.Initialize(currentElement, typeof(RadComboBoxItem).Name);

            RadComboBoxItem item = ControlElement.As<RadComboBoxItem>();

            // Items that cannot be checked get no checked-state task.
            if (!item.Checkable)
            {
                return false;
            }

            this.isChecked = item.Checked;
            // The descriptor identifies the item only by this text.
            this.itemText = item.Text;

            return true;
        }
    }

    /// <summary>
    /// Represents quick task for combo's item count.
    /// Post build step for combo item count.
    /// </summary>
    public class ComboBoxItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("all item count is '{0}'.", this.count);
            }
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();

            // Filtering rules out this task, and ComboBoxVisibleItemCountQuickTask covers filtered
            // combos instead. This check must stay first so that a filtered combo with simple
            // rendering is also excluded.
            if (combo.FilterEnabled)
            {
                return false;
            }
            else if (combo.SimpleRendering)
            {
                // With simple rendering, the count comes from ItemCount rather than from the Items
                // collection.
                this.count = combo.ItemCount;
                return true;
            }

            this.count = combo.Items.Count;
            return true;
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxItemCountVerificationDescriptor(
                this.ControlElement,
                this.count);
        }
    }

    /// <summary>
    /// Represents quick task for combo's enabled state.
    /// Post build step for combo enabled state.
    /// </summary>
    public class ComboEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("control {0} enabled.", (this.isEnabled) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxEnabledVerificationDescriptor(
                this.ControlElement,
                this.isEnabled);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();
            this.isEnabled = combo.Enabled;
            // The task is offered for both enabled and disabled combos and records the current
            // state.
            return true;
        }
    }

    /// <summary>
    /// Represents quick task for combo's visible item count.
    /// Post build step for combo visible item count.
    /// </summary>
    public class ComboBoxVisibleItemCountQuickTask : RadControlQuickTask
    {
        private int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("visible item count is '{0}'.", this.count);
            }
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = this.ControlElement.As<RadComboBox>();
            // Only filtered combos get this task, and the count is the number of items visible at
            // capture time.
            if (combo.FilterEnabled)
            {
                this.count = combo.VisibleItems.Count;
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxVisibleItemCountVerificationDescriptor(
                this.ControlElement,
                this.count);
        }
    }

    /// <summary>
    /// Represents the quick task for the combo's Selected item index.
    /// Post build step for combo's selected index.
    /// </summary>
    public class ComboSelectedIndexQuickTask : RadControlQuickTask
    {
        private int index;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("selected index is '{0}'.", index);
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxSelectedIndexVerificationDescriptor(this.ControlElement, index);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();
            this.index = combo.SelectedIndex;

            // A SelectedIndex of -1 means nothing is selected, so no task is offered. Index 0
            // still qualifies.
            return this.index > -1;
        }
    }

    /// <summary>
    /// Represents the quick task for the combo item index.
    /// </summary>
    public class ComboItemIndexQuickTask : RadControlQuickTask
    {
        private int itemIndex;
        private string itemText;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item '{0}' index is '{1}'.", itemText, itemIndex);
            }
        }

        /// <summary>
        /// Return the combo task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxItemIndexVerificationDescriptor(
                this.ControlElement,
                this.itemText,
                this.itemIndex);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement, typeof(Telerik.WebAii.Controls.Html.RadComboBoxItem).Name);

            RadComboBoxItem item = ControlElement.As<RadComboBoxItem>();
            itemText = item.Text;
            itemIndex = item.Index;

            // The task is offered for any item, using the index the item had when captured.
            return true;
        }
    }

    /// <summary>
    /// Represents quick task for combo item enabled state.
    /// </summary>
    public class ItemEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item '{0}' {1} enabled.",
                    this.itemText,
                    (this.isEnabled) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxItemStateVerificationDescriptor(
                this.ControlElement,
                this.itemText,
                ComboBoxItemState.Enabled,
                this.isEnabled);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadComboBoxItem).Name);

            RadComboBoxItem item = ControlElement.As<RadComboBoxItem>();
            this.isEnabled = item.Enabled;
            this.itemText = item.Text;

            // The task is offered only for disabled items.
            return !isEnabled;
        }
    }

    /// <summary>
    /// Represents quick task for combo item selected state.
    /// </summary>
    public class ItemSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        string itemText;
        private bool isSelected;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("item '{0}' {1} selected.",
                    this.itemText,
                    (this.isSelected) ? "is" : "is not");
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxItemStateVerificationDescriptor(
                this.ControlElement,
                this.itemText,
                ComboBoxItemState.Selected,
                this.isSelected);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement, typeof(RadComboBoxItem).Name);

            RadComboBoxItem item = ControlElement.As<RadComboBoxItem>();
            this.isSelected = item.Selected;
            this.itemText = item.Text;
            // The task is offered for every item, selected or not, and the expected state is the
            // one captured.
            return true;
        }
    }

    /// <summary>
    /// Represents quick task for combo's Text.
    /// Post build step for combo text.
    /// </summary>
    public class ComboTextQuickTask : RadControlQuickTask
    {
        private string comboText;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("text is '{0}'.", this.comboText);
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new ComboBoxTextIsOrIsNotVerificationDescriptor(
                this.ControlElement,
                this.comboText);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();
            this.comboText = combo.Text;

            // Null or empty combo text offers no task.
            return !string.IsNullOrEmpty(this.comboText);
        }
    }

    /// <summary>
    /// Represents quick task for combo's drop down open state.
    /// Post build step for combo's dropdown open state.
    /// </summary>
    public class DropDownOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isOpen;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("drop down {0} opened.", this.isOpen ? "is" : "is not");
            }
        }

        /// <summary>
        /// Return the task.
        /// </summary>
        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            return new DropDownOpenVerificationDescriptor(this.ControlElement, isOpen);
        }

        /// <summary>
        /// Implements the IQuickTask member.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // Initializes from target element
            base.Initialize(currentElement);

            RadComboBox combo = ControlElement.As<RadComboBox>();
            this.isOpen = combo.DropDownVisible;

            // The task is always offered, and it expects whichever open state the drop-down had
            // when captured.
            return true;
        }
    }
}

/*
 * Quick-task types for a RadEditor and its toolbar parts (commands, drop-downs, mode commands,
 * spin boxes, split buttons), each turning the live state of the element under the cursor into a
 * ready-made verification step. Initialize binds the base class to the element under a
 * control-kind string, wraps ControlElement as the matching editor type, and copies one or two
 * properties into private fields. DisplayMessage renders that snapshot as the text shown for the
 * task, and GetTask passes the same fields to the constructor of a verification descriptor.
 * Initialize must run first: before it the fields hold their defaults (false, 0 or null), so the
 * message and the generated step would describe those. Boolean states derive from
 * RadControlIsOrIsNotQuickTask, and counts, strings and enum values derive from
 * RadControlQuickTask.
 */
using System.Drawing.Design;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// Displays a verification quick task for a rad editor RadEditorCommand command enabled state.
    /// </summary>
    public class EditorCommandEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Snapshot taken once in Initialize; a later change on the page is not seen unless
        /// Initialize runs again, and GetTask expects exactly this snapshot.
        /// </summary>
        bool enabled;
        string commandName;

        /// <summary>
        /// With commandName "Bold" and enabled false, the message reads "'Bold' is not enabled."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} enabled.", commandName, enabled ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            // The next line reads ControlElement, so this binding under the "RadEditorCommand"
            // kind has to come before it.
            base.Initialize(currentElement, "RadEditorCommand");
            EditorCommand ddl = this.ControlElement.As<EditorCommand>();
            this.enabled = ddl.Enabled;
            this.commandName = ddl.CommandName;
            // Every Initialize in this file returns true without checking the element, so each
            // task is always offered once it is initialized.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor's expected values come from the snapshot, so the generated step
            // passes only while the command keeps the state it had at Initialize time.
            return new EditorCommandEnabledVerificationDescriptor(ControlElement, enabled, commandName);
        }
    }

    /// <summary>
    /// Displays a quick task for a rad editor RadEditorCommand command is on/off.
    /// </summary>
    public class EditorCommandIsOnQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isOn;
        string commandName;

        /// <summary>
        /// With isOn true for command "Bold", the message reads "'Bold' is switched on."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} switched on.", commandName, isOn ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorCommand");
            EditorCommand ddl = this.ControlElement.As<EditorCommand>();
            // IsOn and CommandName are read together so the message and the descriptor name the
            // same command.
            this.isOn = ddl.IsOn;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorCommandIsOnVerificationDescriptor(ControlElement, isOn, commandName);
        }
    }

    /// <summary>
    /// Displays a verification quick task for a rad editor RadEditorDropDown command enabled state.
    /// </summary>
    public class EditorDropDownEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool enabled;
        string commandName;

        /// <summary>
        /// Same wording as the command enabled task; only the wrapped type differs, here
        /// EditorDropDown bound under "RadEditorDropDown".
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} enabled.", commandName, enabled ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorDropDown");
            EditorDropDown ddl = this.ControlElement.As<EditorDropDown>();
            this.enabled = ddl.Enabled;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorDropDownEnabledVerificationDescriptor(ControlElement, enabled, commandName);
        }
    }

    /// <summary>
    /// Displays a verification quick task for a rad editor RadEditorDropDown command expanded state.
    /// </summary>
    public class EditorDropDownExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool expanded;
        string commandName;
        /// <summary>
        /// The message names only the state, e.g. expanded true gives "is expanded."; commandName
        /// is still captured and passed on to the descriptor in GetTask.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("{0} expanded.", expanded ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorDropDown");
            EditorDropDown ddl = this.ControlElement.As<EditorDropDown>();
            // IsExpanded is read when the task is built, so a drop-down opened afterwards is not
            // reflected until Initialize runs again.
            this.expanded = ddl.IsExpanded;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorDropDownExpandedVerificationDescriptor(ControlElement, expanded, commandName);
        }
    }

    /// <summary>
    /// Displays a quick task for a rad editor RadEditorDropDown command is on/off.
    /// </summary>
    public class EditorDropDownIsOnQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isOn;
        string commandName;

        /// <summary>
        /// With isOn false for "Bold", the message reads "'Bold' is not switched on."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} switched on.", commandName, isOn ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorDropDown");
            EditorDropDown ddl = this.ControlElement.As<EditorDropDown>();
            this.isOn = ddl.IsOn;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorDropDownIsOnVerificationDescriptor(ControlElement, isOn, commandName);
        }
    }

    /// <summary>
    /// EditorDropDownItemCountQuickTask
    /// </summary>
    public class EditorDropDownItemCountQuickTask : RadControlQuickTask
    {
        int itemCount;

        /// <summary>
        /// With itemCount 5 the message reads "item count is '5'."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("item count is '{0}'.", itemCount); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorDropDown");
            EditorDropDown ddl = this.ControlElement.As<EditorDropDown>();
            // The count is taken at Initialize time and becomes the expected value of the
            // generated item-count step.
            this.itemCount = ddl.ItemCount;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The descriptor takes no command name here, only the element and the captured count.
            return new EditorDropDownItemCountVerificationDescriptor(ControlElement, itemCount);
        }
    }

    /// <summary>
    /// EditorDropDownValueQuickTask
    /// </summary>
    public class EditorDropDownValueQuickTask : RadControlQuickTask
    {
        string value;

        /// <summary>
        /// string.Format renders a null argument as empty, so a null DropDownValue shows as "value
        /// is ''" rather than throwing.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("value is '{0}'", value); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorDropDown");
            EditorDropDown ddl = this.ControlElement.As<EditorDropDown>();
            // DropDownValue, not an item count or text, is what the value verification compares
            // against.
            this.value = ddl.DropDownValue;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorDropDownValueVerificationDescriptor(ControlElement, value);
        }
    }

    /// <summary>
    /// Displays a quick task for a rad editor RadEditorModeCommand selcected state.
    /// </summary>
    public class EditorModeCommandSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isSelected;
        string commandName;

        /// <summary>
        /// With isSelected true for command "Design", the message reads "'Design' is selected."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} selected.", commandName, isSelected ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorModeCommand");
            EditorModeCommand ddl = this.ControlElement.As<EditorModeCommand>();
            // Selected is the state checked; the base's Is/IsNot choice decides which outcome the
            // step later accepts.
            this.isSelected = ddl.Selected;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorModeCommandSelectedVerificationDescriptor(ControlElement, isSelected, commandName);
        }
    }

    /// <summary>
    /// Displays a quick task for a rad editor RadEditorSpinBox  value.
    /// </summary>
    public class EditorSpinBoxValueQuickTask : RadControlQuickTask
    {
        string spinBoxValue;

        /// <summary>
        /// The spin box value is kept as a string, so "12" and "12.0" stay distinct values here.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("value is '{0}'", spinBoxValue); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorSpinBox");
            EditorSpinBox ddl = this.ControlElement.As<EditorSpinBox>();
            // SpinBoxValue is read once and handed unchanged to the value descriptor in GetTask.
            this.spinBoxValue = ddl.SpinBoxValue;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSpinBoxValueVerificationDescriptor(ControlElement, spinBoxValue);
        }
    }

    /// <summary>
    /// Displays a verification quick task for a rad editor RadEditorSplitButton  enabled state.
    /// </summary>
    public class EditorSplitButtonEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool enabled;
        string commandName;

        /// <summary>
        /// With enabled true for "Color", the message reads "'Color' is enabled."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} enabled.", commandName, enabled ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            EditorSplitButton ddl = this.ControlElement.As<EditorSplitButton>();
            this.enabled = ddl.Enabled;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSplitButtonEnabledVerificationDescriptor(ControlElement, enabled, commandName);
        }
    }

    /// <summary>
    /// Displays a quick task for a rad editor RadEditorSplitButton command expanded.
    /// </summary>
    public class EditorSplitButtonExpandedQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isExpanded;
        string commandName;

        /// <summary>
        /// With isExpanded false for "Color", the message reads "'Color' is not expanded."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} expanded.", commandName, isExpanded ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            EditorSplitButton ddl = this.ControlElement.As<EditorSplitButton>();
            this.isExpanded = ddl.IsExpanded;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSplitButtonExpandedVerificationDescriptor(ControlElement, isExpanded, commandName);
        }
    }

    /// <summary>
    /// Displays a quick task for a rad editor RadEditorSplitButton command is on/off.
    /// </summary>
    public class EditorSplitButtonIsOnQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isOn;
        string commandName;

        /// <summary>
        /// Same pattern as the other is-on tasks, bound under "RadEditorSplitButton" and wrapped as
        /// EditorSplitButton.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("'{0}' {1} switched on.", commandName, isOn ? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            EditorSplitButton ddl = this.ControlElement.As<EditorSplitButton>();
            this.isOn = ddl.IsOn;
            this.commandName = ddl.CommandName;
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSplitButtonIsOnVerificationDescriptor(ControlElement, isOn, commandName);
        }
    }

    /// <summary>
    /// EditorSplitButtonItemCountQuickTask
    /// </summary>
    public class EditorSplitButtonItemCountQuickTask : RadControlQuickTask
    {
        int itemCount;

        /// <summary>
        /// With itemCount 0 the message reads "item count is '0'."; an empty split button still
        /// yields a task.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("item count is '{0}'.", itemCount); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            EditorSplitButton ddl = this.ControlElement.As<EditorSplitButton>();
            this.itemCount = ddl.ItemCount;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSplitButtonItemCountVerificationDescriptor(ControlElement, itemCount);
        }
    }

    /// <summary>
    /// EditorSplitButtonItemsPerRowQuickTask
    /// </summary>
    public class EditorSplitButtonItemsPerRowQuickTask : RadControlQuickTask
    {
        int itemsPerRow;
        /// <summary>
        /// With itemsPerRow 4 the message reads "item per row count is '4'."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("item per row count is '{0}'.", itemsPerRow); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditorSplitButton");
            EditorSplitButton ddl = this.ControlElement.As<EditorSplitButton>();
            // ItemsPerRow is captured so the generated step expects the same layout value.
            this.itemsPerRow = ddl.ItemsPerRow;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorSplitButtonItemsPerRowVerificationDescriptor(ControlElement, itemsPerRow);
        }
    }

    /// <summary>
    /// Displays a verification quick task for a rad editor mode.
    /// </summary>
    public class EditorModeQuickTask : RadControlQuickTask
    {
        EditorMode mode;

        /// <summary>
        /// ToString on the enum gives the member's name, so the message shows the mode name in
        /// quotes.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("mode is: '{0}'", mode.ToString()); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Bound under "RadEditor" itself rather than a toolbar part, as are the full-screen,
            // height and html tasks below.
            base.Initialize(currentElement, "RadEditor");
            RadEditor editor = this.ControlElement.As<RadEditor>();
            // Mode is captured once and becomes the expected mode of the generated step.
            this.mode = editor.Mode;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorModeVerificationDescriptor(ControlElement, mode);
        }
    }

    /// <summary>
    /// EditorFullScreenQuickTask
    /// </summary>
    public class EditorFullScreenQuickTask : RadControlIsOrIsNotQuickTask
    {
        bool isFullScreen;

        /// <summary>
        /// With isFullScreen false the message reads "is not in full screen."
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("{0} in full screen.", isFullScreen? "is" : "is not"); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            RadEditor editor = this.ControlElement.As<RadEditor>();
            // IsFullScreen is read at Initialize time; toggling full screen later does not update
            // this task.
            this.isFullScreen = editor.IsFullScreen;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new EditorFullScreenVerificationDescriptor(ControlElement, isFullScreen);
        }
    }

    /// <summary>
    /// EditorHeightQuickTask
    /// </summary>
    public class EditorHeightQuickTask : RadControlQuickTask
    {
        int height;

        /// <summary>
        /// With height 300 the message reads "height is: '300'".
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("height is: '{0}'", height.ToString()); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            RadEditor editor = this.ControlElement.As<RadEditor>();
            // Height is an int here; the descriptor receives it as the expected dimension value.
            this.height = editor.Height;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // The dimensions descriptor is told by EditorDimensionType.Height which dimension to
            // compare, so this task produces a height check.
            return new EditorDimensionsVerificationDescriptor(ControlElement, EditorDimensionType.Height, height);
        }
    }

    /// <summary>
    /// EditorHtmlQuickTask
    /// </summary>
    public class EditorHtmlQuickTask : RadControlQuickTask
    {
        string html;

        /// <summary>
        /// The whole editor html is embedded in the message, so long content gives a long message.
        /// </summary>
        protected override string DisplayMessage { get { return string.Format("html is: '{0}'", html); } }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement, "RadEditor");
            RadEditor editor = this.ControlElement.As<RadEditor>();
            // Html is captured once and becomes the expected string of the generated step.
            this.html = editor.Html;

            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            // new StringCompareType() yields that type's default value, so the compare mode of the
            // generated step is fixed here and not taken from the element.
            return new EditorHtmlVerificationDescriptor(ControlElement, html, new StringCompareType());
        }
    }
}

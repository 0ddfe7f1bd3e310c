using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Editor
{
    /// <summary>
    /// A boolean state of a RadEditor tool (command, drop-down, split button or mode command) that is or is not
    /// on: the shared part of the tool state descriptors that the quick tasks of RadEditorDesignerQuickTasks.cs
    /// create and the tool translators offer, each reading its own property of its tool. The tool's command
    /// name, taken when the step is made, names the tool in the step text.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorToolStateVerificationDescriptor")]
    public abstract class EditorToolStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string commandName;

        protected EditorToolStateVerificationDescriptor() { }

        /// <summary>
        /// The target is the tool's name as its quick task and its actions name it (e.g. "RadEditorCommand");
        /// the expected state becomes Is or IsNot.
        /// </summary>
        protected EditorToolStateVerificationDescriptor(string target, Element tool, bool expected, string commandName)
            : base(target, tool)
        {
            this.commandName = commandName;
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, ToolType);
        }

        /// <summary>
        /// The tool's command name, e.g. "Bold".
        /// </summary>
        [DataMember(Name = "CommandName")]
        [Description("The command name of the tool.")]
        [Category("Behavior")]
        [ReadOnly(true)]
        public string CommandName
        {
            get { return commandName; }
            set
            {
                commandName = value;
                OnPropertyChanged("CommandName");
            }
        }

        /// <summary>
        /// The 046 control class of the tool.
        /// </summary>
        protected abstract Type ToolType { get; }

        /// <summary>
        /// The tool property read, as the generated code names it.
        /// </summary>
        protected abstract string PropertyName { get; }

        /// <summary>
        /// The step text's words, e.g. "enabled" in "'Bold' is enabled.".
        /// </summary>
        protected abstract string StateText { get; }

        protected abstract bool ReadState(Element tool);

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' {1} state", CommandName, StateText);
                }
                return string.Format("'{0}' {1} {2}.", CommandName, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", StateText);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0} '{1}': {2} verification failed", ControlName, CommandName, StateText); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add(PropertyName, ReadState(ControlElement));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<bool>(PropertyName), expected);
        }

        public override void ToCode()
        {
            ToCode(ToolType, PropertyName);
        }
    }

    /// <summary>
    /// Verifies that a RadEditor tool command is or is not enabled.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorCommandEnabledVerificationDescriptor")]
    public class EditorCommandEnabledVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorCommandEnabledVerificationDescriptor() { }

        public EditorCommandEnabledVerificationDescriptor(Element radEditorCommand, bool expected, string commandName)
            : base("RadEditorCommand", radEditorCommand, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorCommand); } }

        protected override string PropertyName { get { return "Enabled"; } }

        protected override string StateText { get { return "enabled"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorCommand>().Enabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorCommandEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor tool command is or is not switched on.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorCommandIsOnVerificationDescriptor")]
    public class EditorCommandIsOnVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorCommandIsOnVerificationDescriptor() { }

        public EditorCommandIsOnVerificationDescriptor(Element radEditorCommand, bool expected, string commandName)
            : base("RadEditorCommand", radEditorCommand, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorCommand); } }

        protected override string PropertyName { get { return "IsOn"; } }

        protected override string StateText { get { return "switched on"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorCommand>().IsOn; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorCommandIsOnQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor drop-down is or is not enabled.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorDropDownEnabledVerificationDescriptor")]
    public class EditorDropDownEnabledVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorDropDownEnabledVerificationDescriptor() { }

        public EditorDropDownEnabledVerificationDescriptor(Element radEditorDropDown, bool expected, string commandName)
            : base("RadEditorDropDown", radEditorDropDown, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorDropDown); } }

        protected override string PropertyName { get { return "Enabled"; } }

        protected override string StateText { get { return "enabled"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorDropDown>().Enabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor drop-down is or is not switched on.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorDropDownIsOnVerificationDescriptor")]
    public class EditorDropDownIsOnVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorDropDownIsOnVerificationDescriptor() { }

        public EditorDropDownIsOnVerificationDescriptor(Element radEditorDropDown, bool expected, string commandName)
            : base("RadEditorDropDown", radEditorDropDown, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorDropDown); } }

        protected override string PropertyName { get { return "IsOn"; } }

        protected override string StateText { get { return "switched on"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorDropDown>().IsOn; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownIsOnQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor drop-down is or is not expanded.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorDropDownExpandedVerificationDescriptor")]
    public class EditorDropDownExpandedVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorDropDownExpandedVerificationDescriptor() { }

        public EditorDropDownExpandedVerificationDescriptor(Element radEditorDropDown, bool expected, string commandName)
            : base("RadEditorDropDown", radEditorDropDown, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorDropDown); } }

        protected override string PropertyName { get { return "IsExpanded"; } }

        protected override string StateText { get { return "expanded"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorDropDown>().IsExpanded; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownExpandedQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor split button is or is not enabled.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSplitButtonEnabledVerificationDescriptor")]
    public class EditorSplitButtonEnabledVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorSplitButtonEnabledVerificationDescriptor() { }

        public EditorSplitButtonEnabledVerificationDescriptor(Element radEditorSplitButton, bool expected, string commandName)
            : base("RadEditorSplitButton", radEditorSplitButton, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorSplitButton); } }

        protected override string PropertyName { get { return "Enabled"; } }

        protected override string StateText { get { return "enabled"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorSplitButton>().Enabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor split button is or is not switched on.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSplitButtonIsOnVerificationDescriptor")]
    public class EditorSplitButtonIsOnVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorSplitButtonIsOnVerificationDescriptor() { }

        public EditorSplitButtonIsOnVerificationDescriptor(Element radEditorSplitButton, bool expected, string commandName)
            : base("RadEditorSplitButton", radEditorSplitButton, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorSplitButton); } }

        protected override string PropertyName { get { return "IsOn"; } }

        protected override string StateText { get { return "switched on"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorSplitButton>().IsOn; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonIsOnQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor split button is or is not expanded.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSplitButtonExpandedVerificationDescriptor")]
    public class EditorSplitButtonExpandedVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorSplitButtonExpandedVerificationDescriptor() { }

        public EditorSplitButtonExpandedVerificationDescriptor(Element radEditorSplitButton, bool expected, string commandName)
            : base("RadEditorSplitButton", radEditorSplitButton, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorSplitButton); } }

        protected override string PropertyName { get { return "IsExpanded"; } }

        protected override string StateText { get { return "expanded"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorSplitButton>().IsExpanded; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonExpandedQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a RadEditor mode command (Design, Html, Preview ...) is or is not the selected one.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorModeCommandSelectedVerificationDescriptor")]
    public class EditorModeCommandSelectedVerificationDescriptor : EditorToolStateVerificationDescriptor
    {
        public EditorModeCommandSelectedVerificationDescriptor() { }

        public EditorModeCommandSelectedVerificationDescriptor(Element radEditorModeCommand, bool expected, string commandName)
            : base("RadEditorModeCommand", radEditorModeCommand, expected, commandName) { }

        protected override Type ToolType { get { return typeof(EditorModeCommand); } }

        protected override string PropertyName { get { return "Selected"; } }

        protected override string StateText { get { return "selected"; } }

        protected override bool ReadState(Element tool) { return tool.As<EditorModeCommand>().Selected; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorModeCommandSelectedQuickTask() };
        }
    }
}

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
    // The editor's and its tools' value, count and state descriptors that the quick tasks of
    // RadEditorDesignerQuickTasks.cs create and the editor translators offer, written after the
    // older editor descriptors of Telerik.Web.UI.Translators and this folder's text, selection html,
    // toolbar mode and tool count descriptors, on this part's design API.

    /// <summary>
    /// Verifies the Html of RadEditor.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorHtmlVerificationDescriptor")]
    [Sentence("Editor Html", "The html of Editor {CompareType} {Html}")]
    public class EditorHtmlVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private string html;

        public EditorHtmlVerificationDescriptor() { }

        public EditorHtmlVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType)
            : base("RadEditor", radEditor)
        {
            html = expected;
            this.CompareType = compareType;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        /// <summary>
        /// The expected html.
        /// </summary>
        [DataMember(Name = "Html")]
        [Description("The RadEditor content html.")]
        [Category("Behavior")]
        [DataDriven]
        [SentenceParam("html?", IsExtractedValue = true)]
        public string Html
        {
            get { return html; }
            set
            {
                html = value;
                OnPropertyChanged("Html");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "html";
                }
                return string.Format("html '{0}' '{1}'.", this.CompareType.ToString(), this.Html);
            }
        }

        protected override string FailureMessage { get { return "RadEditor html verification failed!"; } }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Html", ControlElement.As<RadEditor>().Html);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<string>("Html"), BindData<string>("Html"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadEditor), "Html");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorHtmlQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that RadEditor is or is not in full screen mode.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorFullScreenVerificationDescriptor")]
    public class EditorFullScreenVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public EditorFullScreenVerificationDescriptor() { }

        public EditorFullScreenVerificationDescriptor(Element radEditor, bool expected)
            : base("RadEditor", radEditor)
        {
            IsOrIsNot = expected ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "full screen state";
                }
                return string.Format("{0} in full screen.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage { get { return "RadEditor: full screen verification failed"; } }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("IsFullScreen", ControlElement.As<RadEditor>().IsFullScreen);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<bool>("IsFullScreen"), expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadEditor), "IsFullScreen");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorFullScreenQuickTask() };
        }
    }

    /// <summary>
    /// Verifies RadEditor's Mode (Design, Html, Preview ...).
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorModeVerificationDescriptor")]
    public class EditorModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private EditorMode mode;

        public EditorModeVerificationDescriptor() { }

        public EditorModeVerificationDescriptor(Element radEditor, EditorMode expected)
            : base("RadEditor", radEditor)
        {
            mode = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        /// <summary>
        /// The expected RadEditor mode.
        /// </summary>
        [DataMember(Name = "Mode")]
        [SentenceParam("", IsExtractedValue = true)]
        [DataDriven]
        [Description("Current RadEditor mode.")]
        [Category("Behavior")]
        public EditorMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                OnPropertyChanged("Mode");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "mode";
                }
                return string.Format("mode {0}: {1}.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", this.Mode.ToString());
            }
        }

        protected override string FailureMessage { get { return "RadEditor: mode verification failed"; } }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Mode", ControlElement.As<RadEditor>().Mode);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<EditorMode>("Mode") == this.Mode, expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadEditor), "Mode", typeof(EditorMode), this.Mode);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorModeQuickTask() };
        }
    }

    /// <summary>
    /// Verifies RadEditor's width or height (in pixels), the dimension chosen by DimensionType.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorDimensionsVerificationDescriptor")]
    public class EditorDimensionsVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private EditorDimensionType dimensionType;
        private int value;

        public EditorDimensionsVerificationDescriptor() { }

        public EditorDimensionsVerificationDescriptor(Element radEditor, EditorDimensionType dimensionType, int expected)
            : base("RadEditor", radEditor)
        {
            this.dimensionType = dimensionType;
            this.value = expected;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadEditor));
        }

        /// <summary>
        /// The dimension verified: Width or Height.
        /// </summary>
        [DataMember(Name = "DimensionType")]
        [Description("The RadEditor dimension to verify.")]
        [Category("Behavior")]
        public EditorDimensionType DimensionType
        {
            get { return dimensionType; }
            set
            {
                dimensionType = value;
                OnPropertyChanged("DimensionType");
            }
        }

        /// <summary>
        /// The expected width or height.
        /// </summary>
        [DataMember(Name = "Value")]
        [SentenceParam("Value?", IsExtractedValue = true)]
        [Description("The expected dimension.")]
        [Category("Behavior")]
        [DataDriven]
        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("Value");
            }
        }

        protected override string Description
        {
            get
            {
                string dimension = DimensionType.ToString().ToLowerInvariant();
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return dimension;
                }
                return string.Format("{0} '{1}' '{2}'.", dimension, this.CompareType, this.Value);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadEditor: {0} '{1}' verification failed", DimensionType.ToString().ToLowerInvariant(), this.CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadEditor editor = ControlElement.As<RadEditor>();
            dataStore.Add("Value", DimensionType == EditorDimensionType.Width ? editor.Width : editor.Height);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("Value"), BindData<int>("Value"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadEditor), DimensionType.ToString(), "Value");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorHeightQuickTask() };
        }
    }

    /// <summary>
    /// A count of a RadEditor tool (its items, or a split button's items per row) compared with an expected one:
    /// the shared part of the tools' count descriptors, each reading its own count of its tool.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorToolNumberVerificationDescriptor")]
    public abstract class EditorToolNumberVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int value;

        protected EditorToolNumberVerificationDescriptor() { }

        protected EditorToolNumberVerificationDescriptor(string target, Element tool, int expected)
            : base(target, tool)
        {
            this.value = expected;
            TargetsCustomControlTypes.Add(ControlName, ToolType);
        }

        /// <summary>
        /// The expected count.
        /// </summary>
        [DataMember(Name = "Value")]
        [SentenceParam("Value?", IsExtractedValue = true)]
        [Description("The expected value.")]
        [Category("Behavior")]
        [DataDriven]
        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("Value");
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
        /// The step text's words, e.g. "item count".
        /// </summary>
        protected abstract string ValueText { get; }

        protected abstract int ReadValue(Element tool);

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return ValueText;
                }
                return string.Format("{0} '{1}' '{2}'.", ValueText, this.CompareType, this.Value);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: {1} '{2}' verification failed", ControlName, ValueText, this.CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Value", ReadValue(ControlElement));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("Value"), BindData<int>("Value"));
        }

        public override void ToCode()
        {
            ToCode(ToolType, PropertyName, "Value");
        }
    }

    /// <summary>
    /// Verifies the item count of a RadEditor drop-down.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorDropDownItemCountVerificationDescriptor")]
    public class EditorDropDownItemCountVerificationDescriptor : EditorToolNumberVerificationDescriptor
    {
        public EditorDropDownItemCountVerificationDescriptor() { }

        public EditorDropDownItemCountVerificationDescriptor(Element radEditorDropDown, int itemCount)
            : base("RadEditorDropDown", radEditorDropDown, itemCount) { }

        protected override Type ToolType { get { return typeof(EditorDropDown); } }

        protected override string PropertyName { get { return "ItemCount"; } }

        protected override string ValueText { get { return "item count"; } }

        protected override int ReadValue(Element tool) { return tool.As<EditorDropDown>().ItemCount; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownItemCountQuickTask() };
        }
    }

    /// <summary>
    /// Verifies the item count of a RadEditor split button.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSplitButtonItemCountVerificationDescriptor")]
    public class EditorSplitButtonItemCountVerificationDescriptor : EditorToolNumberVerificationDescriptor
    {
        public EditorSplitButtonItemCountVerificationDescriptor() { }

        public EditorSplitButtonItemCountVerificationDescriptor(Element radEditorSplitButton, int itemCount)
            : base("RadEditorSplitButton", radEditorSplitButton, itemCount) { }

        protected override Type ToolType { get { return typeof(EditorSplitButton); } }

        protected override string PropertyName { get { return "ItemCount"; } }

        protected override string ValueText { get { return "item count"; } }

        protected override int ReadValue(Element tool) { return tool.As<EditorSplitButton>().ItemCount; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonItemCountQuickTask() };
        }
    }

    /// <summary>
    /// Verifies the items per row of a RadEditor split button.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSplitButtonItemsPerRowVerificationDescriptor")]
    public class EditorSplitButtonItemsPerRowVerificationDescriptor : EditorToolNumberVerificationDescriptor
    {
        public EditorSplitButtonItemsPerRowVerificationDescriptor() { }

        public EditorSplitButtonItemsPerRowVerificationDescriptor(Element radEditorSplitButton, int itemsPerRow)
            : base("RadEditorSplitButton", radEditorSplitButton, itemsPerRow) { }

        protected override Type ToolType { get { return typeof(EditorSplitButton); } }

        protected override string PropertyName { get { return "ItemsPerRow"; } }

        protected override string ValueText { get { return "item per row count"; } }

        protected override int ReadValue(Element tool) { return tool.As<EditorSplitButton>().ItemsPerRow; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSplitButtonItemsPerRowQuickTask() };
        }
    }

    /// <summary>
    /// A text value of a RadEditor tool (a drop-down's value, a spin box's value) compared with an expected one:
    /// the shared part of the tools' value descriptors. Their quick tasks give no compare type, so a new step
    /// compares exactly (StringCompareType's first member) until the user picks another.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorToolValueVerificationDescriptor")]
    public abstract class EditorToolValueVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private string value;

        protected EditorToolValueVerificationDescriptor() { }

        protected EditorToolValueVerificationDescriptor(string target, Element tool, string expected)
            : base(target, tool)
        {
            this.value = expected;
            TargetsCustomControlTypes.Add(ControlName, ToolType);
        }

        /// <summary>
        /// The expected value.
        /// </summary>
        [DataMember(Name = "Value")]
        [SentenceParam("value?", IsExtractedValue = true)]
        [Description("The expected value.")]
        [Category("Behavior")]
        [DataDriven]
        public string Value
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("Value");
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

        protected abstract string ReadValue(Element tool);

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "value";
                }
                return string.Format("value '{0}' '{1}'.", this.CompareType, this.Value);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: value verification failed", ControlName); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Value", ReadValue(ControlElement));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<string>("Value"), BindData<string>("Value"));
        }

        public override void ToCode()
        {
            ToCode(ToolType, PropertyName, "Value");
        }
    }

    /// <summary>
    /// Verifies the value of a RadEditor drop-down.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorDropDownValueVerificationDescriptor")]
    public class EditorDropDownValueVerificationDescriptor : EditorToolValueVerificationDescriptor
    {
        public EditorDropDownValueVerificationDescriptor() { }

        public EditorDropDownValueVerificationDescriptor(Element radEditorDropDown, string expected)
            : base("RadEditorDropDown", radEditorDropDown, expected) { }

        protected override Type ToolType { get { return typeof(EditorDropDown); } }

        protected override string PropertyName { get { return "DropDownValue"; } }

        protected override string ReadValue(Element tool) { return tool.As<EditorDropDown>().DropDownValue; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorDropDownValueQuickTask() };
        }
    }

    /// <summary>
    /// Verifies the value of a RadEditor spin box.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadEditor", Name = "EditorSpinBoxValueVerificationDescriptor")]
    public class EditorSpinBoxValueVerificationDescriptor : EditorToolValueVerificationDescriptor
    {
        public EditorSpinBoxValueVerificationDescriptor() { }

        public EditorSpinBoxValueVerificationDescriptor(Element radEditorSpinBox, string expected)
            : base("RadEditorSpinBox", radEditorSpinBox, expected) { }

        protected override Type ToolType { get { return typeof(EditorSpinBox); } }

        protected override string PropertyName { get { return "SpinBoxValue"; } }

        protected override string ReadValue(Element tool) { return tool.As<EditorSpinBox>().SpinBoxValue; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new EditorSpinBoxValueQuickTask() };
        }
    }
}

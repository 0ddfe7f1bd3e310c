using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.PivotGrid
{
    /// <summary>
    /// Verifies the LayoutType of the RadPivotGrid configuration panel (offered by ConfigPanelLayoutTypeQuickTask).
    /// </summary>
    [DataContract(Name = "ConfigPanelLayoutTypeVerificationDescriptor")]
    [Serializable]
    public class ConfigPanelLayoutTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private PivotGridConfigurationPanelLayoutType _layoutType;

        public ConfigPanelLayoutTypeVerificationDescriptor(Element panel, PivotGridConfigurationPanelLayoutType layoutType)
          : base("RadPivotGridConfigurationPanel", panel)
        {
            IsOrIsNot = SimpleBooleanLogic.Is;
            this._layoutType = layoutType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridConfigurationPanel));
        }

        public ConfigPanelLayoutTypeVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridConfigurationPanel));
        }

        [Category("Behavior")]
        [DataMember]
        [Description("The layout type of the configuration panel.")]
        public PivotGridConfigurationPanelLayoutType LayoutType
        {
            get { return _layoutType; }
            set
            {
                this._layoutType = value;
                OnPropertyChanged("LayoutType");
            }
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return "configuration panel layout type value.";
                else
                    return string.Format("configuration panel layout type {0} '{1}'.", IsOrIsNot, LayoutType);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadPivotGrid: configuration panel layout type verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ConfigPanelLayoutTypeQuickTask() };
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("LayoutType", this.ControlElement.As<PivotGridConfigurationPanel>().LayoutType.ToString());
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string extracted = dataStore.GetValue<string>("LayoutType");
            string layoutType = this.BindData<PivotGridConfigurationPanelLayoutType>("LayoutType").ToString();

            return this.GenerateVerificationResult(extracted, layoutType);
        }

        public override void ToCode()
        {
            ToCode(typeof(PivotGridConfigurationPanel), "LayoutType", typeof(PivotGridConfigurationPanelLayoutType), LayoutType);
        }
    }

    /// <summary>
    /// A boolean setting of the RadPivotGrid configuration panel that is or is not on: the shared part of the
    /// defer layout update, fields context menu and fields drag-drop descriptors.
    /// </summary>
    [DataContract(Name = "ConfigPanelStateVerificationDescriptor")]
    [Serializable]
    public abstract class ConfigPanelStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        protected ConfigPanelStateVerificationDescriptor(Element panel, bool value)
          : base("RadPivotGridConfigurationPanel", panel)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridConfigurationPanel));
        }

        protected ConfigPanelStateVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(PivotGridConfigurationPanel));
        }

        /// <summary>
        /// The panel property read, as the step and the generated code name it.
        /// </summary>
        protected abstract string PropertyName { get; }

        /// <summary>
        /// The words of the step text, e.g. "fields drag-drop".
        /// </summary>
        protected abstract string SettingText { get; }

        protected abstract bool ReadState(PivotGridConfigurationPanel panel);

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("configuration panel {0} state.", SettingText);
                else
                    return string.Format("configuration panel {0} {1} enabled.", SettingText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadPivotGrid: configuration panel {0} verification failed!", SettingText); }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add(PropertyName, ReadState(this.ControlElement.As<PivotGridConfigurationPanel>()));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return this.GenerateVerificationResult(dataStore.GetValue<bool>(PropertyName), expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(PivotGridConfigurationPanel), PropertyName);
        }
    }

    /// <summary>
    /// Verifies whether the configuration panel defers the layout update (offered by ConfigPanelDeferLayoutUpdateQuickTask).
    /// </summary>
    [DataContract(Name = "ConfigPanelDeferLayoutUpdateVerificationDescriptor")]
    [Serializable]
    public class ConfigPanelDeferLayoutUpdateVerificationDescriptor : ConfigPanelStateVerificationDescriptor
    {
        public ConfigPanelDeferLayoutUpdateVerificationDescriptor(Element panel, bool value) : base(panel, value) { }

        public ConfigPanelDeferLayoutUpdateVerificationDescriptor() { }

        protected override string PropertyName { get { return "DeferLayoutUpdate"; } }

        protected override string SettingText { get { return "defer layout update"; } }

        protected override bool ReadState(PivotGridConfigurationPanel panel) { return panel.DeferLayoutUpdate; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ConfigPanelDeferLayoutUpdateQuickTask() };
        }
    }

    /// <summary>
    /// Verifies whether the configuration panel's fields context menu is enabled (offered by
    /// ConfigPanelFieldsContextMenuEnabledQuickTask).
    /// </summary>
    [DataContract(Name = "ConfigPanelFieldsContextMenuEnabledVerificationDescriptor")]
    [Serializable]
    public class ConfigPanelFieldsContextMenuEnabledVerificationDescriptor : ConfigPanelStateVerificationDescriptor
    {
        public ConfigPanelFieldsContextMenuEnabledVerificationDescriptor(Element panel, bool value) : base(panel, value) { }

        public ConfigPanelFieldsContextMenuEnabledVerificationDescriptor() { }

        protected override string PropertyName { get { return "FieldsContextMenuEnabled"; } }

        protected override string SettingText { get { return "fields context menu"; } }

        protected override bool ReadState(PivotGridConfigurationPanel panel) { return panel.FieldsContextMenuEnabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ConfigPanelFieldsContextMenuEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Verifies whether the configuration panel's fields drag-drop is enabled (offered by
    /// ConfigPanelFieldsDragDropEnabledQuickTask).
    /// </summary>
    [DataContract(Name = "ConfigPanelFieldsDragDropEnabledVerificationDescriptor")]
    [Serializable]
    public class ConfigPanelFieldsDragDropEnabledVerificationDescriptor : ConfigPanelStateVerificationDescriptor
    {
        public ConfigPanelFieldsDragDropEnabledVerificationDescriptor(Element panel, bool value) : base(panel, value) { }

        public ConfigPanelFieldsDragDropEnabledVerificationDescriptor() { }

        protected override string PropertyName { get { return "DragDropEnabled"; } }

        protected override string SettingText { get { return "fields drag-drop"; } }

        protected override bool ReadState(PivotGridConfigurationPanel panel) { return panel.DragDropEnabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ConfigPanelFieldsDragDropEnabledQuickTask() };
        }
    }

    /// <summary>
    /// Compares the fields count of a configuration panel's fields container with an expected number (offered by
    /// ConfigurationPanelContainerFieldsCountQuickTask).
    /// </summary>
    [DataContract(Name = "ConfigurationPanelContainerFieldsCountVerificationDescriptor")]
    [Serializable]
    public class ConfigurationPanelContainerFieldsCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;
        private FieldType containerType;

        public ConfigurationPanelContainerFieldsCountVerificationDescriptor(Element container, FieldType containerType, int count)
            : base("ConfigurationPanelFieldsContainer", container)
        {
            this.count = count;
            this.containerType = containerType;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(ConfigurationPanelFieldsContainer));
        }

        public ConfigurationPanelContainerFieldsCountVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(ConfigurationPanelFieldsContainer));
        }

        [Category("Behavior")]
        [SentenceParam("Fields count?", IsExtractedValue = true)]
        [Description("The fields count of the container.")]
        [DataDriven]
        [DataMember(Name = "FieldsCount")]
        public int FieldsCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("FieldsCount");
            }
        }

        [Category("Behavior")]
        [Description("The container type.")]
        [DataMember(Name = "ContainerType")]
        public FieldType ContainerType
        {
            get { return containerType; }
            set
            {
                containerType = value;
                OnPropertyChanged("ContainerType");
            }
        }

        protected override string Description
        {
            get
            {
                string container = ContainerType.ToString().Replace("Visible", "");
                if (this.StepType == AutomationDescriptorType.Extraction)
                    return string.Format("'{0}' container fields count", container);
                return string.Format("'{0}' container fields count '{1}' '{2}'.", container, CompareType, FieldsCount);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("{0}: container fields count '{1}' verification failed", "RadPivotGrid", CompareType); }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("FieldsCount", this.ControlElement.As<ConfigurationPanelFieldsContainer>().FieldsCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("FieldsCount"), BindData<int>("FieldsCount"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ConfigurationPanelContainerFieldsCountQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(ConfigurationPanelFieldsContainer), "FieldsCount", "FieldsCount");
        }
    }
}

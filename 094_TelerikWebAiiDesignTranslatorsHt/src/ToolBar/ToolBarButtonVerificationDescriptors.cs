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

namespace Telerik.WebAii.Design.Translators.Html.ToolBar
{
    /// <summary>
    /// Verifies that a tool bar button is or is not checked (ButtonCheckedQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolBarButtonCheckedStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    public class ToolBarButtonCheckedStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string itemText;
        private int itemIndex;

        public ToolBarButtonCheckedStateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarButton));
        }

        public ToolBarButtonCheckedStateVerificationDescriptor(Element button, string text, int index, bool isChecked)
            : base("RadToolBarButton", button)
        {
            itemText = text;
            itemIndex = index;
            IsOrIsNot = isChecked ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarButton));
        }

        [Category("Behavior")]
        [Description("The text of the button.")]
        [DataMember(Name = "ItemText")]
        [ReadOnly(true)]
        public string ItemText
        {
            get { return itemText; }
            set
            {
                itemText = value;
                OnPropertyChanged("ItemText");
            }
        }

        [Category("Behavior")]
        [Description("The index of the button.")]
        [DataMember(Name = "ItemIndex")]
        [ReadOnly(true)]
        public int ItemIndex
        {
            get { return itemIndex; }
            set
            {
                itemIndex = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' checked state", ItemText);
                }
                return string.Format("'{0}' {1} checked.", ItemText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadToolBar button '{0}' checked state verification failed", ItemText); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Checked", ControlElement.As<RadToolBarButton>().Checked);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("Checked"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadToolBarButton), "Checked");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonCheckedQuickTask() };
        }
    }

    /// <summary>
    /// Compares the group of a tool bar button with an expected name (ButtonGroupQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ToolBarButtonGroupVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    public class ToolBarButtonGroupVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private int buttonIndex;
        private string buttonText;
        private string group;

        public ToolBarButtonGroupVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarButton));
        }

        public ToolBarButtonGroupVerificationDescriptor(Element button, int index, string text, string group)
            : base("RadToolBarButton", button)
        {
            buttonIndex = index;
            buttonText = text;
            this.group = group;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarButton));
        }

        [Category("Behavior")]
        [Description("The text of the button.")]
        [DataMember(Name = "ButtonText")]
        [ReadOnly(true)]
        public string ButtonText
        {
            get { return buttonText; }
            set
            {
                buttonText = value;
                OnPropertyChanged("ButtonText");
            }
        }

        [Category("Behavior")]
        [Description("The index of the button.")]
        [DataMember(Name = "ButtonIndex")]
        [ReadOnly(true)]
        public int ButtonIndex
        {
            get { return buttonIndex; }
            set
            {
                buttonIndex = value;
                OnPropertyChanged("ButtonIndex");
            }
        }

        [Category("Behavior")]
        [Description("The group of the button.")]
        [DataMember(Name = "Group")]
        [DataDriven]
        public string Group
        {
            get { return group; }
            set
            {
                group = value;
                OnPropertyChanged("Group");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' group", ButtonText);
                }
                return string.Format("'{0}' group '{1}' '{2}'.", ButtonText, CompareType, Group);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadToolBar button '{0}' group '{1}' verification failed", ButtonText, CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Group", ControlElement.As<RadToolBarButton>().Group);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<string>("Group"), this.BindData<string>("Group"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadToolBarButton), "Group");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonGroupQuickTask() };
        }
    }

    /// <summary>
    /// Verifies that a tool bar drop-down button's list is or is not open (DropDownButtonDropDownstateQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "DropDownButtonDropDownstateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    public class DropDownButtonDropDownstateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public DropDownButtonDropDownstateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarDropDownButton));
        }

        public DropDownButtonDropDownstateVerificationDescriptor(Element dropDown, bool isOpen)
            : base("RadToolBarDropDownButton", dropDown)
        {
            IsOrIsNot = isOpen ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarDropDownButton));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "drop-down open state";
                }
                return string.Format("drop-down {0} open.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadToolBar drop-down button open state verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("DropDownVisible", ControlElement.As<RadToolBarDropDownButton>().DropDownVisible);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("DropDownVisible"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadToolBarDropDownButton), "DropDownVisible");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DropDownButtonDropDownstateQuickTask() };
        }
    }

    /// <summary>
    /// Compares the number of buttons in a tool bar drop-down button with an expected number
    /// (DropDownButtonItemCountQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "DropDownButtonItemCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadToolBar")]
    public class DropDownButtonItemCountVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        private int count;

        public DropDownButtonItemCountVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarDropDownButton));
        }

        public DropDownButtonItemCountVerificationDescriptor(Element dropDown, int count)
            : base("RadToolBarDropDownButton", dropDown)
        {
            this.count = count;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadToolBarDropDownButton));
        }

        [Category("Behavior")]
        [Description("The number of buttons in the drop-down.")]
        [DataMember(Name = "ButtonCount")]
        [DataDriven]
        public int ButtonCount
        {
            get { return count; }
            set
            {
                count = value;
                OnPropertyChanged("ButtonCount");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "button count";
                }
                return string.Format("button count '{0}' '{1}'.", CompareType, ButtonCount);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadToolBar drop-down button count '{0}' verification failed", CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ButtonCount", ControlElement.As<RadToolBarDropDownButton>().ButtonCount);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("ButtonCount"), this.BindData<int>("ButtonCount"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadToolBarDropDownButton), "ButtonCount");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DropDownButtonItemCountQuickTask() };
        }
    }
}

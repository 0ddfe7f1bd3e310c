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

namespace Telerik.WebAii.Design.Translators.Html.Button
{
    /// <summary>
    /// Verifies whether a RadButton posts back automatically (AutoPostBackQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "AutoPostBackVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadButton")]
    public class AutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public AutoPostBackVerificationDescriptor()
        {
        }

        public AutoPostBackVerificationDescriptor(Element button, bool value)
            : base("RadButton", button)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "auto postback enabled state";
                }
                return String.Format("auto postback {0} enabled.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadButton: auto postback enabled verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AutoPostBackQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("AutoPostBack", ControlElement.As<RadButton>().AutoPostBack);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("AutoPostBack"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadButton), "AutoPostBack");
        }
    }

    /// <summary>
    /// Verifies whether a RadButton is checked (ButtonCheckedQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "CheckedVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadButton")]
    public class CheckedVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public CheckedVerificationDescriptor()
        {
        }

        public CheckedVerificationDescriptor(Element button, bool isChecked)
            : base("RadButton", button)
        {
            IsOrIsNot = isChecked ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "checked state";
                }
                return String.Format("{0} checked.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadButton: checked verification failed!"; }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonCheckedQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Checked", ControlElement.As<RadButton>().Checked);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("Checked"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadButton), "Checked");
        }
    }

    /// <summary>
    /// Compares a RadButton's text with an expected string (ButtonTextQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "TextVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadButton")]
    public class TextVerificationDescriptor : StringComparerVerificationDescriptor
    {
        private string text;

        public TextVerificationDescriptor()
        {
        }

        public TextVerificationDescriptor(Element button, string text)
            : base("RadButton", button)
        {
            this.text = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        [Category("Behavior")]
        [DataMember(Name = "ButtonText")]
        [Description("Get or set the text of the button.")]
        [DataDriven()]
        public string ButtonText
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("ButtonText");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "text";
                }
                return String.Format("text '{0}' '{1}'.", CompareType, ButtonText);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RadButton: text '{0}' verification failed", CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonTextQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ButtonText", ControlElement.As<RadButton>().ButtonText);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<string>("ButtonText"), this.BindData<string>("ButtonText"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadButton), "ButtonText");
        }
    }

    /// <summary>
    /// Compares a toggle RadButton's selected toggle state index with an expected number
    /// (ButtonSelectedToggleStateIndexQuicktask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ButtonSelectedToggleStateIndexDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadButton")]
    public class ButtonSelectedToggleStateIndexDescriptor : NumberComparerVerificationDescriptor
    {
        private int index;

        public ButtonSelectedToggleStateIndexDescriptor()
        {
        }

        public ButtonSelectedToggleStateIndexDescriptor(Element button, int index)
            : base("RadButton", button)
        {
            this.index = index;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadButton));
        }

        [Category("Behavior")]
        [DataMember(Name = "SelectedToggleStateIndex")]
        [Description("Get or set the selected toggle state index of the button.")]
        [DataDriven()]
        public int SelectedToggleStateIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("SelectedToggleStateIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected toggle state index";
                }
                return String.Format("selected toggle state index '{0}' '{1}'.", CompareType, SelectedToggleStateIndex);
            }
        }

        protected override string FailureMessage
        {
            get { return String.Format("RadButton: selected toggle state index '{0}' verification failed", CompareType); }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ButtonSelectedToggleStateIndexQuicktask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("SelectedToggleStateIndex", ControlElement.As<RadButton>().SelectedToggleStateIndex);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("SelectedToggleStateIndex"), this.BindData<int>("SelectedToggleStateIndex"));
        }

        public override void ToCode()
        {
            ToCode(typeof(RadButton), "SelectedToggleStateIndex");
        }
    }
}

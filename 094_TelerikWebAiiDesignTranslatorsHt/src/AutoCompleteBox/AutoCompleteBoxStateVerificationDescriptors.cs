using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;

namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    /// <summary>
    /// Verifies that the autocomplete box's input type (text or token) is or is not the expected one
    /// (offered by AutoCompleteBoxTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "InputTypeVerificationDescriptor")]
    public class InputTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private AutoCompleteBoxInputType inputType;

        public InputTypeVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        public InputTypeVerificationDescriptor(Element autoComplete, AutoCompleteBoxInputType inputType)
            : base("RadAutoCompleteBox", autoComplete)
        {
            this.inputType = inputType;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        [Category("Behavior")]
        [Description("The input type of the autocomplete box.")]
        [DataMember(Name = "InputType")]
        public AutoCompleteBoxInputType InputType
        {
            get { return inputType; }
            set
            {
                inputType = value;
                OnPropertyChanged("InputType");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "input type";
                }
                return string.Format("input type {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", InputType);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadAutoCompleteBox input type verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("InputType", ControlElement.As<RadAutoCompleteBox>().InputType);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = InputType.ToString();
            return GenerateVerificationResult(dataStore.GetValue<AutoCompleteBoxInputType>("InputType").ToString(), expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadAutoCompleteBox), "InputType", typeof(AutoCompleteBoxInputType), BindDataCode("InputType"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }
    }

    /// <summary>
    /// Verifies that the autocomplete box's drop-down popup is or is not visible (offered by
    /// AutoCompleteBoxTranslator).
    /// </summary>
    [Serializable]
    [DataContract(Name = "PopupVisibleVerificationDescriptor")]
    public class PopupVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public PopupVisibleVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        public PopupVisibleVerificationDescriptor(Element autoComplete, bool visible)
            : base("RadAutoCompleteBox", autoComplete)
        {
            IsOrIsNot = visible ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBox));
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "popup visible state";
                }
                return string.Format("popup {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadAutoCompleteBox popup visible verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("PopupVisible", ControlElement.As<RadAutoCompleteBox>().PopupVisible);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("PopupVisible"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadAutoCompleteBox), "PopupVisible");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }
    }
}

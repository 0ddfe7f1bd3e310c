using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.ComboBox
{
    /// <summary>
    /// A boolean state of a RadComboBox that is or is not on: the shared part of the combo's state descriptors,
    /// each reading its own property of the combo (offered by the quick tasks of ComboBoxTasks.cs).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public abstract class ComboBoxStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        protected ComboBoxStateVerificationDescriptor(Element combo, bool value)
            : base(combo)
        {
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        protected ComboBoxStateVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        /// <summary>
        /// The combo property read, as the generated code names it.
        /// </summary>
        protected abstract string PropertyName { get; }

        /// <summary>
        /// The step text's words, e.g. "checkboxes" in "checkboxes is enabled".
        /// </summary>
        protected abstract string StateText { get; }

        protected abstract bool ReadState(RadComboBox combo);

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("combo box {0} state", StateText);
                }
                return string.Format("combo box {0} {1}", StateText, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadComboBox: {0} verification failed", StateText); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add(PropertyName, ReadState(ControlElement.As<RadComboBox>()));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<bool>(PropertyName), expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), PropertyName);
        }
    }

    [Serializable]
    [DataContract(Name = "CheckBoxesEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class CheckBoxesEnabledVerificationDescriptor : ComboBoxStateVerificationDescriptor
    {
        public CheckBoxesEnabledVerificationDescriptor(Element combo, bool value) : base(combo, value) { }

        public CheckBoxesEnabledVerificationDescriptor() { }

        protected override string PropertyName { get { return "CheckBoxesEnabled"; } }

        protected override string StateText { get { return "checkboxes enabled"; } }

        protected override bool ReadState(RadComboBox combo) { return combo.CheckBoxesEnabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new CheckboxesEnabledQuickTask() };
        }
    }

    [Serializable]
    [DataContract(Name = "ComboBoxSimpleRenderingVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxSimpleRenderingVerificationDescriptor : ComboBoxStateVerificationDescriptor
    {
        public ComboBoxSimpleRenderingVerificationDescriptor(Element combo, bool value) : base(combo, value) { }

        public ComboBoxSimpleRenderingVerificationDescriptor() { }

        protected override string PropertyName { get { return "SimpleRendering"; } }

        protected override string StateText { get { return "simple rendering enabled"; } }

        protected override bool ReadState(RadComboBox combo) { return combo.SimpleRendering; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboSimpleRenderingEnabledQuickTask() };
        }
    }

    [Serializable]
    [DataContract(Name = "ComboBoxEnabledVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxEnabledVerificationDescriptor : ComboBoxStateVerificationDescriptor
    {
        public ComboBoxEnabledVerificationDescriptor(Element combo, bool value) : base(combo, value) { }

        public ComboBoxEnabledVerificationDescriptor() { }

        protected override string PropertyName { get { return "Enabled"; } }

        protected override string StateText { get { return "enabled"; } }

        protected override bool ReadState(RadComboBox combo) { return combo.Enabled; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboEnabledQuickTask() };
        }
    }

    [Serializable]
    [DataContract(Name = "DropDownOpenVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class DropDownOpenVerificationDescriptor : ComboBoxStateVerificationDescriptor
    {
        public DropDownOpenVerificationDescriptor(Element combo, bool value) : base(combo, value) { }

        public DropDownOpenVerificationDescriptor() { }

        protected override string PropertyName { get { return "DropDownVisible"; } }

        protected override string StateText { get { return "drop down open"; } }

        protected override bool ReadState(RadComboBox combo) { return combo.DropDownVisible; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new DropDownOpenQuickTask() };
        }
    }

    /// <summary>
    /// A number of a RadComboBox compared with an expected one: the shared part of the combo's count, width and
    /// index descriptors, each reading its own value of the combo.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxNumberVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public abstract class ComboBoxNumberVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        int number;

        protected ComboBoxNumberVerificationDescriptor(Element combo, int number)
            : base(combo)
        {
            this.number = number;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        protected ComboBoxNumberVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        [Category("Behavior")]
        [SentenceParam("Value?", IsExtractedValue = true)]
        [Description("The expected value.")]
        [DataDriven]
        [DataMember(Name = "Value")]
        public int Value
        {
            get { return number; }
            set
            {
                number = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// The step text's words, e.g. "checked item count".
        /// </summary>
        protected abstract string ValueText { get; }

        protected abstract int ReadValue(RadComboBox combo);

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("combo box {0}", ValueText);
                }
                return string.Format("combo box {0} '{1}' '{2}'.", ValueText, CompareType, Value);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadComboBox: {0} '{1}' verification failed", ValueText, CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Value", ReadValue(ControlElement.As<RadComboBox>()));
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("Value"), BindData<int>("Value"));
        }
    }

    [Serializable]
    [DataContract(Name = "ComboBoxCheckedItemCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxCheckedItemCountVerificationDescriptor : ComboBoxNumberVerificationDescriptor
    {
        public ComboBoxCheckedItemCountVerificationDescriptor(Element combo, int count) : base(combo, count) { }

        public ComboBoxCheckedItemCountVerificationDescriptor() { }

        protected override string ValueText { get { return "checked item count"; } }

        protected override int ReadValue(RadComboBox combo) { return combo.CheckedItems.Count; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboBoxCheckedItemCountQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), "CheckedItems.Count", "Value", true);
        }
    }

    [Serializable]
    [DataContract(Name = "ComboDropDownWidthVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboDropDownWidthVerificationDescriptor : ComboBoxNumberVerificationDescriptor
    {
        public ComboDropDownWidthVerificationDescriptor(Element combo, int width) : base(combo, width) { }

        public ComboDropDownWidthVerificationDescriptor() { }

        protected override string ValueText { get { return "drop down width"; } }

        protected override int ReadValue(RadComboBox combo) { return combo.DropDownWidth; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboDropDownWidthQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), "DropDownWidth", "Value");
        }
    }

    /// <summary>
    /// All items of the combo; with simple rendering they are counted by ItemCount rather than the Items collection,
    /// as ComboBoxItemCountQuickTask reads them.
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxItemCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxItemCountVerificationDescriptor : ComboBoxNumberVerificationDescriptor
    {
        public ComboBoxItemCountVerificationDescriptor(Element combo, int count) : base(combo, count) { }

        public ComboBoxItemCountVerificationDescriptor() { }

        protected override string ValueText { get { return "all item count"; } }

        protected override int ReadValue(RadComboBox combo) { return combo.SimpleRendering ? combo.ItemCount : combo.Items.Count; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboBoxItemCountQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), "Items.Count", "Value", true);
        }
    }

    [Serializable]
    [DataContract(Name = "ComboBoxVisibleItemCountVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxVisibleItemCountVerificationDescriptor : ComboBoxNumberVerificationDescriptor
    {
        public ComboBoxVisibleItemCountVerificationDescriptor(Element combo, int count) : base(combo, count) { }

        public ComboBoxVisibleItemCountVerificationDescriptor() { }

        protected override string ValueText { get { return "visible item count"; } }

        protected override int ReadValue(RadComboBox combo) { return combo.VisibleItems.Count; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboBoxVisibleItemCountQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), "VisibleItems.Count", "Value", true);
        }
    }

    [Serializable]
    [DataContract(Name = "ComboBoxSelectedIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxSelectedIndexVerificationDescriptor : ComboBoxNumberVerificationDescriptor
    {
        public ComboBoxSelectedIndexVerificationDescriptor(Element combo, int index) : base(combo, index) { }

        public ComboBoxSelectedIndexVerificationDescriptor() { }

        protected override string ValueText { get { return "selected index"; } }

        protected override int ReadValue(RadComboBox combo) { return combo.SelectedIndex; }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboSelectedIndexQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), "SelectedIndex", "Value");
        }
    }

    /// <summary>
    /// The combo's text is or is not the expected one (offered by ComboTextQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxTextIsOrIsNotVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxTextIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        string text;

        public ComboBoxTextIsOrIsNotVerificationDescriptor(Element combo, string text)
            : base(combo)
        {
            this.text = text;
            IsOrIsNot = SimpleBooleanLogic.Is;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        public ComboBoxTextIsOrIsNotVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBox));
        }

        [Category("Behavior")]
        [SentenceParam("text?", IsExtractedValue = true)]
        [Description("The combo box text.")]
        [DataDriven]
        [DataMember(Name = "Text")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "combo box text";
                }
                return string.Format("combo box text {0} '{1}'", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", Text);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadComboBox: text verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Text", ControlElement.As<RadComboBox>().Text);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<string>("Text") == BindData<string>("Text"), expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboTextQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBox), "Text", Text);
        }
    }

    /// <summary>
    /// The index of a combo item, named by its text, compared with an expected number (offered by ComboItemIndexQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxItemIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        string itemText;
        int index;

        public ComboBoxItemIndexVerificationDescriptor(Element item, string itemText, int index)
            : base("RadComboBoxItem", item)
        {
            this.itemText = itemText;
            this.index = index;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItem));
        }

        public ComboBoxItemIndexVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItem));
        }

        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The text of the item.")]
        [DataMember(Name = "ItemText")]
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
        [SentenceParam("Index?", IsExtractedValue = true)]
        [Description("The combo box item index.")]
        [DataDriven]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("item '{0}' index", ItemText);
                }
                return string.Format("item '{0}' index '{1}' '{2}'.", ItemText, CompareType, ItemIndex);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadComboBoxItem: item index '{0}' verification failed", CompareType); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ItemIndex", ControlElement.As<RadComboBoxItem>().Index);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("ItemIndex"), BindData<int>("ItemIndex"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ComboItemIndexQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBoxItem), "Index", "ItemIndex");
        }
    }

    /// <summary>
    /// A combo item, named by its text, is or is not selected, highlighted, enabled, visible or checked (offered by
    /// ItemSelectedQuickTask, ItemEnabledQuickTask and ItemCheckedQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "ComboBoxItemStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    public class ComboBoxItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        string itemText;
        ComboBoxItemState itemState;

        public ComboBoxItemStateVerificationDescriptor(Element item, string text, ComboBoxItemState state, bool value)
            : base("RadComboBoxItem", item)
        {
            this.itemText = text;
            this.itemState = state;
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItem));
        }

        public ComboBoxItemStateVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadComboBoxItem));
        }

        [Category("Behavior")]
        [ReadOnly(true)]
        [Description("The text of the item.")]
        [DataMember(Name = "text")]
        public string Text
        {
            get { return itemText; }
            set
            {
                itemText = value;
                OnPropertyChanged("Text");
            }
        }

        [Category("Behavior")]
        [SentenceParam("state?")]
        [Description("The combo box item state.")]
        [DataMember(Name = "State")]
        public ComboBoxItemState State
        {
            get { return itemState; }
            set
            {
                itemState = value;
                OnPropertyChanged("State");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("item '{0}' {1} state", Text, State.ToString().ToLower());
                }
                return string.Format("item '{0}' {1} {2}", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", State.ToString().ToLower());
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadComboBoxItem: item '{0}' state verification failed", State); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadComboBoxItem item = ControlElement.As<RadComboBoxItem>();
            bool actual;
            switch (State)
            {
                case ComboBoxItemState.Selected: actual = item.Selected; break;
                case ComboBoxItemState.Highlighted: actual = item.Highlighted; break;
                case ComboBoxItemState.Enabled: actual = item.Enabled; break;
                case ComboBoxItemState.Visible: actual = item.Visible; break;
                default: actual = item.Checked; break;
            }
            dataStore.Add("ItemState", actual);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool expected = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(dataStore.GetValue<bool>("ItemState"), expected);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ItemSelectedQuickTask(), new ItemEnabledQuickTask(), new ItemCheckedQuickTask() };
        }

        public override void ToCode()
        {
            ToCode(typeof(RadComboBoxItem), State.ToString());
        }
    }
}

using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    /// <summary>
    /// Compares the index of a RadListBox item with an expected number (offered by ListBoxItemTranslator).
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "ListBoxItemIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class ListBoxItemIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        int index;

        public ListBoxItemIndexVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));
        }

        public ListBoxItemIndexVerificationDescriptor(Element item, int index)
            : base(item)
        {
            this.index = index;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));
        }

        [Category("Behavior")]
        [SentenceParam("Index?", IsExtractedValue = true)]
        [Description("The ListBox item index.")]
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
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "item index";
                }
                return string.Format("item index '{0}' '{1}'.", CompareType, ItemIndex);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: item index '{1}' verification failed", "RadListBox", CompareType);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            dataStore.Add("ItemIndex", ControlElement.As<RadListBoxItem>().Index);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("ItemIndex"), BindData<int>("ItemIndex"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        public override void ToCode()
        {
            ToCode(typeof(RadListBoxItem), "Index", "ItemIndex");
        }
    }

    /// <summary>
    /// Verifies that a RadListBox item is or is not in a state: selected, checked, checkable, enabled or visible
    /// (offered by ListBoxItemTranslator).
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "ListBoxItemStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class ListBoxItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        ListBoxItemState state;

        public ListBoxItemStateVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));
        }

        public ListBoxItemStateVerificationDescriptor(Element item, ListBoxItemState state, bool value)
            : base(item)
        {
            this.state = state;
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBoxItem));
        }

        [Category("Behavior")]
        [SentenceParam("state?")]
        [Description("The ListBox item state.")]
        [DataMember(Name = "ItemState")]
        public ListBoxItemState ItemState
        {
            get { return state; }
            set
            {
                state = value;
                OnPropertyChanged("ItemState");
            }
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("item {0} state", ItemState);
                }
                return string.Format("item {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"), ItemState);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("ListBox item {0} state verification failed", ItemState);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            RadListBoxItem item = ControlElement.As<RadListBoxItem>();
            bool value = false;
            switch (ItemState)
            {
                case ListBoxItemState.Selected:
                    value = item.Selected;
                    break;
                case ListBoxItemState.Checked:
                    value = item.Checked;
                    break;
                case ListBoxItemState.Checkable:
                    value = item.Checkable;
                    break;
                case ListBoxItemState.Enabled:
                    value = item.Enabled;
                    break;
                case ListBoxItemState.Visible:
                    value = item.Visible;
                    break;
            }
            dataStore.Add("ItemState", value);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("ItemState"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        public override void ToCode()
        {
            // The state names are the RadListBoxItem property names.
            ToCode(typeof(RadListBoxItem), ItemState.ToString());
        }
    }

    /// <summary>
    /// Compares the selected index of a RadListBox with an expected number (offered by ListBoxTranslator).
    /// </summary>
    [System.Serializable]
    [DataContract(Name = "ListBoxSelectedIndexVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListBox")]
    public class ListBoxSelectedIndexVerificationDescriptor : NumberComparerVerificationDescriptor
    {
        int index;

        public ListBoxSelectedIndexVerificationDescriptor()
        {
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBox));
        }

        public ListBoxSelectedIndexVerificationDescriptor(Element list, int index)
            : base(list)
        {
            this.index = index;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadListBox));
        }

        [Category("Behavior")]
        [SentenceParam("Selected index?", IsExtractedValue = true)]
        [Description("The ListBox selected index.")]
        [DataDriven]
        [DataMember(Name = "SelectedIndex")]
        public int SelectedIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("SelectedIndex");
            }
        }

        protected override string Description
        {
            get
            {
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected index";
                }
                return string.Format("selected index '{0}' '{1}'.", CompareType, SelectedIndex);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: selected index '{1}' verification failed", "RadListBox", CompareType);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            dataStore.Add("SelectedIndex", ControlElement.As<RadListBox>().SelectedIndex);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<int>("SelectedIndex"), BindData<int>("SelectedIndex"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }

        public override void ToCode()
        {
            ToCode(typeof(RadListBox), "SelectedIndex");
        }
    }
}

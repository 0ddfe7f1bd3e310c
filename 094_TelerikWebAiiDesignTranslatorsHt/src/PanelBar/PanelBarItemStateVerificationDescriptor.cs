namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Verifies that a panel bar item is or is not in a state (expanded, enabled, focused, selected,
    /// visible, scrollable); offered by PanelBarItemTranslator.
    /// </summary>
    [DataContract(Name = "PanelBarItemStateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadPanelBar")]
    [Serializable]
    public class PanelBarItemStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string itemText;
        private PanelBarItemState itemState;

        public PanelBarItemStateVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        public PanelBarItemStateVerificationDescriptor(Element item, PanelBarItemState type, bool value, string text)
            : base("RadPanelBarItem", item)
        {
            itemState = type;
            itemText = text;
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        [Category("Behavior")]
        [Description("Get or set the text of the item.")]
        [DataMember(Name = "Text")]
        [ReadOnly(true)]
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
        [Description("Get or set the item state to validate.")]
        [DataMember(Name = "State")]
        public PanelBarItemState State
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
                    return string.Format("'{0}' {1} state", Text, State);
                }
                return string.Format("'{0}' {1} '{2}'", Text, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", State);
            }
        }

        protected override string FailureMessage
        {
            get { return string.Format("RadPanelBar item '{0}' state '{1}' verification failed", Text, State); }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadPanelBarItem target = ControlElement.As<RadPanelBarItem>();
            bool actualValue = false;
            switch (State)
            {
                case PanelBarItemState.Enabled:
                    actualValue = target.Enabled;
                    break;
                case PanelBarItemState.Expanded:
                    actualValue = target.Expanded;
                    break;
                case PanelBarItemState.Selected:
                    actualValue = target.Selected;
                    break;
                case PanelBarItemState.Focused:
                    actualValue = target.Focused;
                    break;
                case PanelBarItemState.Visible:
                    actualValue = target.Visible;
                    break;
                case PanelBarItemState.Scrollable:
                    actualValue = target.Scrollable;
                    break;
            }
            dataStore.Add("State", actualValue);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            return GenerateVerificationResult(dataStore.GetValue<bool>("State"), IsOrIsNot == SimpleBooleanLogic.Is);
        }

        public override void ToCode()
        {
            // The state names are the RadPanelBarItem property names.
            ToCode(typeof(RadPanelBarItem), State.ToString());
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[0];
        }
    }
}

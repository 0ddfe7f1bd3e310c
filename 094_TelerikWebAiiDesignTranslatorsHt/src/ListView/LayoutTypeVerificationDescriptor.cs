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

namespace Telerik.WebAii.Design.Translators.Html.ListView
{
    /// <summary>
    /// Verifies that the list view's current layout is or is not the expected one (LayoutTypeQuickTask).
    /// </summary>
    [Serializable]
    [DataContract(Name = "LayoutTypeVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadListView")]
    public class LayoutTypeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private PredefinedLayoutType layout;

        public LayoutTypeVerificationDescriptor()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadListView));
        }

        public LayoutTypeVerificationDescriptor(Element listView, PredefinedLayoutType layout)
            : base("RadListView", listView)
        {
            this.layout = layout;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadListView));
        }

        [Category("Behavior")]
        [Description("The layout of the list view.")]
        [DataMember(Name = "CurrentLayout")]
        public PredefinedLayoutType CurrentLayout
        {
            get { return layout; }
            set
            {
                layout = value;
                OnPropertyChanged("CurrentLayout");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "layout";
                }
                return string.Format("layout {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", CurrentLayout);
            }
        }

        protected override string FailureMessage
        {
            get { return "RadListView layout verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("CurrentLayout", ControlElement.As<RadListView>().CurrentLayout);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expected = CurrentLayout.ToString();
            return GenerateVerificationResult(dataStore.GetValue<PredefinedLayoutType>("CurrentLayout").ToString(), expected);
        }

        public override void ToCode()
        {
            ToCode(typeof(RadListView), "CurrentLayout", typeof(PredefinedLayoutType), BindDataCode("CurrentLayout"));
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new LayoutTypeQuickTask() };
        }
    }
}

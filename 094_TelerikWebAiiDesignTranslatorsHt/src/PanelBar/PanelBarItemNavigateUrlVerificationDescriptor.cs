namespace Telerik.WebAii.Design.Translators.Html.PanelBar
{
    using Common;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.ProjectModel;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.WebAii.Controls.Html;

    /// <summary>
    /// Contract name and namespace are what saved steps are matched on when read back, so renaming
    /// either stops existing steps of this kind from loading.
    /// </summary>
    [DataContract(Name = "PanelBarItemNavigateUrlVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadPanelBar")]
    [Serializable]
    public class PanelBarItemNavigateUrlVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region Fields

        private string navigateUrl;
        private string text;

        #endregion

        #region Constructors

        public PanelBarItemNavigateUrlVerificationDescriptor()
        {
        }

        /// <summary>
        /// PanelBarItemNavigateUrlQuickTask builds this from the live item, so the recorded URL becomes the
        /// expected value. It registers RadPanelBarItem as the custom control type the step targets.
        /// </summary>
        public PanelBarItemNavigateUrlVerificationDescriptor(Element item, string url, string text)
            : base("RadPanelBarItem", item)
        {
            this.navigateUrl = url;
            this.text = text;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadPanelBarItem));
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shown as read-only. In this class the text only labels the step and its failure message;
        /// the item is found through ControlElement.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "ItemText")]
        [ReadOnly(true)]
        [Description("Get or set the text of the item.")]
        [DataDriven()]
        public string ItemText
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("ItemText");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "NavigateUrl")]
        [Description("Get or set the navigate URL of the item.")]
        [DataDriven()]
        public string NavigateUrl
        {
            get
            {
                return navigateUrl;
            }
            set
            {
                navigateUrl = value;
                OnPropertyChanged("NavigateUrl");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return String.Format("'{0}' navigate URL", ItemText);
                }
                else
                {
                    return String.Format("'{0}' navigate URL '{1}' '{2}'.",
                                         ItemText, CompareType, NavigateUrl);
                }
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return String.Format("{0}: '{1}' navigate URL '{2}' verification failed",
                                         "RadPanelBarItem",
                                         ItemText,
                                         CompareType);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The "NavigateUrl" key written here must match the key Verify reads back.
        /// </summary>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            string url = ControlElement.As<RadPanelBarItem>().NavigateUrl;

            dataStore.Add("NavigateUrl", url);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("NavigateUrl");
            // The expected value is read through BindData under the [DataDriven] property's name,
            // not from the field directly.
            string expected = this.BindData<string>("NavigateUrl");

            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Generated code reads RadPanelBarItem.NavigateUrl, so this string must stay a real RadPanelBarItem
            // member name.
            ToCode(typeof(RadPanelBarItem), "NavigateUrl");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new PanelBarItemNavigateUrlQuickTask(),
            };
        }

        #endregion
    }
}

/*
 * Builds a test step that checks the navigate URL of a menu item as a string comparison. The
 * constructor stores the element, the expected URL and the item text. ExtractData stores the live
 * RadMenuItem.NavigateUrl under "NavigateUrl". Verify reads that value back and compares it with
 * the data-bound NavigateUrl property using the string-comparer base and its CompareType.
 * MenuItemText serves only the description and failure message.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Menu
{
    #region MenuItemNavigateUrlVerificationDescriptor

    /// <summary>
    /// Represents a verification descriptor for the <see cref="RadMenuItem"/> navigate URL value.
    /// </summary>
    [Serializable]
    [DataContract(Name = "MenuItemNavigateUrlVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadMenu")]
    public class MenuItemNavigateUrlVerificationDescriptor : StringComparerVerificationDescriptor
    {
        #region [Fields]

        // simple values
        private string navigateUrl;
        /// <summary>
        /// Item text used in messages only; it does not select the element.
        /// </summary>
        private string text;
        #endregion
        #region [c-tor]

        /// <summary>
        /// Creates an instance of the <see cref="MenuItemNavigateUrlVerificationDescriptor"/>
        /// </summary>
        public MenuItemNavigateUrlVerificationDescriptor()
        {
        }

        /// <summary>
        /// Creates an instance of the <see cref="MenuItemNavigateUrlVerificationDescriptor"/>
        /// </summary>
        public MenuItemNavigateUrlVerificationDescriptor(Element item, string url, string text)
            : base("Tab", item)
        {
            navigateUrl = url;
            this.text = text;
            // Maps the ControlName set by the base constructor to RadMenuItem, so the element
            // given here is handled as a menu item.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadMenuItem));
        }
        #endregion
        #region [Properties]

        /// <summary>
        /// Get or set the text of the menu item.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [Description("Get or set the text of the menu item.")]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name = "MenuItemText")]
        public string MenuItemText
        {
            get { return this.text; }
            set
            {
                this.text = value;
                // Notifies listeners under the property's own name so a bound editor refreshes the
                // text.
                OnPropertyChanged("MenuItemText");
            }
        }

        /// <summary>
        /// Get or set the navigate URL of the menu item.
        /// </summary>
        [Category("Behavior")]
        [Description("Get or set the navigate URL of the menu item.")]
        [SentenceParam("url", IsExtractedValue = true)]
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [DataMember(Name = "NavigateUrl")]
        public string NavigateUrl
        {
            get { return navigateUrl; }
            set
            {
                navigateUrl = value;
                // Raising the change keeps the editor in step when the expected URL is edited or
                // data-bound.
                OnPropertyChanged("NavigateUrl");
            }
        }

        #endregion
        #region [Verification Descriptor Overrides]

        protected override string Description
        {
            get
            {
                // In an extraction step only the subject is returned. Otherwise, for "Home" and
                // "/default.aspx" it reads: 'Home' navigate URL '<compare type>' '/default.aspx'.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' navigate URL", MenuItemText);
                }
                return string.Format("'{0}' navigate URL '{1}' '{2}'.", MenuItemText, CompareType, NavigateUrl);
            }
        }

        /// <summary>
        /// Names the compare type but neither the expected nor the actual URL, so a failing run
        /// needs the stored values to diagnose.
        /// </summary>
        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: '{1}' navigate URL '{2}' verification failed", "RadMenuItem", MenuItemText, CompareType);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The store key "NavigateUrl" is the same string Verify reads and the name of the
            // expected-value property.
            dataStore.Add("NavigateUrl", ControlElement.As<RadMenuItem>().NavigateUrl);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("NavigateUrl");
            // Expected URL comes through BindData for the NavigateUrl property, which carries the
            // DataDriven attribute.
            string expected = BindData<string>("NavigateUrl");

            // Actual first, expected second; CompareType decides how the strings are matched.
            return GenerateVerificationResult(actual, expected);
        }

        #endregion

        #region [To Code]

        public override void ToCode()
        {
            // Only the control type and the member to read are passed, unlike the index
            // descriptor, which also names the expected-value property.
            ToCode(typeof(RadMenuItem), "NavigateUrl");
        }

        #endregion

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            // One quick task is offered for this descriptor.
            return new ArtOfTest.Common.Design.Extensibility.Descriptors.IQuickTask[] { new NavigateUrlQuickTask() };
        }
    }

    #endregion
}

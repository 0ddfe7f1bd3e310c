/*
 * Describes a recorded check on a splitter pane's content URL. In extraction mode it reads the
 * live pane's ContentUrl into a value store under the key "ContentUrl". Verify later compares that
 * stored value with the expected value held in the ContentUrl property. The IsOrIsNot setting from
 * the base class decides whether equality or inequality counts as a pass, and it also shapes the
 * readable Description. ToCode and the quick task expose the same check for code generation and
 * quick setup.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using ArtOfTest.Common;

namespace Telerik.WebAii.Design.Translators.Html.Splitter
{
    [System.Serializable]
    [System.Runtime.Serialization.DataContractAttribute(Name = "ContentUrlVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadSplitter")]
    public class ContentUrlVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string expectedValue;
        public ContentUrlVerificationDescriptor()
        {
        }

        /// <summary>
        /// Registers the control name as a RadPane target for lookups and generated code; the
        /// expected value is stored as given, null included.
        /// </summary>
        public ContentUrlVerificationDescriptor(Element radPane, string expectedValue)
            : base("RadSplitterPane", radPane)
        {
            this.expectedValue = expectedValue;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadPane));
        }

        /// <summary>
        /// The expected value lives here; the setter raises a property-changed notification under
        /// the property's own name.
        /// </summary>
        [System.ComponentModel.Description("Content Url of the Pane.")]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "ContentUrl")]
        [System.ComponentModel.Category("Behavior")]
        [ArtOfTest.Common.Design.Extensibility.DataDrivenAttribute()]
        public string ContentUrl
        {
            get
            {
                return expectedValue;
            }
            set
            {
                expectedValue = value;
                OnPropertyChanged("ContentUrl");
            }
        }

        protected override string Description
        {
            get
            {
                // A null or empty URL is shown as the word "empty", so Description never shows a
                // blank; for example, an expected "a.aspx" with Is gives "contentUrl is 'a.aspx'."
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("contentUrl {0}", string.IsNullOrEmpty(ContentUrl) ? "empty" : ContentUrl);
                }


                return string.Format("contentUrl {1} '{0}'.", string.IsNullOrEmpty(ContentUrl) ? "empty" : ContentUrl, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get { return "RadSplitterPane: ContentUrl verification failed"; }
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("ContentUrl", ControlElement.As<RadPane>().ContentUrl);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string expectedValue = ContentUrl;

            string actualValue = dataStore.GetValue<string>("ContentUrl");

            // Passes when the equality result agrees with the Is/IsNot choice: equal values pass
            // under Is and fail under IsNot, and two nulls count as equal; the string comparison
            // is ordinal and case sensitive.
            return new VerificationResult((actualValue == expectedValue) == (IsOrIsNot == SimpleBooleanLogic.Is), FailureMessage);
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ContentUrlQuickTask() };
        }
        /// <summary>
		/// Generate Code for this Descriptor if it supports Code Generation
		/// </summary>
		public override void ToCode()
		{
			ToCode(typeof(RadPane), "ContentUrl", ContentUrl);
		}

    }

}

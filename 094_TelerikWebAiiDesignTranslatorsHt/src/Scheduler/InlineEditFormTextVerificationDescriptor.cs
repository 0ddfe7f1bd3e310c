using System;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    #region InlineEditFormTextVerificationDescriptor

    /// <summary>
    /// Provides a descriptor for verifying text in the RadScheduler inline edit form
    /// </summary>
    [DataContract(Name = "InlineEditFormTextVerificationDescriptor",
	Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    [Serializable]
    public class InlineEditFormTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields

        /// <summary>
        /// Expected inline form text. It is set by the recording constructor or through the Text
        /// property.
        /// </summary>
        private string inlineFormText;

        #endregion

        #region Constructors

        /// <summary>
        /// Recording-time constructor. It captures the current inline form text and registers
        /// RadScheduler as the target control type.
        /// </summary>
        public InlineEditFormTextVerificationDescriptor(Element scheduler, string text)
            : base(scheduler)
        {
            inlineFormText = text;
			this.TargetsCustomControlTypes.Add(ControlName,typeof(RadScheduler));
        }

        public InlineEditFormTextVerificationDescriptor(): base()
        {
        }

        #endregion

        #region Protected overrides

        protected override string Description
        {
            get
            {
				// An extraction step only reads the value, so its description leaves out is/is not
				// and the text.
				if(StepType == AutomationDescriptorType.Extraction)
				{
					return "inline form text";
				}

                // Example: with Is and a text of Meeting, this reads inline form text is
                // 'Meeting'.
                return string.Format(
                    "inline form text {0} '{1}'",
                    IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not",
                    inlineFormText);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler inline form text verification failed";
            }
        }

        #endregion

        #region Public overrides

        /// <summary>
        /// Provides a list of quick edit tasks defined for this descriptor.
        /// </summary>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new Scheduler.InlineFormTextQuickTask() };
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Extracts inline form text.
        /// </summary>
        /// <param name="targetHost">Add-in host that the value will be queried from.</param>
        /// <param name="dataStore">Local value store for the code to store the extracted values.</param>
        /// <remarks>
        /// Extracted value must be stored in this descriptor instance since it will be the one
        /// verifying it.
        /// </remarks>
        public override void ExtractData(
            IAutomationHost targetHost,
            DescriptorValueStore dataStore)
        {
            // The key "Text" is shared with Verify and with the BindData call. All three must
            // change together.
            dataStore.Add("Text", ControlElement.As<RadScheduler>().InlineFormText);
        }

        /// <summary>
        /// Performs the actual verification of the scheduler inline form text.
        /// </summary>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value is the text itself for both Is and IsNot;
            // GenerateVerificationResult applies IsOrIsNot.
            string expectedValue = this.BindData<string>("Text");

            string actual = dataStore.GetValue<string>("Text");

            return GenerateVerificationResult(actual, expectedValue);
        }

        public override void ToCode()
        {
            // This passes BindDataCode for Text, as the resource and view descriptors do for
            // their property.
            ToCode(typeof(RadScheduler), "InlineFormText", BindDataCode("Text"));
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The property name "Text" matches the key used by ExtractData, Verify and BindData.
        /// </summary>
        [DataDriven]
        [SentenceParam("text", IsExtractedValue = true)]
        [Category("Behavior")]
        [Description("Scheduler inline form text")]
		[DataMember]
        public string Text
        {
            get { return inlineFormText; }
            set
            {
                inlineFormText = value;
                OnPropertyChanged("Text");
            }
        }
        #endregion
    }

    #endregion InlineEditFormTextVerificationDescriptor
}

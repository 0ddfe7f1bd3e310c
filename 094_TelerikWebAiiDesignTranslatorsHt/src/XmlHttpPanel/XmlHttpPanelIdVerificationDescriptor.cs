using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.XmlHttpPanel
{
    /// <summary>
    /// Verification step that compares the panel's client ID against an expected string using the
    /// compare operator chosen in the step. The sentence text binds its placeholders to the
    /// CompareType and XmlHttpPanelID sentence parameters by name.
    /// </summary>
    [Serializable]
    [DataContract(Name = "XmlHttpPanelIdVerificationDescriptor")]
    [Sentence("XmlHttpPanel client ID", "XmlHttpPanel client ID {CompareType} {XmlHttpPanelID}")]
    public class XmlHttpPanelIdVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields (1)
        /// <summary>
        /// Expected ID. It is set from the quick task at record time and can be replaced by bound
        /// data when the step runs.
        /// </summary>
        private string xmlHttpPanelId;
        #endregion Fields

        #region Constructors (2)
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xmlHttpPanel">The xmlHttpPanel element to apply the verification on.</param>
        /// <param name="id">The id the verification will use.</param>
        public XmlHttpPanelIdVerificationDescriptor(Element xmlHttpPanel, string id)
            : base(xmlHttpPanel)
        {
            // The expected value is captured when the quick task builds the step, so the step
            // checks the ID seen during recording.
            xmlHttpPanelId = id;
            // Registers the panel wrapper type under the control name so the step resolves its
            // target as a RadXmlHttpPanel.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Do not use. Used by the Add-on engine to create instances of this descriptor.
        /// </summary>
        public XmlHttpPanelIdVerificationDescriptor()
        {
        }
        #endregion Constructors

        #region Properties (1)
        /// <summary>
        /// ID to verify.
        /// </summary>
        [Category(CommonConstants.DescriptorPropertyCategory)]
        [DataDriven]
        [DataMember(Name = "XmlHttpPanelID")]
        [Description("The RadXmlHttpPanel client ID to verify.")]
        [SentenceParam("XmlHttpPanelID?", IsExtractedValue = true)]
        public string XmlHttpPanelID
        {
            get { return this.xmlHttpPanelId; }
            set
            {
                this.xmlHttpPanelId = value;
                // Notifies the designer so property grids and sentence views refresh. The name
                // must match the property name.
                this.OnPropertyChanged("XmlHttpPanelID");
            }
        }
        #endregion Properties

        #region Overrides (6)

        /// <summary>
        /// Returns a description of the value being verified.
        /// </summary>
        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "XmlHttpPanel ID";
                }
                else
                {
                    // Example: an expected ID of "Panel1" gives "XmlHttpPanel ID 'Equals'
                    // 'Panel1'." when the operator is shown as Equals.
                    return string.Format("XmlHttpPanel ID {0} '{1}'.", "'" + this.CompareType.ToString() + "'", XmlHttpPanelID);
                }
            }
        }

        /// <summary>
        /// Returns the message that will be used explaining the failure of the verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: id by operator '{1}' verification failed!", "XmlHttpPanel", CompareType); }
        }

        /// <summary>
        /// Returns a list of QuickTasks for this descriptor.
        /// </summary>
        /// <returns>The list of QuickTasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new XmlHttpPanelIDQuickTask() };
        }

        /// <summary>
        /// Extracts the xmlHttpPanel id info 
        /// </summary>
        /// <param name="targetHost">The AUT.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live ID from the page. The key added below must match the one Verify
            // reads.
            string id = ControlElement.As<RadXmlHttpPanel>().ID;

            dataStore.Add("XmlHttpPanelID", id);
        }

        /// <summary>
        /// Verifies the xmlHttpPanel id.
        /// </summary>
        /// <param name="dataStore">The data store that contains the current xmlHttpPanel id.</param>
        /// <returns>VerificationResult.Pass or VerificationResult.Fail</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes from data binding when the step is data driven, otherwise
            // from the stored property.
            string expectedText = BindData<string>("XmlHttpPanelID");
            string actualText = dataStore.GetValue<string>("XmlHttpPanelID");

            // The actual value is passed first and the expected value second. Swapping them would
            // change the result of operators that are not symmetric.
            return GenerateVerificationResult(actualText, expectedText);
        }

        /// <summary>
        /// Generates executable code representing this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // The property name "ID" must exist on RadXmlHttpPanel, and the last argument names
            // the descriptor property that holds the expected value.
            base.ToCode(typeof(RadXmlHttpPanel), "ID", "XmlHttpPanelID");
        }
        #endregion Overrides

        #region IExtendedParamEditorInfo Members

        /// <summary>
        /// Provides editor info for extended sentence properties.
        /// </summary>
        /// <param name="valueStore">The value store of the descriptor.</param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }
        /// <summary>
        /// Invoked when the value sentence param has updated its value.
        /// Implement this method to override user entered values in code.
        /// </summary>
        /// <param name="param">The param that has been changed.</param>
        /// <param name="context">The owning sentence for the param.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// Invoked after the sentence has been loaded from code.
        /// </summary>
        /// <param name="context">The sentence context.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Only a sentence with a live element and no user-entered ID is filled in, so values
            // the user typed are never overwritten.
            if (context.HasLiveDescriptor && !context.Params["XmlHttpPanelID"].IsSet)
            {
                context.Params["CompareType"].Value = CompareType;
                context.Params["XmlHttpPanelID"].Value = ControlElement.As<RadXmlHttpPanel>().ID;
            }
        }
        #endregion
    }
}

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
    /// Verification step that compares the panel's Value string against an expected string using
    /// the chosen compare operator.
    /// </summary>
    [Serializable]
    [DataContract(Name = "XmlHttpPanelValueVerificationDescriptor")]
    [Sentence("XmlHttpPanel value", "XmlHttpPanel value {CompareType} {XmlHttpPanelValue}")]
    public class XmlHttpPanelValueVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        #region Fields (1)
        /// <summary>
        /// Expected value, seeded by the quick task. Data binding can replace it at run time.
        /// </summary>
        private string xmlHttpPanelValue;
        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="xmlHttpPanel">The xmlHttpPanel element to apply the verification on.</param>
        /// <param name="value">The value the verification will use.</param>
        public XmlHttpPanelValueVerificationDescriptor(Element xmlHttpPanel, string value)
            : base(xmlHttpPanel)
        {
            // Stores the value observed at record time as the expectation.
            xmlHttpPanelValue = value;
            // Maps the control name to RadXmlHttpPanel so the step targets the panel wrapper.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadXmlHttpPanel));
        }

        /// <summary>
        /// Do not use. Used by the Add-on engine to create instances of this descriptor.
        /// </summary>
        public XmlHttpPanelValueVerificationDescriptor()
        {
        }
        #endregion Constructors

        #region Properties (1)
        /// <summary>
        /// Value to verify.
        /// </summary>
        [SentenceParam("XmlHttpPanelValue?", IsExtractedValue = true)]
        [Description("The XmlHttpPanelValue value to verify.")]
        [Category(CommonConstants.DescriptorPropertyCategory)]
        [DataDriven]
        [DataMember(Name = "XmlHttpPanelValue")]
        public string XmlHttpPanelValue
        {
            get { return this.xmlHttpPanelValue; }
            set
            {
                this.xmlHttpPanelValue = value;
                // The name passed here must match the property for designer refresh and
                // serialization to stay in step.
                this.OnPropertyChanged("XmlHttpPanelValue");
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
                    return "XmlHttpPanel value";
                }
                else
                {
                    // Example: a value of "abc" gives "XmlHttpPanel value 'Equals' 'abc'." when
                    // the operator is Equals.
                    return string.Format("XmlHttpPanel value {0} '{1}'.", "'" + this.CompareType.ToString() + "'", XmlHttpPanelValue);
                }
            }
        }

        /// <summary>
        /// Returns the message that will be used explaining the failure of the verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: value by operator '{1}' verification failed!", "XmlHttpPanel", CompareType); }
        }

        /// <summary>
        /// Returns a list of QuickTasks for this descriptor.
        /// </summary>
        /// <returns>The list of QuickTasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new XmlHttpPanelValueQuickTask() };
        }

        /// <summary>
        /// Extracts the XmlHttpPanel value info 
        /// </summary>
        /// <param name="targetHost">The AUT.</param>
        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the current value from the page. It is stored under the same key that Verify
            // looks up.
            string value = ControlElement.As<RadXmlHttpPanel>().Value;

            dataStore.Add("XmlHttpPanelValue", value);
        }

        /// <summary>
        /// Verifies the XmlHttpPanel value.
        /// </summary>
        /// <param name="dataStore">The data store that contains the current XmlHttpPanel value.</param>
        /// <returns>VerificationResult.Pass or VerificationResult.Fail</returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value honors data binding, so a data-driven test can supply a different
            // value on each iteration.
            string expectedText = BindData<string>("XmlHttpPanelValue");
            string actualText = dataStore.GetValue<string>("XmlHttpPanelValue");

            // The order is actual, then expected, which matters for operators such as Contains or
            // StartsWith.
            return GenerateVerificationResult(actualText, expectedText);
        }

        /// <summary>
        /// Generates executable code representing this descriptor.
        /// </summary>
        public override void ToCode()
        {
            // "Value" must name a property of RadXmlHttpPanel. XmlHttpPanelValue is the property
            // that holds the expectation.
            base.ToCode(typeof(RadXmlHttpPanel), "Value", "XmlHttpPanelValue");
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
            // Only fills in a sentence loaded against a live element whose value is unset, so user
            // input is kept.
            if (context.HasLiveDescriptor && !context.Params["XmlHttpPanelValue"].IsSet)
            {
                context.Params["CompareType"].Value = CompareType;
                context.Params["XmlHttpPanelValue"].Value = ControlElement.As<RadXmlHttpPanel>().Value;
            }
        }
        #endregion
    }
}

using System;
using System.ComponentModel;

using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.ProjectModel;

using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;

namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{
    /// <summary>
    /// Verifies a chart tooltip's text; unlike the other descriptors it has no Sentence attribute.
    /// </summary>
    [Serializable]
    [DataContract(Name = "HtmlChartTooltipTextVerificationDescriptor")]   
    public class HtmlChartTooltipTextVerificationDescriptor : StringComparerVerificationDescriptor
    {
        // Fields
        // ------------------------------------------
        private string tooltipText;

        #region Constructors

        /// <summary>
        /// Constructor accepting a reference to a RadHtmlChart
        /// </summary>
        /// <param name="htmlChart"></param>
        /// <param name="text"></param>
        public HtmlChartTooltipTextVerificationDescriptor(Element htmlChart, string text)
            : base(htmlChart)
        {
            // The target type is HtmlChartTooltip rather than RadHtmlChart, so this descriptor
            // must be built on the tooltip element.
            tooltipText = text;

            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target tooltip (of type HtmlChartTooltip)
            TargetsCustomControlTypes.Add(ControlName, typeof(HtmlChartTooltip));
        }


        /// <summary>
        /// Default constructor
        /// </summary>
        public HtmlChartTooltipTextVerificationDescriptor()
        {
        }

        #endregion // Constructors

        #region Public
        /// <summary>
        /// Gets or Sets the Tooltip Text for the verification descriptor
        /// </summary>
        [Description("The RadHtmlChart Tooltip Text to verify."), Category("Behavior")]
        [DataMember(Name = "TooltipTextDescriptor"), DataDriven]
        [SentenceParam("", IsExtractedValue = true)]
        public string TooltipTextDescriptor
        {
            // Serialized under the name "TooltipTextDescriptor", which is also the data-store key
            // used by ExtractData and Verify.
            get { return tooltipText; }
            set
            {
                tooltipText = value;
                // The notified name must match the property and key names for binding to update.
                OnPropertyChanged("TooltipTextDescriptor");
            }
        }

	    #endregion // Public

        #region Overrides

        /// <summary>
        /// Overrided by derived classes to provide description of 
        /// what is the verification that will happen.
        /// </summary>
        protected override string Description
        {
            get
            {
                // Extract-data steps carry no expected text, so the description names only the
                // value.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadHtmlChart tooltip text";
                else
                    return string.Format("RadHtmlChart tooltip text {0} '{1}'.", '\'' + CompareType.ToString() + '\'', TooltipTextDescriptor);
            }
        }

        /// <summary>
        /// Overrided by derived classes to provide more details in the case of
        /// failed verification.
        /// </summary>
        protected override string FailureMessage
        {
            // The operator is shown in quotes; with CompareType Exact this reads: RadHtmlChart:
            // Tooltip text 'Exact' verification failed!
            get { return string.Format("{0}: Tooltip text '{1}' verification failed!", "RadHtmlChart", CompareType); }
        }

        /// <summary>
        /// Gets a list of Quick Tasks for this descriptor.
        /// </summary>
        /// <returns>The quick tasks for this descriptor</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task captures the tooltip's text when it is initialized.
            return new IQuickTask[] { new HtmlChartTooltipTextQuickTask() };
        }

        
        /// <summary>
        /// This method should extract the required data from the live application when
        /// the descriptor is run inside of Telerik Test Studio. The extracted values 
        /// should be set on the data store which is a collection of key value pair objects. 
        /// The keys are string based and should describe the property value, the values 
        /// can be any object that is needed for verification.
        /// </summary>
        /// <param name="targetHost">targetHost</param>
        /// <param name="dataStore">dataStore</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            //The target element is found in TargetElement property.          
            HtmlChartTooltip tooltip = ControlElement.As<HtmlChartTooltip>();
            
            // The live tooltip text is stored under the same key that Verify binds and reads back.
            string text = tooltip.TooltipText;
            dataStore.Add("TooltipTextDescriptor", text);
        }

        /// <summary>
        /// Method is used to perform actual verification after (or without) extracting
        /// data from live application.
        /// </summary> 
        /// <param name="dataStore">dataStore</param>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected text may be replaced through BindData in data-driven runs; the actual
            // text is the extracted one.
            string actual = BindData<string>("TooltipTextDescriptor");
            string expected = dataStore.GetValue<string>("TooltipTextDescriptor");

            // Arguments are passed as expected, then actual, the same order used by the title
            // descriptor.
            return GenerateVerificationResult(expected, actual);

        }


        /// <summary>
        /// Creates code string for the current descriptor.
        /// In this method developers should create a code block
        /// that would be responsible of performing the required
        /// verification when added to code.
        /// </summary>
        public override void ToCode()
        {
            // The generated code reads HtmlChartTooltip.TooltipText and compares it with the
            // TooltipTextDescriptor value.
            ToCode(typeof(HtmlChartTooltip), "TooltipText", "TooltipTextDescriptor");
        }
        #endregion // Overrides
    }
}

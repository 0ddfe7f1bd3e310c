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
    /// Represents a descriptor for verifying the text of an HtmlChart
    /// </summary>
    [Serializable]
    [DataContract(Name = "HtmlChartTitleVerificationDescriptor")]
    [Sentence("HtmlChart title", "HtmlChart title {CompareType} {HtmlChartTitle}")]
    public class HtmlChartTitleVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
        // Fields
        // ------------------------------------------
        private string htmlChartTitle;

        #region Constructors

        /// <summary>
        /// Constructor accepting a reference to an HtmlChart
        /// </summary>
        /// <param name="htmlChart"></param>
        /// <param name="value"></param>
        public HtmlChartTitleVerificationDescriptor(Element htmlChart
            , string value)
            : base(htmlChart)
        {
            //Text from Descriptor
            htmlChartTitle = value;
            
            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target HtmlChart (of type RadHtmlChart)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public HtmlChartTitleVerificationDescriptor()
        {
            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target HtmlChart (of type RadHtmlChart)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        #endregion // Constructors

        #region Public

        /// <summary>
        /// Gets or Sets value for the HtmlChart title to verify
        /// </summary>
        [Description("The HtmlChart title to verify."), Category("Behavior")]
        [DataMember(Name = "HtmlChartTitle"), DataDriven]
        [SentenceParam("HtmlChartTitle?", IsExtractedValue = true)]
        public string HtmlChartTitle
        {
            // The expected title compared against the live one and written into generated code.
            get { return htmlChartTitle; }
            set
            {
                htmlChartTitle = value;
                // Raising the change notification by the serialized name "HtmlChartTitle" keeps
                // the editor and data binding in step with the sentence parameter of the same
                // name.
                OnPropertyChanged("HtmlChartTitle");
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
                // In an extract-data step the description names only the value, since no expected
                // value exists yet; otherwise it shows the operator and expected title.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadHtmlChart title";
                else
                    return string.Format("RadHtmlChart title {0} '{1}'.", '\'' + CompareType.ToString() + '\'', HtmlChartTitle);
            }
        }

        /// <summary>
        /// Overrided by derived classes to provide more details in the case of
        /// failed verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: title by operator '{1}' verification failed!", "RadHtmlChart", CompareType); }
        }

        /// <summary>
        /// Gets a list of Quick Tasks for this descriptor.
        /// </summary>
        /// <returns>The quick tasks for this descriptor</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task builds this same descriptor from the chart's current title.
            return new IQuickTask[] { new HtmlChartTitleQuickTask() };
        }

        /// <summary>
        /// Helper method used to extract all required data from live
        /// HtmlChart RadHtmlChart.
        /// </summary>
        /// <param name="targetHost">Live Host</param>
        /// <param name="dataStore">The Data store to use</param>
        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost
            , DescriptorValueStore dataStore)
        {
            //The target element is found in TargetElement property.          
            string title = ControlElement.As<RadHtmlChart>().Title;
            //HTMLChart conent
            dataStore.Add("HtmlChartTitle", title);
        }

        /// <summary>
        /// Method used to perform actual verification after (or without) extracting
        /// data from live application.
        /// </summary>
        /// <param name="dataStore">Data store with code obtained </param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes from the bound "HtmlChartTitle" key, which can be replaced
            // by data-driven input; the actual value is the one ExtractData stored under the same
            // key.
            string actual = BindData<string>("HtmlChartTitle");
            string expected = dataStore.GetValue<string>("HtmlChartTitle");

            // Expected goes first here, matching the string comparer's argument order; the enum
            // descriptors pass actual first.
            return GenerateVerificationResult(expected, actual);
        }

        /// <summary>
        /// Creates code string for the current descriptor
        /// </summary>
        /// <returns></returns>
        public override void ToCode()
        {
            // The generated code reads RadHtmlChart.Title and compares it with the HtmlChartTitle
            // parameter.
            ToCode(typeof(RadHtmlChart), "Title", "HtmlChartTitle");
        }

        /// <summary>
        /// Gets/Sets extended parameter information (used by editors or other translator code).
        /// </summary>
        /// <param name="valueStore"></param>
        public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
        {
        }

        /// <summary>
        /// Called by editor UI when a param has been updated. This is also called when
        /// the sentence is first loaded.
        /// </summary>
        /// <param name="param"> sets parameter value.</param>
        /// <param name="context"> Sentence.</param>
        public void OnParameterChanged(SentenceParam param, Sentence context)
        {
        }

        /// <summary>
        /// This method is called by designers (like the Frigate Explorer) to notify the current 
        /// descriptor that it has been loaded into a sentence.
        /// </summary>
        /// <param name="context"> Sentence.</param>
        public void OnSentenceLoad(Sentence context)
        {
            // Parameters are filled from the control only when a live element is attached, and
            // only if the user has not set a title yet, so an edited value is never overwritten.
            if (context.HasLiveDescriptor)
            {
                //Fill parameters.
                if (!context.Params["HtmlChartTitle"].IsSet)
                {
                    // The comparison operator is copied together with the title so the sentence
                    // opens with a complete, passing check.
                    context.Params["CompareType"].Value = CompareType;
                    context.Params["HtmlChartTitle"].Value = ControlElement.As<RadHtmlChart>().Title;
                }
            }
        }
        #endregion // Overrides
    }
}

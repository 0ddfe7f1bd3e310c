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
    /// Represents a descriptor for verifying the type of an HtmlChart
    /// </summary>
    [Serializable]
    [DataContract(Name = "HtmlChartTypeIsOrIsNotVerificationDescriptor")]
    [Sentence("HtmlChart type", "HtmlChart type {IsOrIsNot} {HtmlChartType}")]  
    public class HtmlChartTypeIsOrIsNotVerificationDescriptor : IsOrIsNotVerificationDescriptor, IExtendedParamEditorInfo
    {
        // Fields
        // ------------------------------------------
        private HtmlChartType htmlChartType;

        #region Constructors

        /// <summary>
        /// Constructor accepting a reference to an HtmlChart
        /// </summary>
        /// <param name="htmlChart"></param>
        /// <param name="value"></param>
        public HtmlChartTypeIsOrIsNotVerificationDescriptor(Element htmlChart, HtmlChartType value)
            : base(htmlChart)
        {
            //HtmlChart type from Descriptor
           htmlChartType = value;
            
            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target HtmlChart (of type RadHtmlChart)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public HtmlChartTypeIsOrIsNotVerificationDescriptor()
        {
            // The following code means: when the descriptor is verified with a live 
            // object under ControlName, additional checks will be made to verify
            // target HtmlChart (of type RadHtmlChart)
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        #endregion // Constructors

        #region Public

        /// <summary>
        /// Gets or Sets value for the HtmlChart type to verify
        /// </summary>
        [Description("The HtmlChart type to verify."), Category("Behavior")]
        [DataMember(Name = "HtmlChartType"), DataDriven]
        [SentenceParam("HtmlChartType?", IsExtractedValue = true)]
        public HtmlChartType HtmlChartType
        {
            // The expected chart type, serialized as "HtmlChartType" and used by the sentence and
            // by generated code.
            get { return htmlChartType; }
            set
            {
                htmlChartType = value;
                OnPropertyChanged("HtmlChartType");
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
            // An extract-data step has no expected value to show, so only the property name is
            // described.
            get 
            {
                if (StepType == AutomationDescriptorType.Extraction)
                    return "RadHtmlChart type";
                else
                    return string.Format("RadHtmlChart type {0} '{1}'", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", HtmlChartType.ToString()); 
            }
        }

        /// <summary>
        /// Overrided by derived classes to provide more details in the case of
        /// failed verification.
        /// </summary>
        protected override string FailureMessage
        {
            get { return string.Format("{0}: type by operator '{1}' verification failed!", "RadHtmlChart", IsOrIsNot); }
        }

        /// <summary>
        /// Gets a list of Quick Tasks for this descriptor.
        /// </summary>
        /// <returns>The quick tasks for this descriptor</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // The quick task offers this descriptor filled with the chart's current type.
            return new IQuickTask[] { new HtmlChartTypeQuickTask() };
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
            RadHtmlChart radHtmlChart = ControlElement.As<RadHtmlChart>();
            
            //HtmlChart type
            dataStore.Add("HtmlChartType", radHtmlChart.ChartType);
        }

        /// <summary>
        /// Method used to perform actual verification after (or without) extracting
        /// data from live application.
        /// </summary>
        /// <param name="dataStore">Data store with code obtained </param>
        /// <returns></returns>
        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Like the title check, the expected type is resolved through BindData so a bound
            // data column is honoured.
            HtmlChartType actual = dataStore.GetValue<HtmlChartType>("HtmlChartType");
            HtmlChartType expected = BindData<HtmlChartType>("HtmlChartType");

            // Both enums are compared by their names, so this check depends on ToString giving the
            // same text for equal values; the base class applies Is or Is Not.
            return GenerateVerificationResult(actual.ToString(), expected.ToString());
        }

        /// <summary>
        /// Creates code string for the current descriptor
        /// </summary>
        /// <returns></returns>
        public override void ToCode()
        {
            // The expected type goes into generated code as the enum member name via
            // HtmlChartType.ToString().
            ToCode(typeof(RadHtmlChart), "ChartType", typeof(HtmlChartType), HtmlChartType.ToString());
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
            // The type is filled from the live chart only when an element is attached and the
            // parameter is still unset; IsOrIsNot is left at its default.
            if (context.HasLiveDescriptor)
            {
                //Fill parameters.
                if (!context.Params["HtmlChartType"].IsSet)
                {
                    // Reading ChartType here touches the live control, which needs the element to
                    // still be present.
                    context.Params["HtmlChartType"].Value = ControlElement.As<RadHtmlChart>().ChartType;
                }
            }
        }
        #endregion // Overrides
    }

}

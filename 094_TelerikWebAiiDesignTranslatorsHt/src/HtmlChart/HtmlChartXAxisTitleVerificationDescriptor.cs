/*
 * Defines a verification step that compares a RadHtmlChart's XAxisTitle text with an expected
 * string, using the string operator in CompareType. ExtractData and OnSentenceLoad both call
 * "_chartConfig.valueAxis" on the chart through CallMethod. When that returns a non-empty string
 * they read XAxisTitle; otherwise they use the fixed text "There is no title". OnSentenceLoad
 * fills the sentence's operator and title from the live chart, but only when a live descriptor
 * exists and the title parameter is still unset. Both constructors register RadHtmlChart as the
 * target control type.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{
    [Serializable]
    [DataContract(Name = "HtmlChartXAxisTitleVerificationDescriptor")]
    [Sentence("HtmlChart xAxisTitle", "HtmlChart xAxisTitle {CompareType} {HtmlChartXAxisTitle}")]
    public class HtmlChartXAxisTitleVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
		/// <summary>
		/// Backing field for HtmlChartXAxisTitle; it stays null when the parameterless constructor
		/// is used.
		/// </summary>
		private string htmlChartXAxisTitle;

        public HtmlChartXAxisTitleVerificationDescriptor(Element htmlChart, string value)
            : base(htmlChart)
        {
            htmlChartXAxisTitle = value;
            
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartXAxisTitleVerificationDescriptor() : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        /// <summary>
        /// The DataMember, the sentence parameter, the store key and the BindData name all use
        /// HtmlChartXAxisTitle.
        /// </summary>
        [DataMember(Name = "HtmlChartXAxisTitle")]
        [Category("Behavior")]
        [Description("The HtmlChart xAxisTitle to verify.")]
        [SentenceParam("HtmlChartXAxisTitle?", IsExtractedValue = true)]
        [DataDriven]
        public string HtmlChartXAxisTitle
        {
            get
            {
                return htmlChartXAxisTitle;
            }
            set
            {
				htmlChartXAxisTitle = value;
                OnPropertyChanged("HtmlChartXAxisTitle");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadHtmlChart xAxisTitle";
                }
                // The operator is wrapped in single quotes by concatenation. For a title of Sales
                // this gives RadHtmlChart xAxisTitle '<operator>' 'Sales'.
                return string.Format("RadHtmlChart xAxisTitle {0} '{1}'.", '\'' + CompareType.ToString() + '\'', this.HtmlChartXAxisTitle);
            }
        }

		protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: xAxisTitle by operator '{1}' verification failed!", "RadHtmlChart", this.CompareType);
            }
        }
		
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartXAxisTitleQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // A null or empty result from the "_chartConfig.valueAxis" call sends extraction to
            // the fallback text instead of reading XAxisTitle.
            if (!string.IsNullOrEmpty(ControlElement.As<RadHtmlChart>().CallMethod<string>("_chartConfig.valueAxis")))
            {
                string chart = ControlElement.As<RadHtmlChart>().XAxisTitle;

                dataStore.Add("HtmlChartXAxisTitle", chart);
            }
            else
            {
                // The fallback text is stored as if it were the title, so verification compares
                // the expected value against this text.
                dataStore.Add("HtmlChartXAxisTitle", "There is no title");
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected title comes through BindData by name; the actual title comes from the
            // store that ExtractData filled.
            string expectedValue = this.BindData<string>("HtmlChartXAxisTitle");
            string actualValue = dataStore.GetValue<string>("HtmlChartXAxisTitle");
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            this.ToCode(typeof(RadHtmlChart), "XAxisTitle", "HtmlChartXAxisTitle");

        }
        #region IExtendedParamEditorInfo Members
       
       /// <summary>
       /// No extended editor data is supplied; valueStore is left as it is.
       /// </summary>
       public void GetExtendedEditorInfo(DescriptorValueStore valueStore)
       {
          
       }

       /// <summary>
       /// Parameter changes need no reaction from this step.
       /// </summary>
       public void OnParameterChanged(SentenceParam param, Sentence context)
       {
           
       }

       public void OnSentenceLoad(Sentence context)
       {
           // Runs only with a live descriptor and an unset title, so a title that is already set
           // is never overwritten.
           if (context.HasLiveDescriptor && !context.Params["HtmlChartXAxisTitle"].IsSet)
           {
               // The sentence's operator is set to this descriptor's CompareType before the title
               // is filled.
               context.Params["CompareType"].Value = this.CompareType;
               if (!string.IsNullOrEmpty(ControlElement.As<RadHtmlChart>().CallMethod<string>("_chartConfig.valueAxis")))
               {
                   context.Params["HtmlChartXAxisTitle"].Value = ControlElement.As<RadHtmlChart>().XAxisTitle;

               }
               else
               {
                   // Uses the same fallback text as ExtractData, so a prefilled expected value
                   // matches what extraction later stores.
                   context.Params["HtmlChartXAxisTitle"].Value = "There is no title";
               }
               
           }
       }

       #endregion
    }
}

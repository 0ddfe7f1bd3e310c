/*
 * Defines a verification step that compares a RadHtmlChart's YAxisTitle text with an expected
 * string, using the string operator in CompareType. ExtractData and OnSentenceLoad both call
 * "_chartConfig.categoryAxis" on the chart through CallMethod. When that returns a non-empty
 * string they read YAxisTitle; otherwise they use the fixed text "There is no title".
 * OnSentenceLoad fills the sentence's operator and title from the live chart, but only when a live
 * descriptor exists and the title parameter has not been set. Both constructors register
 * RadHtmlChart as the target control type.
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
    [DataContract(Name = "HtmlChartYAxisTitleVerificationDescriptor")]
    [Sentence("HtmlChart yAxisTitle", "HtmlChart yAxisTitle {CompareType} {HtmlChartYAxisTitle}")]
    public class HtmlChartYAxisTitleVerificationDescriptor : StringComparerVerificationDescriptor, IExtendedParamEditorInfo
    {
		/// <summary>
		/// Backing field for HtmlChartYAxisTitle; it stays null when the parameterless constructor
		/// is used.
		/// </summary>
		private string htmlChartYAxisTitle;

        public HtmlChartYAxisTitleVerificationDescriptor(Element htmlChart, string value)
            : base(htmlChart)
        {
            htmlChartYAxisTitle = value;
            
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartYAxisTitleVerificationDescriptor() : base()
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        /// <summary>
        /// The sentence parameter, the DataMember, the store key and the BindData name all use
        /// HtmlChartYAxisTitle.
        /// </summary>
        [SentenceParam("HtmlChartYAxisTitle?", IsExtractedValue = true)]
        [Description("The HtmlChart yAxisTitle to verify.")]
        [Category("Behavior")]
        [DataMember(Name = "HtmlChartYAxisTitle")]
		[DataDriven]
        public string HtmlChartYAxisTitle
        {
            get
            {
                return htmlChartYAxisTitle;
            }
            set
            {
				htmlChartYAxisTitle = value;
                OnPropertyChanged("HtmlChartYAxisTitle");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "RadHtmlChart yAxisTitle";
                }
                // The operator is put in single quotes by concatenation. For a title of Revenue
                // this gives RadHtmlChart yAxisTitle '<operator>' 'Revenue'.
                return string.Format("RadHtmlChart yAxisTitle {0} '{1}'.", '\'' + CompareType.ToString() + '\'', this.HtmlChartYAxisTitle);
            }
        }

		protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: yAxisTitle by operator '{1}' verification failed!", "RadHtmlChart", this.CompareType);
            }
        }
		
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartYAxisTitleQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // A null or empty result from the "_chartConfig.categoryAxis" call sends extraction to
            // the fallback text instead of reading YAxisTitle.
            if (!string.IsNullOrEmpty(ControlElement.As<RadHtmlChart>().CallMethod<string>("_chartConfig.categoryAxis")))
            {
                string chart = ControlElement.As<RadHtmlChart>().YAxisTitle;

                dataStore.Add("HtmlChartYAxisTitle", chart);
            }
            else
            {
                // The fallback text is stored in place of a title, so verification compares the
                // expected value against it.
                dataStore.Add("HtmlChartYAxisTitle", "There is no title");
            }
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
           // The expected title is bound by name; the actual title is read from the store that
           // ExtractData filled.
           string expectedValue = this.BindData<string>("HtmlChartYAxisTitle");
           string actualValue = dataStore.GetValue<string>("HtmlChartYAxisTitle");
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
           this.ToCode(typeof(RadHtmlChart), "YAxisTitle", "HtmlChartYAxisTitle");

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
           // is kept.
           if (context.HasLiveDescriptor && !context.Params["HtmlChartYAxisTitle"].IsSet)
           {
               // The sentence's operator is set to this descriptor's CompareType before the title
               // is filled.
               context.Params["CompareType"].Value = this.CompareType;
               if (!string.IsNullOrEmpty(ControlElement.As<RadHtmlChart>().CallMethod<string>("_chartConfig.categoryAxis")))
               {
                   context.Params["HtmlChartYAxisTitle"].Value = ControlElement.As<RadHtmlChart>().YAxisTitle;

               }
               else
               {
                   // Matches the fallback text in ExtractData, so a prefilled expected value lines
                   // up with the extracted one.
                   context.Params["HtmlChartYAxisTitle"].Value = "There is no title";
               }
               
           }
       }

       #endregion
    }
}

/*
 * Defines a verification step that compares a RadHtmlChart's SeriesNumber with an expected
 * integer, using the operator chosen in CompareType. The expected count is held in
 * HtmlChartSeriesNumber, which is serialized, exposed as an extracted sentence parameter and
 * raises a change notification when set. ExtractData writes the chart's current SeriesNumber under
 * "HtmlChartSeriesNumber". Verify binds the expected count by that same name and passes actual and
 * expected values to GenerateVerificationResult. The name is repeated in the DataMember, the store
 * key, BindData and ToCode, so all of these must change together.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{
    [Serializable]
    [DataContract(Name = "HtmlChartSeriesNumberDescriptor")]
    public class HtmlChartSeriesNumberDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Backing field for HtmlChartSeriesNumber, filled from the constructor argument or the
        /// property setter.
        /// </summary>
        private int seriesNumberValue;

        public HtmlChartSeriesNumberDescriptor(Element htmlChart, int seriesNumber)
            : base(htmlChart)
        {
            this.seriesNumberValue = seriesNumber;
            
            // Only the element constructor registers RadHtmlChart as the target control type; the
            // parameterless constructor leaves the map untouched.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartSeriesNumberDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "HtmlChartSeriesNumber")]
        [Description("The HtmlChart seriesNumber.")]
        [SentenceParam("", IsExtractedValue = true)]
        public int HtmlChartSeriesNumber
        {
            get
            {
                return this.seriesNumberValue;
            }
            set
            {
                this.seriesNumberValue = value;

                // The change notification fires after the new count is stored.
                OnPropertyChanged("HtmlChartSeriesNumber");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step only reads the count, so the operator and expected value
                    // are left out.
                    return "RadHtmlChart seriesNumber .";
                }
                // With an expected count of 3, the text ends in '3'. and the operator appears in
                // the first pair of quotes.
                return string.Format("RadHtmlChart control seriesNumber  '{0}' '{1}'.", CompareType, HtmlChartSeriesNumber);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: htmlChart seriesNumber by operator '{1}' verification failed!", "RadHtmlChart", this.CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartSeriesNumberQuicktask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("HtmlChartSeriesNumber", ControlElement.As<RadHtmlChart>().SeriesNumber);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected count comes through BindData by property name instead of from the
            // field.
            int expectedValue = this.BindData<int>("HtmlChartSeriesNumber");
            int actualValue = dataStore.GetValue<int>("HtmlChartSeriesNumber");
            // The actual count comes first and the expected count second.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // Generated code maps RadHtmlChart.SeriesNumber to the HtmlChartSeriesNumber
            // parameter.
            this.ToCode(typeof(RadHtmlChart), "SeriesNumber", "HtmlChartSeriesNumber");
        }
    }
}

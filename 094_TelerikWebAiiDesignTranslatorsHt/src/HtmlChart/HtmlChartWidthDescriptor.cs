/*
 * Defines a verification step that compares a RadHtmlChart's width with an expected integer, using
 * the operator in CompareType. The expected width is held in HtmlChartWidth, which is serialized,
 * exposed as an extracted sentence parameter and raises a change notification when set.
 * ExtractData writes the live width under "HtmlChartWidth". Verify binds the expected value by
 * that same name and passes both values to the base comparison. The DataMember name, the store
 * key, the BindData name and the ToCode parameter all use "HtmlChartWidth" and have to stay in
 * step.
 */
using System;

using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;

using System.ComponentModel;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.HtmlChart
{
    [Serializable]
    [DataContract(Name = "HtmlChartWidthDescriptor")]
    public class HtmlChartWidthDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Backing field for HtmlChartWidth, filled from the constructor argument or the property
        /// setter.
        /// </summary>
        private int widthValue;

        public HtmlChartWidthDescriptor(Element htmlChart, int width)
            : base(htmlChart)
        {
            widthValue = width;
            
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartWidthDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "HtmlChartWidth")]
        [Description("The HtmlChart width.")]
        [SentenceParam("", IsExtractedValue = true)]
        public int HtmlChartWidth
        {
            get
            {
                return this.widthValue;
            }
            set
            {
                this.widthValue = value;

                // The change notification is raised only after the new width is stored.
                OnPropertyChanged("HtmlChartWidth");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step only reads the width, so no operator or expected value is
                    // shown.
                    return "RadHtmlChart width .";
                }
                // With an expected width of 600, the text ends in '600'. and the operator sits in
                // the first pair of quotes.
                return string.Format("RadHtmlChart control width  '{0}' '{1}'.", CompareType, HtmlChartWidth);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: htmlChart width by operator '{1}' verification failed!", "RadHtmlChart", this.CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartWidthQuicktask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("HtmlChartWidth", ControlElement.As<RadHtmlChart>().Width);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected width comes through BindData by property name rather than from the
            // field.
            int expectedValue = this.BindData<int>("HtmlChartWidth");
            int actualValue = dataStore.GetValue<int>("HtmlChartWidth");
            // The actual value is passed first and the expected value second.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // Generated code maps RadHtmlChart.Width to the HtmlChartWidth parameter.
            this.ToCode(typeof(RadHtmlChart), "Width", "HtmlChartWidth");
        }
    }
}

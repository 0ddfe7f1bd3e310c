/*
 * Defines a verification step that compares a RadHtmlChart's height with an expected integer,
 * using the operator held in CompareType. The expected height lives in HtmlChartHeight, which is
 * serialized, shown as a sentence parameter and raises a change notification when set. ExtractData
 * stores the live height under "HtmlChartHeight". Verify then binds the expected value by that
 * same name and hands both values to the base comparison. The DataMember name, the store key, the
 * BindData name and the ToCode parameter all use "HtmlChartHeight" and have to stay in step.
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
    [DataContract(Name = "HtmlChartHeightDescriptor")]
    public class HtmlChartHeightDescriptor : NumberComparerVerificationDescriptor
    {
        /// <summary>
        /// Backing field for HtmlChartHeight, filled from the constructor argument or the property
        /// setter.
        /// </summary>
        private int heightValue;

        public HtmlChartHeightDescriptor(Element htmlChart, int height)
            : base(htmlChart)
        {
            heightValue = height;
            
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartHeightDescriptor()
        {
        }

        [Category("Behavior")]
        [DataMember(Name = "HtmlChartHeight")]
        [Description("The HtmlChart height.")]
        [SentenceParam("", IsExtractedValue = true)]
        public int HtmlChartHeight
        {
            get
            {
                return this.heightValue;
            }
            set
            {
                this.heightValue = value;

                // The change notification is raised only after the new height is stored.
                OnPropertyChanged("HtmlChartHeight");
            }
        }

        protected override string Description
        {
            get
            {
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    // An extraction step only reads the height, so no operator or expected value
                    // appears here.
                    return "RadHtmlChart height .";
                }
                // With an expected height of 300, the text ends in '300'. and the operator sits in
                // the first pair of quotes.
                return string.Format("RadHtmlChart control height  '{0}' '{1}'.", CompareType, HtmlChartHeight);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return string.Format("{0}: htmlChart height by operator '{1}' verification failed!", "RadHtmlChart", this.CompareType);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartHeightQuicktask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("HtmlChartHeight", ControlElement.As<RadHtmlChart>().Height);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The expected value comes through BindData by property name rather than from the
            // field directly.
            int expectedValue = this.BindData<int>("HtmlChartHeight");
            int actualValue = dataStore.GetValue<int>("HtmlChartHeight");
            // The actual value is passed first and the expected value second.
            return GenerateVerificationResult(actualValue, expectedValue);
        }

        public override void ToCode()
        {
            // Generated code maps RadHtmlChart.Height to this step's HtmlChartHeight parameter.
            this.ToCode(typeof(RadHtmlChart), "Height", "HtmlChartHeight");
        }
    }
}

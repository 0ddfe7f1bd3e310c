/*
 * Defines a verification step that checks whether a RadHtmlChart's animation is on or off.
 * ExtractData stores the chart's Animation value under the key "Animation", and Verify reads that
 * same key back and compares it with the expected state held in IsOrIsNot, so the two key strings
 * must stay identical. The element constructor sets the expected state and registers RadHtmlChart
 * as the target control type; the parameterless constructor does neither.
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
    [DataContract(Name = "HtmlChartAnimationVerificationDescriptor")]
    public class HtmlChartAnimationVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public HtmlChartAnimationVerificationDescriptor(Element htmlChart, bool state) : 
            base(htmlChart)
        {
            // The quick task's boolean picks the expectation: true expects animation on and false
            // expects it off.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            
            // Registers RadHtmlChart as the custom control type under ControlName.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartAnimationVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                // An extraction step only reads the value, so its description leaves out the
                // expected state.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "HtmlChart animation state";
                }

                return string.Format("HtmlChart animation {0} enabled.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadHtmlChartcontrol animation verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartAnimationQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Animation", ControlElement.As<RadHtmlChart>().Animation);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("Animation");
            // The expected value is derived from the Is/IsNot choice. For example, IsNot gives
            // false here, and that is passed with the extracted value to
            // GenerateVerificationResult.
            bool isValue = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(actualValue, isValue);
        }

        public override void ToCode()
        {
            // Generated code reads the Animation property of RadHtmlChart.
            ToCode(typeof(RadHtmlChart), "Animation");
        }
    }
}

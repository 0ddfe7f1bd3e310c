/*
 * Defines a verification step that checks whether a RadHtmlChart is visible or not. ExtractData
 * stores the chart's Visible value under the key "Visible". Verify reads that key back and
 * compares it with the expectation encoded in IsOrIsNot, so both methods must use the same key
 * string. The element constructor sets the expectation and registers RadHtmlChart as the target
 * control type; the parameterless constructor does neither.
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
    [DataContract(Name = "HtmlChartVisibleVerificationDescriptor")]
    public class HtmlChartVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public HtmlChartVisibleVerificationDescriptor(Element htmlChart, bool state) : 
            base(htmlChart)
        {
            // The quick task's boolean picks the expectation: true expects the chart to be visible
            // and false expects it hidden.
            IsOrIsNot = state ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            
            // Registers RadHtmlChart as the custom control type under ControlName.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadHtmlChart));
        }

        public HtmlChartVisibleVerificationDescriptor()
        {
        }

        protected override string Description
        {
            get
            {
                // An extraction step only reads the visible state, so no expectation is written.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "HtmlChart visible state";
                }

                // For example, IsNot gives "HtmlChart is not visible."
                return string.Format("HtmlChart {0} visible.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadHtmlChartcontrol visible verification failed!";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new HtmlChartVisibleQuickTask()};
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            dataStore.Add("Visible", ControlElement.As<RadHtmlChart>().Visible);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool actualValue = dataStore.GetValue<bool>("Visible");
            // Is becomes true and IsNot becomes false; that value is passed as the expected value
            // next to the extracted one.
            bool isValue = IsOrIsNot == SimpleBooleanLogic.Is;
            return GenerateVerificationResult(actualValue, isValue);
        }

        public override void ToCode()
        {
            // Generated code reads the Visible property of RadHtmlChart.
            ToCode(typeof(RadHtmlChart), "Visible");
        }
    }
}

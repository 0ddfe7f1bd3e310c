/*
 * Records and checks whether a RadCalendar's auto postback setting is on or off as a test
 * verification step. The constructor stores the expected state as Is or IsNot. ExtractData reads
 * the live AutoPostBack value into the value store under the key "AutoPostBack", and Verify later
 * reads that key back and compares it with the expected state. Extraction steps get a different
 * description than verification steps.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    [Serializable]
    [DataContract(Name = "AutoPostBackVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class AutoPostBackVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        public AutoPostBackVerificationDescriptor(Element radCalendar, bool value)
            : base(radCalendar)
        {
            // A true argument means the step expects auto postback to be enabled; false flips the
            // expectation to IsNot.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            // Registers RadCalendar under ControlName so the recorded step is bound to that
            // control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadCalendar));
        }
        
        /// <summary>
        /// Parameterless constructor for deserialization; it leaves IsOrIsNot and the control-type
        /// map unset.
        /// </summary>
        public AutoPostBackVerificationDescriptor()
        { 
        }

        protected override string Description
        {
            get
            {
                if (this.StepType == AutomationDescriptorType.Extraction)
                {
                    return "auto postback enabled state";
                }

                return String.Format("auto postback {0} enabled.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "RadCalendar: auto postback verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
           return new IQuickTask[] { new AutoPostBackQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key "AutoPostBack" must match the one Verify reads.
            dataStore.Add("AutoPostBack", this.ControlElement.As<RadCalendar>().AutoPostBack);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            bool autoPostBack = dataStore.GetValue<bool>("AutoPostBack");

            // Passes or fails depending on whether the extracted flag equals the expectation, e.g.
            // a false value with IsNot expected yields true here against false.
            bool is_ = this.IsOrIsNot == SimpleBooleanLogic.Is;

            return GenerateVerificationResult(autoPostBack, is_);
        }

        public override void ToCode()
        {
            // Emits code that checks the RadCalendar's AutoPostBack property.
            ToCode(typeof(RadCalendar), "AutoPostBack");
        }
    }
}

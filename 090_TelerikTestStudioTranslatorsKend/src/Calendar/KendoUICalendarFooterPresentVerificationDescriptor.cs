/*
 * Defines the verification step that checks whether a Kendo calendar's footer is shown. The
 * expected value comes from the is/is-not choice, not from the FooterPresent property: the
 * recording constructor maps true to Is and false to IsNot. At run time ExtractData reads the live
 * footer state into the value store under "FooterPresent", and Verify reads it back from the same
 * key, so the two keys must stay equal. GetQuickTasks links the descriptor to
 * FooterPresentQuickTask, which creates it from the calendar's current state.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    #region Descriptors

    /// <summary>
    /// Verifies whether the calendar footer is present.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUICalendarFooterPresentVerificationDescriptor")]
    public class KendoUICalendarFooterPresentVerificationDescriptor : KendoUIIsOrIsNotVerificationDescriptor
    {
        private bool value;

        public KendoUICalendarFooterPresentVerificationDescriptor()
        {}

        public KendoUICalendarFooterPresentVerificationDescriptor(Element calendarElement, bool value)
            :base(calendarElement)
        {
            // Example: a recorded value of false gives IsNot, so Verify later expects false and
            // Description reads "CalendarFooter is not visible.".
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            TargetsCustomControlTypes.Add(ControlName, typeof (KendoCalendar));
        }

        /// <summary>
        /// Whether the calendar footer is present.
        /// </summary>
        [DataMember(Name = "FooterPresent")]
        [Category("Behavior")]
        [Description("The current menu option title.")]
        public bool FooterPresent
        {
            get { return value; }
            set
            {
                this.value = value;
                OnPropertyChanged("FooterPresent");
            }
        }

        protected override string Description
        {
            get
            {
                // In extraction steps the description is a short label rather than the sentence
                // shown in the step list.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "Footer Present";

                return string.Format("CalendarFooter {0} visible.", (IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not"));
            }
        }

        protected override string FailureMessage
        {
            get { return "CalendarFooter verification failed"; }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // The key written here is the one Verify reads; the value comes from the page at run
            // time, not from the recorded flag.
            dataStore.Add("FooterPresent", ControlElement.As<KendoCalendar>().FooterPresent);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // Expected is true only for Is, so the same descriptor can assert either presence or
            // absence of the footer.
            var expected = IsOrIsNot == SimpleBooleanLogic.Is;
            var actual = dataStore.GetValue<bool>("FooterPresent");

            return GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Generated code targets the same FooterPresent property of KendoCalendar that
            // ExtractData reads.
            ToCode(typeof(KendoCalendar), "FooterPresent");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new FooterPresentQuickTask() };
        }
    }

    #endregion
}

/*
 * Defines the verification step that compares a Kendo calendar's footer text with an expected
 * string. The expected text is held in FooterText, filled by CalendarFooterTextQuickTask or set
 * afterwards, and the comparison mode is the string-comparer base's CompareType. At run time
 * ExtractData stores the live footer text under "FooterText". Verify reads it back under the same
 * key and resolves the expected side through data binding, so a data-driven test can replace the
 * recorded text.
 */
using System;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using Telerik.TestStudio.Translators.KendoUI.Common;
using Telerik.TestingFramework.Controls.KendoUI;
using System.ComponentModel;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    #region Descriptors

    /// <summary>
    /// The Kendo UI Calendar Footer Text Verification Descriptor.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoUICalendarFooterTextVerificationDescriptor")]
    public class KendoUICalendarFooterTextVerificationDescriptor : KendoUIStringComparerVerificationDescriptor
    {
        private string footerText;

        public KendoUICalendarFooterTextVerificationDescriptor() : base("KendoCalendar")
        {
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoCalendar));
        }

        public KendoUICalendarFooterTextVerificationDescriptor(Element kendoCalendar, string footerText)
            : base(kendoCalendar)
        {
            this.footerText = footerText;
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoCalendar));
        }

        /// <summary>
        /// Get the content of the footer.
        /// </summary>
        [Category("Behavior")]
        [DataDriven]
        [Description("Get the content of the footer.")]
        [DataMember(Name = "FooterText")]
        public string FooterText
        {
            get { return footerText; }
            set
            {
                footerText = value;
                OnPropertyChanged("FooterText");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps get a short label instead of the comparison sentence.
                if (StepType == AutomationDescriptorType.Extraction)
                    return "footerText";

                return String.Format("Footer text '{0}' '{1}'", CompareType, FooterText);
            }
        }

        public override void ExtractData(ArtOfTest.Common.IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            var footerText = ControlElement.As<KendoCalendar>().FooterText;
            dataStore.Add("FooterText", footerText);
        }

        protected override string FailureMessage
        {
            get
            {
                return "Calendar footer text verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Offered only when the calendar has non-empty footer text, since the quick task's
            // Initialize returns false otherwise.
            return new KendoUIQuickTask[] { new CalendarFooterTextQuickTask() };
        }

        public override ArtOfTest.Common.Design.Extensibility.VerificationResult Verify(DescriptorValueStore dataStore)
        {
            string actual = dataStore.GetValue<string>("FooterText");
            // Goes through BindData rather than the field so that the data binding on the
            // FooterText property applies to the expected value.
            string expected = this.BindData<string>("FooterText");

            return this.GenerateVerificationResult(actual, expected);
        }

        public override void ToCode()
        {
            // Targets the FooterText property of KendoCalendar, the same one ExtractData reads at
            // run time.
            ToCode(typeof(KendoCalendar), "FooterText");
        }
    }

    #endregion
}

/*
 * Serializable verification step that compares a RadDateInput's SelectedDate with an expected
 * date. The quick task supplies the date seen while recording. ExtractData stores the live value
 * under the "SelectedDate" key, Verify later compares that stored value with the bound
 * SelectedDate property, and ToCode emits the equivalent code. The inherited Is or Is Not setting
 * picks the wording of the description.
 */
using System;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii;
using ArtOfTest.WebAii.ObjectModel;
using InputControl = Telerik.WebAii.Controls.Html.RadDateInput;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Input
{
    /// <summary>
    /// Defines an Verification Descriptor for verifying the SelectedDate property of the RadDateInput control.
    /// </summary>
    [System.Serializable()]
    [System.Runtime.Serialization.DataContractAttribute(Name = "DateInputSelectedDateVerificationDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadInput")]
    public class DateInputSelectedDateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Members

        /// <summary>
        /// Backing field for SelectedDate; it holds the expected date.
        /// </summary>
        private DateTime selectedDate;

        #endregion

        #region Constructor(s)
        
        /// <summary>
        /// Recording constructor. It stores the expected date and maps ControlName to the
        /// RadDateInput wrapper in TargetsCustomControlTypes.
        /// </summary>
        public DateInputSelectedDateVerificationDescriptor(Element input, DateTime date)
            : base("RadDateInput", input)
        {
            selectedDate = date;
            TargetsCustomControlTypes.Add(ControlName, typeof(InputControl));
        }

        /// <summary>
        /// Leaves selectedDate at DateTime.MinValue until the SelectedDate setter assigns it.
        /// </summary>
        public DateInputSelectedDateVerificationDescriptor()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The selected date.
        /// </summary>
        [SentenceParam("", IsExtractedValue = true)]
        [Category("Behavior"), DataDriven()]
        [System.Runtime.Serialization.DataMemberAttribute(Name = "SelectedDate")]
        [Description("The DateInput selected date.")]
        public DateTime SelectedDate
        {
            get { return selectedDate; }
            set
            {
                selectedDate = value;
                // Raises a change notification with the property name, so listeners see the new
                // expected date.
                OnPropertyChanged("SelectedDate");
            }
        }
        public override bool SupportsExtraction
        {
            // Returning true lets the step run as an extraction; Description then switches to its
            // short noun phrase.
            get { return true; }
        }
        #endregion

        #region Protected Members

        protected override string Description
        {
            get
            {
                // Extraction steps use only the short noun phrase, because the comparison wording
                // is supplied elsewhere.
                if (StepType == AutomationDescriptorType.Extraction)
                {
                    return "selected date";
                }

                // The short date uses the current culture. With Is set, the result reads: selected
                // date is '<short date>'.
                string value = SelectedDate.ToShortDateString();

                return string.Format("selected date {0} '{1}'.", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", value);
            }
        }

        protected override string FailureMessage
        {
            get
            {
                // Fixed text; it does not include the expected or the actual date.
                return "RadDateInput: selected date verification failed!";
            }
        }

        #endregion

        #region Public Methods

        public override IQuickTask[] GetQuickTasks()
        {
            // Links the descriptor back to the quick task that creates it.
            return new IQuickTask[] { new DateInputSelectedDateQuickTask() };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            // Reads the live control rather than the SelectedDate property, so the store holds the
            // value at the time of extraction.
            dataStore.Add("SelectedDate", ControlElement.As<InputControl>().SelectedDate);
        }

        public override VerificationResult Verify(DescriptorValueStore dataStore)
        {
            // The key must match the "SelectedDate" key that ExtractData uses.
            DateTime expected = dataStore.GetValue<DateTime>("SelectedDate");
            // BindData resolves this descriptor's SelectedDate property, which is marked
            // DataDriven.
            DateTime actual = BindData<DateTime>("SelectedDate");

            return GenerateVerificationResult(expected, actual);
        }

        public override void ToCode()
        {
            // The generated code reads SelectedDate as a DateTime from the RadDateInput wrapper,
            // using the BindDataCode expression for the same property.
            ToCode(typeof(InputControl), "SelectedDate", typeof(DateTime), BindDataCode("SelectedDate"));
        }

        #endregion

    }
}

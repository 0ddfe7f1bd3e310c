/*
 * Records and checks whether one of the scheduler's advanced edit form checkboxes, AllDay or
 * Recurrence, is checked. ExtractData reads the live state of the chosen checkbox from the
 * RadScheduler wrapper and stores it under a fixed key. Verify later reads that key from the same
 * store and compares it with the expected Is/IsNot state, so extraction has to run first. ToCode
 * emits the RadScheduler property that matches the checkbox kind, for use in generated code.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design;


namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    /// <summary>
    /// Serialized under the RadScheduler translators' data contract name and namespace, so both
    /// have to stay unchanged for saved steps to load.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AdvancedEditFormCheckBoxesStateVerificationDescriptor",
                                                  Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class AdvancedEditFormCheckBoxesStateVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        // Fields
        private AdvancedEditFormCheckBoxType checkBoxType;

        // Methods
        public AdvancedEditFormCheckBoxesStateVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element scheduler, AdvancedEditFormCheckBoxType type, bool value)
            : base("AdvancedForm", scheduler)
        {
            // The boolean becomes the base class's Is/IsNot logic: true means the checkbox is
            // expected to be checked.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.checkBoxType = type;
            // Maps the base class's ControlName to RadScheduler as the custom control type this
            // step targets.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Sets nothing itself, so checkBoxType keeps the enum's default value until CheckBoxType
        /// is assigned.
        /// </summary>
        public AdvancedEditFormCheckBoxesStateVerificationDescriptor()
        {
        }

        // Properties
        /// <summary>
        /// Gets or sets the advanced edit form checkbox type to verify.
        /// </summary>
        [DataMember]
        [Description("Gets or sets the advanced edit form checkbox type to verify.")]
        [Category("Behavior")]
        [ReadOnly(true)]
        public AdvancedEditFormCheckBoxType CheckBoxType
        {
            get
            {
                return checkBoxType;
            }
            set
            {
                this.checkBoxType = value;
                base.OnPropertyChanged("Type");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction steps only read the value, so their text has no is/is not part. For
                // AllDay, an extraction reads "checkbox 'AllDay' checked state" and an IsNot
                // verification reads "checkbox 'AllDay' is not checked".
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("checkbox '{0}' checked state", checkBoxType);
                }
                return string.Format("checkbox '{0}' {1} checked", checkBoxType, ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler advanced form checkbox verification failed";
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return (new IQuickTask[] { new AllDayCheckBoxQuickTask(), new RecurrenceCheckBoxQuickTask() });
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();
            // The switch has no default, so this stays false for any checkbox type other than
            // AllDay and Recurrence.
            bool value = false;

            switch (checkBoxType)
            {              
                case AdvancedEditFormCheckBoxType.AllDay:
                    value = scheduler.AdvancedFormAllDayCheckBoxChecked;
                    break;
                case AdvancedEditFormCheckBoxType.Recurrence:
                    value = scheduler.AdvancedFormRecurrenceCheckBoxChecked;
                    break;
            }

            // Verify reads this same key, so the two strings must be kept in sync.
            dataStore.Add("CheckBoxesState", value);
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            bool shouldBeTrue = IsOrIsNot == SimpleBooleanLogic.Is;
            // Expects ExtractData to have already stored a bool under this key in the same store.
            bool actualValue = dataStore.GetValue<bool>("CheckBoxesState");
            return GenerateVerificationResult(actualValue, shouldBeTrue);
        }

        public override void ToCode()
        {
            // For a checkbox type the switch doesn't handle, the empty string is passed on as the
            // property name.
            string property = string.Empty;
            switch (checkBoxType)
            {
                case AdvancedEditFormCheckBoxType.AllDay:
                    property = "AdvancedFormAllDayCheckBoxChecked";
                    break;
                case AdvancedEditFormCheckBoxType.Recurrence:
                    property = "AdvancedFormRecurrenceCheckBoxChecked";
                    break;
            }

            ToCode(typeof(RadScheduler), property);
        }
    }
}

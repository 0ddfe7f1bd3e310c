/*
 * Records and checks whether the recurrence panel or the more-controls panel of the scheduler's
 * advanced edit form is visible. ExtractData reads the chosen panel's visibility from the
 * RadScheduler wrapper, but only while the advanced form itself is shown, and stores it under a
 * fixed key. Verify reads that key from the same store and compares it with the expected Is/IsNot
 * state. ToCode emits the same wrapper property that extraction reads.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Design.Translators.Html.Common;
using Telerik.WebAii.Controls.Html;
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
    [DataContract(Name = "AdvancedEditFormPanelsVisibleVerificationDescriptor",
                                                 Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class AdvancedEditFormPanelsVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        // Fields
        private AdvancedFormPanelType panelType;

        // Methods
        public AdvancedEditFormPanelsVisibleVerificationDescriptor(ArtOfTest.WebAii.ObjectModel.Element scheduler, AdvancedFormPanelType type, bool value)
            : base("AdvancedForm", scheduler)
        {
            // The boolean becomes the base class's Is/IsNot logic: true means the panel is
            // expected to be visible.
            this.IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.panelType = type;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadScheduler));
        }

        /// <summary>
        /// Sets nothing itself, so panelType keeps the enum's default value until PanelType is
        /// assigned.
        /// </summary>
        public AdvancedEditFormPanelsVisibleVerificationDescriptor()
        {
        }

        // Properties
        /// <summary>
        /// Gets or sets the adnaced form panel type.
        /// </summary>
        [ReadOnly(true)]
        [Category("Behavior")]
        [DataMember]
        [Description("Advanced form panel type")]
        public AdvancedFormPanelType PanelType
        {
            get
            {
                return panelType;
            }
            set
            {
                this.panelType = value;
                base.OnPropertyChanged("PanelType");
            }
        }

        protected override string Description
        {
            get
            {
                // Extraction text leaves out the expectation. For RecurrencePanel, extraction
                // reads "'RecurrencePanel' visibility" and an Is verification reads
                // "'RecurrencePanel' is visible".
                if (base.StepType == AutomationDescriptorType.Extraction)
                {
                    return string.Format("'{0}' visibility", panelType);
                }
                return string.Format("'{0}' {1} visible", panelType, ((IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not"));
            }
        }

        protected override string FailureMessage
        {
            get
            {
                return "Scheduler advanced form panel verification failed";
            }
        }

        // Methods
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { 
                new AdvancedFormRecurringPanelQuickTask(), 
                new AdvancedFormAdvancedPanelQuickTask() 
            };
        }

        public override void ExtractData(IAutomationHost targetHost, DescriptorValueStore dataStore)
        {
            RadScheduler scheduler = ControlElement.As<RadScheduler>();

            // When the advanced form is hidden, nothing is added, so the store holds no
            // PanelVisible entry for Verify to read.
            if (scheduler.AdvancedFormVisible)
            {
                // The switch has no default, so this stays false for panel types other than the
                // two handled.
                bool isVisible = false;

                switch (panelType)
                {
                    case AdvancedFormPanelType.RecurrencePanel:
                        isVisible = scheduler.AdvancedFormRecurrencePanelVisible;
                        break;
                    // AdvancedControlPanel pairs with the wrapper's MoreControls panel property,
                    // and ToCode uses the same pairing.
                    case AdvancedFormPanelType.AdvancedControlPanel:
                        isVisible = scheduler.AdvancedFormMoreControlsPanelVisible;
                        break;
                }

                dataStore.Add("PanelVisible", isVisible);
            }
        }

        public override VerificationResult Verify(ArtOfTest.Common.Design.Extensibility.DescriptorValueStore dataStore)
        {
            bool shouldBeTrue = IsOrIsNot == SimpleBooleanLogic.Is;
            // Expects ExtractData to have stored this key, which it does only when the advanced
            // form was visible.
            bool actualValue = dataStore.GetValue<bool>("PanelVisible");
            return GenerateVerificationResult(actualValue, shouldBeTrue);
        }

        public override void ToCode()
        {
            string propertyName = string.Empty;

            // For an unhandled panel type, the empty string is passed on as the property name.
            switch (panelType)
            {
                case AdvancedFormPanelType.RecurrencePanel:
                    propertyName = "AdvancedFormRecurrencePanelVisible";
                    break;
                case AdvancedFormPanelType.AdvancedControlPanel:
                    propertyName = "AdvancedFormMoreControlsPanelVisible";
                    break;
            }

            ToCode(typeof(RadScheduler), propertyName);
        }
    }
}

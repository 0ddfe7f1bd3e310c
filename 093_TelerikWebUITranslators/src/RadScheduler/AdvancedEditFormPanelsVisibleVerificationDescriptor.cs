/*
 * Verifies whether one panel of a scheduler's advanced edit form is visible, and generates
 * equivalent test code. The constructor turns the captured boolean into Is or IsNot, and PanelType
 * picks which panel is checked. Verify reads the panel's visibility from the live scheduler and
 * throws on a mismatch, while ToCode emits a check of the matching scheduler property.
 * GetQuickTasks offers the recurrence and advanced panel checks.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [global::System.Serializable]
    [DataContract(Name = "AdvancedEditFormPanelsVisibleVerificationDescriptor")]
    public class AdvancedEditFormPanelsVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        #region Fields (1) 

        /// <summary>
        /// Decides which scheduler property Verify and ToCode read, so both switches must cover the
        /// same enum cases.
        /// </summary>
        private AdvancedFormPanelType panelType;

        #endregion Fields 

        #region Constructors (2) 

        public AdvancedEditFormPanelsVisibleVerificationDescriptor(Element scheduler, AdvancedFormPanelType type, bool value)
            : base("AdvancedForm", scheduler)
        {
            // True becomes Is and false becomes IsNot, so the descriptor expects the state seen
            // when it was created.
            IsOrIsNot = value ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            panelType = type;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));

        }

        public AdvancedEditFormPanelsVisibleVerificationDescriptor()
        {
        }

        #endregion Constructors 

        #region Properties (2) 

        [Category("Behavior")]
        [DataMember]
        [Description("Advanced form panel type")]
        [ReadOnly(true)]
        public AdvancedFormPanelType PanelType
        {
            get { return panelType; }
            set
            {
                panelType = value;
                OnPropertyChanged("PanelType");
            }
        }

        protected override string Description
        {
            get
            {
                // Shows the enum name itself, for example "RecurrencePanel is not visible".
                return string.Format("{0} {1} visible", PanelType, IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        #endregion Properties 

        #region Methods (2) 

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new AdvancedFormRecurringPanelQuickTask(), new AdvancedFormAdvancedPanelQuickTask() };
        }

        /// <summary>
        /// When the advanced form is hidden, its panels count as not visible.
        /// </summary>
        public override void Verify(Browser targetBrowser)
        {
            var scheduler = ControlElement.As<RadSchedulerHtmlControl>();
            // Stays false when the form is hidden or when the panel type matches neither case.
            bool isPanelVisible = false;
            if (scheduler.AdvancedFormVisible)
            {
                switch (panelType)
                {
                    case AdvancedFormPanelType.RecurrencePanel:
                        isPanelVisible = scheduler.AdvancedFormRecurrencePanelVisible;
                        break;

                    case AdvancedFormPanelType.AdvancedControlPanel:
                        isPanelVisible = scheduler.AdvancedFormMoreControlsPanelVisible;

                        break;
                }
            }
            bool verificationResult = IsOrIsNot == SimpleBooleanLogic.Is;
            // Example: the form is shown, RecurrencePanel is hidden, and IsOrIsNot is Is. The
            // expected value is True and the actual is False, so this throws with those two
            // strings.
            if (isPanelVisible != verificationResult)
            {
                throw new VerificationException(targetBrowser, this,
                    "Scheduler advanced form panel verification failed",
                    verificationResult.ToString(), isPanelVisible.ToString());
            }
        }

        public override void ToCode()
        {
            base.ToCode();

            // Same text as the failure message in Verify, so a run and the generated code report
            // failures alike.
            string message = "Scheduler advanced form panel verification failed";
            string propName = string.Empty;
            // An unmatched panel type leaves propName empty, and that empty name is passed on to
            // ToCode.
            switch (panelType)
            {
                case AdvancedFormPanelType.RecurrencePanel:
                    propName = "AdvancedFormRecurrencePanelVisible";
                    break;

                case AdvancedFormPanelType.AdvancedControlPanel:
                    propName = "AdvancedFormMoreControlsPanelVisible";
                    break;
            }
            ToCode(message, typeof(RadSchedulerHtmlControl), propName, IsOrIsNot == SimpleBooleanLogic.Is);
        }

        #endregion Methods 
    }
}

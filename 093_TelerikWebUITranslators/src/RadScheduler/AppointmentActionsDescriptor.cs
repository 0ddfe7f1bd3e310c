/*
 * Records and replays edit or delete actions on a RadScheduler appointment. Execute resolves the
 * appointment control from the stored element and calls Edit or Delete on it. ToCode writes the
 * same choice as a method call in generated code. While steps are translated, InterceptTranslation
 * removes a click step recorded directly before this action, so the step list keeps this action
 * without that click.
 */
using System;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.ObjectModel;

using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;
using System.Linq;
using System.ComponentModel;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// A RadScheduler appointment actions actions,
    /// such as edit and delete.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AppointmentActionsDescriptor")]
    public class AppointmentActionsDescriptor : RadControlAction, IInterceptTranslation
    {
        #region Fields (2)

        /// <summary>
        /// Which action to perform. Edit and Delete are the only values that Execute and ToCode act
        /// on.
        /// </summary>
        AppointmentActionType type;

        /// <summary>
        /// Appointment subject, used only in the description text. The stored element alone selects
        /// the appointment.
        /// </summary>
        string appointmentSubject;

        #endregion Fields

        #region Constructors (2)

        /// <summary>
        /// Overloaded c-tor.
        /// </summary>
        /// <param name="appointment">The Appointment element belonging to this Telerik RadScheduler.</param>
        /// <param name="actionType">The appointment action type.</param>
        /// <param name="text">The appointment subject text.</param>
        public AppointmentActionsDescriptor(Element appointment, AppointmentActionType actionType, string text) : base("Appointment", appointment)
        {
            type = actionType;
            appointmentSubject = text;
            // The "Appointment" target sets CustomPrefix, so ControlName returns "Appointment" and
            // the custom control type is registered under that key.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerAppointmentHtmlControl));
        }

        /// <summary>
        /// Default c-tor. 
        /// </summary>
        public AppointmentActionsDescriptor()
        {
        }

        #endregion Constructors 

        #region Properties (3)

        [Description("Gets or sets the AppointmentActionType.")]
        [DataMember]
        [Category("Behavior")]
        public AppointmentActionType ActionType
        {
            get
            {
                return type;
            }
            set
            {
                type = value;
                OnPropertyChanged("ActionType");
            }
        }

        [DataDriven]
        [Description("Gets or sets the AppointmentSubject.")]
        [Category("Behavior")]
        [DataMember]
        public string AppointmentSubject
        {
            get
            {
                return appointmentSubject;
            }
            set
            {
                appointmentSubject = value;
                OnPropertyChanged("AppointmentSubject");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: subject "Review" with Edit gives "'Review' action -> 'Edit'".
                return string.Format("'{0}' action -> '{1}'", appointmentSubject, type.ToString());
            }
        }

        #endregion Properties 

        #region Methods (3)

        /// <summary>
        /// Executes the actions.
        /// </summary>
        /// <param name="browser">The browser.</param>
        public override void Execute(Browser browser)
        {
            RadSchedulerAppointmentHtmlControl appointment = ControlElement.As<RadSchedulerAppointmentHtmlControl>();
            RadSchedulerHtmlControl scheduler = appointment.Parent<RadSchedulerHtmlControl>();

            // Any other action type falls through the switch without acting on the appointment.
            switch (type)
            {
                case AppointmentActionType.Edit:
                    appointment.Edit();
                    break;
                case AppointmentActionType.Delete:
                    appointment.Delete();
                    break;
            }
        }

        /// <summary>
        /// Interception of the preceding "Click" action if the
        /// current action is "Edit" or "Delete" context menu actions.
        /// </summary>
        /// <param name="steps">The recorded steps.</param>
        /// <param name="currentDescriptor">The descriptor being translated.</param>
        /// <param name="stopTranslation">Always false.</param>
        public void InterceptTranslation(AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Acts only when a step was already recorded and the step being translated is of this
            // descriptor type.
            if (steps.Count > 0 && currentDescriptor is AppointmentActionsDescriptor)
            {
                AutomationDescriptor precedingStep = steps.Last().AutoStep;
                // The match is by type name prefix, ignoring case, so any descriptor whose class
                // name begins with "Click" counts.
                if (precedingStep.GetType().Name.StartsWith("Click", StringComparison.OrdinalIgnoreCase))
                {
                    // Only that single last step is removed.
                    steps.RemoveAt(steps.Count - 1);
                }
            }

            // Translation always continues after the interception.
            stopTranslation = false;
        }

        public override void ToCode()
        {
            // The step comment goes first, then one call to Edit or Delete on the appointment
            // control named by ControlName.
            base.ToCode();
            switch (type)
            {
                case AppointmentActionType.Edit:
                    InvokeMethod(ControlName, typeof(RadSchedulerAppointmentHtmlControl), true, "Edit");
                    break;
                case AppointmentActionType.Delete:
                    InvokeMethod(ControlName, typeof(RadSchedulerAppointmentHtmlControl), true, "Delete");
                    break;
                default:
                    break;
            }
        }

        #endregion Methods 
    }
}

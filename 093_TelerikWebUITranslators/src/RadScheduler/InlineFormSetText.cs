using System;
using System.Linq;
using System.Web;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.Common.Design.ProjectModel;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// This action invokes the get_editFormAppointment().set_text() method
    /// for the appointment's inline form.
    /// </summary>
    [DataContract(Name = "InlineFormSetText")]
    [Serializable]
    public class InlineFormSetText : RadControlAction, IInterceptTranslation
    {
        /// <summary>
        /// Sent as-is to the scheduler's inline form; null or empty is passed through unchanged.
        /// </summary>
        private string appText;

        /// <summary>
        /// Initializes a new instance of the InlineFormSetText class.
        /// </summary>
        /// <param name="appointment">The appointment.</param>
        /// <param name="text">The text.</param>
        public InlineFormSetText(Element appointment, string text)
            :
            base("Appointment", appointment)
        {
            appText = text;

            // Code generation targets the scheduler control, while Execute starts from the
            // appointment and walks up to its scheduler.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Initializes a new instance of the InlineFormSetText class.
        /// </summary>
        public InlineFormSetText()
        {
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [Description("Gets or sets the inline form text.")]
        [Category("Behavior")]
        [DataMember]
        [DataDriven]
        public string Text
        {
            get { return appText; }
            set
            {
                appText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets a short description of this ActionDescriptor for
        /// documentation.
        /// </summary>
        protected override string Description
        {
            get { return string.Format(@"Inline edit form set text -> '{0}' ", appText); }
        }

        /// <summary>
        /// Executes the action described by this descriptor on
        /// the target browser.
        /// </summary>
        /// <param name="browser">The target browser instance.</param>
        public override void Execute(Browser browser)
        {
            RadSchedulerAppointmentHtmlControl appointment = ControlElement.As<RadSchedulerAppointmentHtmlControl>();
            // The text is set through the parent scheduler, so the appointment must sit inside a
            // scheduler element.
            RadSchedulerHtmlControl scheduler = appointment.Parent<RadSchedulerHtmlControl>();

            scheduler.InlineFormSetText(appText);
        }

        /// <summary>
        /// This method is invoked whenever a new Automation Step is about to be
        /// added by the Translation Services to the current project. Control is given to the 
        /// Translator to manipulate the list if needed at this time. For instance, the translator can
        /// detect patterns and suggest changes to the recorded scenario. 
        /// </summary>
        /// <param name="steps">The steps that are about to be added.</param>
        /// <param name="currentDescriptor">The current automation descriptor in the RadEditor we're working on</param>
        /// <param name="stopTranslation">if we should stop translation</param>
        public void InterceptTranslation(AutomationStepList steps, AutomationDescriptor currentDescriptor,
            out bool stopTranslation)
        {
            // With no earlier steps there is nothing to merge or remove, so the new step is always
            // kept.
            if (steps.Count == 0)
            {
                stopTranslation = false;
                return;
            }
            AutomationDescriptor lastStep = steps.Last().AutoStep;
            // When an appointment action is recorded, a preceding click step is dropped because
            // the action already covers that interaction.
            if (steps.Count > 0 && currentDescriptor is AppointmentActionsDescriptor)
            {
                // Matching is by type-name prefix, case-insensitively, so any step type whose name
                // starts with "Click" is removed.
                if (lastStep.GetType().Name.StartsWith("Click", StringComparison.OrdinalIgnoreCase))
                {
                    steps.RemoveAt(steps.Count - 1);
                }
                stopTranslation = false;
            }
            else if (AutomationDescriptor.AreSameIncludingElements(lastStep, currentDescriptor))
            {
                InlineFormSetText existingDescriptor = lastStep as InlineFormSetText;
                // Consecutive set-text steps on the same element collapse into one: the earlier
                // step takes the newest text and the new step is stopped.
                existingDescriptor.Text = ((InlineFormSetText)currentDescriptor).Text;
                stopTranslation = true;
                return;
            }
            else
                stopTranslation = false;

        }

        /// <summary>
        /// Translates the action to an automation code.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl),
                true, "InlineFormSetText", appText);
        }
    }
}

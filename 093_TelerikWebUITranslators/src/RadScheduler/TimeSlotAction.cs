/*
 * Records inserting an appointment in a scheduler time slot, keeping the slot's start time and
 * optional resource text for display and data driving. Execute and ToCode both call
 * InsertAppointment on the slot wrapper. During recording, InterceptTranslation drops a click step
 * captured immediately before, so the slot insertion replaces the plain click.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [Serializable()]
    [DataContract(Name = "TimeSlotAction")]
    public class TimeSlotAction : RadControlAction, IInterceptTranslation
    {
        private string startTime;
        private string resourceText;

        public TimeSlotAction(Element tableCell, string time, string text)
            : base(tableCell)
        {
            startTime = time;
            resourceText = text;
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerTimeSlotHtmlControl));
        }

        public TimeSlotAction()
        { }

        [Description("Gets or sets the time slot start time.")]
        [Category("Behavior")]
        [DataDriven()]
        [DataMember]
        public string StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
                this.OnPropertyChanged("StartTime");
            }
        }

        [Description("Gets or sets the time slot resource text.")]
        [Category("Behavior")]
        [DataDriven()]
        [DataMember]
        public string ResourceText
        {
            get
            {
                return resourceText;
            }
            set
            {
                resourceText = value;
                this.OnPropertyChanged("ResourceText");
            }
        }

        protected override string Description
        {
            get
            {
                if (startTime.Contains("all day"))
                {
                    // Remove(0, 7) drops the first seven characters, the length of "all day", so
                    // "all day Monday" shows as " Monday" with a leading space. Contains
                    // guarantees at least seven characters, but any text before "all day" would be
                    // cut instead.
                    return String.Format("Add all day appointment at {0}{1}", startTime.Remove(0, 7),
                                            !String.IsNullOrEmpty(resourceText) ? String.Empty + "," + "resource" + String.Empty + resourceText : String.Empty);
                }
                else
                {
                    // The resource suffix has no spaces: resource Room A at 9:00 gives "Add
                    // appointment at -> 9:00 ,resourceRoom A"; with no resource the line ends in a
                    // trailing space.
                    return String.Format("Add appointment at -> {0} {1}", startTime.ToString(),
                                             !String.IsNullOrEmpty(resourceText) ? String.Empty + "," + "resource" + String.Empty + resourceText : String.Empty);
                }
            }
        }

        public override void Execute(Browser browser)
        {
            RadSchedulerTimeSlotHtmlControl timeSlot = ControlElement.As<RadSchedulerTimeSlotHtmlControl>();
            timeSlot.InsertAppointment();
        }

        public void InterceptTranslation(AutomationStepList steps, AutomationDescriptor currentDescriptor, out bool stopTranslation)
        {
            // Only acts on a time slot step, and only when at least one earlier step exists.
            if (steps.Count > 0 && currentDescriptor is TimeSlotAction)
            {

                AutomationDescriptor lastStepActuallyDescriptor = steps.Last().AutoStep;
                // Matches by type name, case-insensitively, so any descriptor whose class name
                // starts with Click counts.
                if (lastStepActuallyDescriptor.GetType().Name.StartsWith("Click", StringComparison.OrdinalIgnoreCase))
                {
                    // Removes that last step, so the list ends with the slot action rather than
                    // both a click and an insertion.
                    steps.RemoveAt(steps.Count - 1);
                }
            }
            // Translation always continues, so the current time slot step is still added.
            stopTranslation = false;
        }


        public override void ToCode()
        {
            base.ToCode();
            InvokeMethod(ControlName, typeof(RadSchedulerTimeSlotHtmlControl), true, "InsertAppointment");
        }
    }
}

/*
 * Recorded action that opens the scheduler's date picker calendar. The constructor maps the
 * control name to the scheduler control type. Execute calls OpenCalendar on the live control, and
 * ToCode emits a call to ActivateDatePicker on the same type.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.Common.Design.Extensibility;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Translation;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [System.Serializable()]
    [DataContract(Name = "SchedulerPickerAction")]
    public class SchedulerPickerAction : RadControlAction
    {
        /// <summary>
        /// Creates a new instance of SchedulerPickerAction
        /// </summary>
        /// <param name="scheduler"></param>
        public SchedulerPickerAction(Element scheduler)
            : base(scheduler)
        {
            // Ties the control name to the scheduler control type that Execute casts to and ToCode
            // names.
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSchedulerHtmlControl));
        }

        // For deserialization
        public SchedulerPickerAction() 
        { 
        }

        /// <summary>
        /// The action description
        /// </summary>
        protected override string Description
        {
            get
            {
                // The format string has no placeholders, so this always returns: open calendar.
                return string.Format("open calendar.");
            }
        }

        /// <summary>
        /// Implements executing the action.
        /// </summary>
        /// <param name="browser"></param>
        public override void Execute(Browser browser)
        {
            var scheduler = this.ControlElement.As<RadSchedulerHtmlControl>();
            scheduler.OpenCalendar();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Generated code calls ActivateDatePicker, a different method name from the
            // OpenCalendar call that Execute makes.
            InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl), true, "ActivateDatePicker");
        }
    }
}

/*
 * Records and replays the RadScheduler ChangeHours call as a test step. The Text property holds
 * the link text, set by the constructor or by data binding, and only the step description uses it.
 * Execute converts the target to a scheduler control and calls ChangeHours. ToCode emits the same
 * parameterless call after the base code.
 */
namespace Telerik.Web.UI.Translators.RadScheduler
{
#region Namespaces

using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls;
using ArtOfTest.WebAii.Controls.HtmlControls;

using Telerik.Web.UI.Translators.Common;

#endregion

    [Serializable]
    [DataContract(Name = "SchedulerChangeHoursAction")]
    public class SchedulerChangeHoursAction : RadControlAction
    {
        private string text;

        public SchedulerChangeHoursAction(Element scheduler, string textContent) : base(scheduler) 
        {
            this.text = textContent;
            // Registers the scheduler control type under the control name, so generated code
            // targets a RadSchedulerHtmlControl.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));  
        }
        public SchedulerChangeHoursAction() { }

        [Category("Behavior")]
        [DataMember]
        [DataDriven, Description("Gets or sets the text of the ChangeHours link")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get { return string.Format("Change hours -> {0}", text.ToString()); }
        }

        public override void Execute(Browser browser)
        {
            RadSchedulerHtmlControl controlElement = ControlElement.As<RadSchedulerHtmlControl>();
            controlElement.ChangeHours();
        }

        public override void ToCode()
        {
            base.ToCode();
            // Passes no arguments, matching Execute, which does not use Text either.
            InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl), true, "ChangeHours");
        }
        
    }
}

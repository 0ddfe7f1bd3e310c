/*
 * Records a day navigation on a scheduler: a move to the next day, the previous day or today. The
 * constructor stores the navigation type and maps the control name to RadSchedulerHtmlControl.
 * Execute calls GoNext, GoPrevious or GoToday on the live control. ToCode emits a call to the same
 * method after the base lookup code. The three-way switch appears in both methods, and the two
 * must match.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;
using System.Drawing.Design;
using ArtOfTest.Common.Design.Exceptions;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System;

namespace Telerik.Web.UI.Translators.RadScheduler{
    [Serializable]
    [DataContract(Name="SchedulerDayNavigationAction")]
    public class SchedulerDayNavigationAction : RadControlAction
    {
        private DayNavigationType type;
        
        public SchedulerDayNavigationAction(Element scheduler, DayNavigationType navigationType) : base(scheduler)
        {
            this.type = navigationType;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadSchedulerHtmlControl));
        }

        //Should always have a parameter less constructor for serialization/deserialization
        public SchedulerDayNavigationAction(){}

        /// <summary>
        /// ReadOnly(true) shows the type in the property grid but prevents changing it there.
        /// </summary>
        [DataMember]
        [Category("Behavior")]
        [Description("Gets or sets the day navigation type")]
        [ReadOnly(true)]
        public DayNavigationType NavigationType
        {
            get { return type; }
            set { type = value; OnPropertyChanged("NavigationType"); }
        }

        protected override string Description
        {
            get
            {
                // Uses the enum name directly, for example "Navigate -> PreviousDay".
                return string.Format("Navigate -> {0}", type);
            }
        }

        public override void Execute(Browser browser)
        {
            RadSchedulerHtmlControl scheduler = this.ControlElement.As<RadSchedulerHtmlControl>();
            // Any type without a case leaves the scheduler unchanged.
            switch(type){
                case DayNavigationType.NextDay:
                    scheduler.GoNext();
                    break;
                case DayNavigationType.PreviousDay:
                    scheduler.GoPrevious();
                    break;
                case DayNavigationType.Today:
                    scheduler.GoToday();
                    break;
            }
        }

        public override void ToCode()
        {
            //Add common verfication check and element retrieval code
            base.ToCode();

            // Reads the same field through NavigationType, and the mapping mirrors Execute.
            switch(this.NavigationType){
                case DayNavigationType.NextDay:
                    InvokeMethod(this.ControlName,typeof(RadSchedulerHtmlControl),true,"GoNext");
                    break;
                case DayNavigationType.PreviousDay:
                    InvokeMethod(this.ControlName, typeof(RadSchedulerHtmlControl), true, "GoPrevious");
                    break;
                case DayNavigationType.Today:
                    InvokeMethod(this.ControlName, typeof(RadSchedulerHtmlControl), true, "GoToday");
                    break;
            }
        }

    }
}

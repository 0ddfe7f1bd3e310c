/*
 * Records and replays a switch of the scheduler's view to day, week, month or timeline. The view
 * kind lives in one field. Execute reads that field to call the matching RadScheduler navigate
 * method on the live page, and ToCode reads it through NavigationType to emit a call to the same
 * method in generated code. Any other enum value does nothing in either path.
 */
using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.ObjectModel;
using System.ComponentModel;
using ArtOfTest.Common;
using Telerik.WebAii.Controls.Html;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Design.Translators.Html.Common;


namespace Telerik.WebAii.Design.Translators.Html.Scheduler
{
    [Serializable]
    [System.Runtime.Serialization.DataContract(Name = "SchedulerViewNavigationAction",
                                                   Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadScheduler")]
    public class  SchedulerViewNavigationAction : RadControlAction
    {
        /// <summary>
        /// Shared by Execute, ToCode and Description, and serialized through the NavigationType
        /// data member.
        /// </summary>
        SchedulerViewNavigationType type;

        public SchedulerViewNavigationAction(ArtOfTest.WebAii.ObjectModel.Element scheduler,
                                    SchedulerViewNavigationType navigationType)
            : base(scheduler)
        {
            this.type = navigationType;
            // Maps ControlName to RadScheduler, the type that generated calls are invoked on.
            this.TargetsCustomControlTypes.Add(ControlName, typeof (RadScheduler));
        }

        /// <summary>
        /// Sets nothing itself, so type keeps the enum's default value until NavigationType is
        /// assigned.
        /// </summary>
        public SchedulerViewNavigationAction()
        {
        }

        #region Properties

        /// <summary>
        /// Gets or sets the view navigation type.
        /// </summary>       
        [Description("Gets or sets the view navigation type.")]
        [PrimaryProperty()]
        [DataMember]
        [Category("Behavior")]
        public SchedulerViewNavigationType NavigationType
        {
            get { return type; }
            set
            {
                type = value;
                this.OnPropertyChanged("NavigationType");
            }
        }


        protected override string Description
        {
            get
            {
                // Uses the enum member name, so MonthView gives "Navigate -> MonthView".
                return string.Format("Navigate -> {0}",type.ToString());
            }
        }

        #endregion

        #region Public Methods

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            // Wraps the recorded element as a RadScheduler so that its navigate methods can be
            // called.
            RadScheduler scheduler = this.ControlElement.As<RadScheduler>();

            switch (this.type)
            {
                case SchedulerViewNavigationType.DayView:
                    scheduler.NavigateDayView();
                    break;

                case SchedulerViewNavigationType.WeekView:
                    scheduler.NavigateWeekView();
                    break;

                case SchedulerViewNavigationType.MonthView:
                    scheduler.NavigateMonthView();
                    break;

                case SchedulerViewNavigationType.TimelineView:
                    scheduler.NavigateTimelineView();
                    break;
            }
        }

        public override void ToCode()
        {
            // Base output comes first, then the navigate call for the chosen view.
            base.ToCode();
            switch (this.NavigationType)
            {
                case SchedulerViewNavigationType.DayView:
                    {
                        // Emits a parameterless NavigateDayView call on the RadScheduler bound to
                        // ControlName. Each method name string here must match the wrapper method
                        // that Execute calls for the same view.
                        this.InvokeMethod(ControlName, typeof (RadScheduler), true, "NavigateDayView",
                                           new object[0]);
                    }
                    break;

                case SchedulerViewNavigationType.WeekView:
                    {
                        this.InvokeMethod(ControlName, typeof (RadScheduler), true, "NavigateWeekView",
                                           new object[0]);
                    }
                    break;

                case SchedulerViewNavigationType.MonthView:
                    {
                        this.InvokeMethod(ControlName, typeof (RadScheduler), true, "NavigateMonthView",
                                           new object[0]);
                    }
                    break;

                case SchedulerViewNavigationType.TimelineView:
                    {
                        this.InvokeMethod(ControlName, typeof (RadScheduler), true, "NavigateTimelineView",
                                           new object[0]);
                    }
                    break;
            }
        }

        #endregion //Public methods
    }

    

}

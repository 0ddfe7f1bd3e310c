/*
 * Records and replays switching a RadScheduler between its day, week, month and timeline views.
 * The constructor stores the chosen ViewNavigationType and maps ControlName to
 * RadSchedulerHtmlControl. Execute calls the matching Navigate method on the wrapped scheduler,
 * and ToCode emits a call to the same method by name. The two switches must list the same cases.
 */
namespace Telerik.Web.UI.Translators.RadScheduler {
    using System;
	using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using ArtOfTest.Common.Design.Exceptions;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using Telerik.Web.UI.Translators.Common;
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SchedulerViewNavigationAction")]
    public class SchedulerViewNavigationAction : RadControlAction {
        
        public SchedulerViewNavigationAction(Element scheduler, ViewNavigationType navigationType) : 
                base(scheduler) {
            this.type = navigationType;
            // This registration lets Execute wrap ControlElement as RadSchedulerHtmlControl.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Leaves type at its enum default until NavigationType is set.
        /// </summary>
        public SchedulerViewNavigationAction() {
        }
        
        private ViewNavigationType type;
        
        /// <summary>
        /// Gets or sets the view navigation type.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        [System.ComponentModel.CategoryAttribute("Behavior")]
        [System.ComponentModel.DescriptionAttribute("Gets or sets the view navigation type.")]
        public ViewNavigationType NavigationType {
            get {
                return this.type;
            }
            set {
                this.type = value;
                this.OnPropertyChanged("NavigationType");
            }
        }
        
        protected override string Description {
            get {
                // The enum member name is used directly; for example, WeekView gives "Navigate ->
                // WeekView".
                return string.Format("Navigate -> {0}", this.type);
            }
        }
        
        public override void Execute(Browser browser) {
            RadSchedulerHtmlControl scheduler = ControlElement.As<RadSchedulerHtmlControl>();
            // The backing field and the NavigationType property hold the same value. A value
            // outside the four cases leaves the view unchanged.
            switch (this.type) {
                case ViewNavigationType.DayView:
                    scheduler.NavigateDayView();
                    return;
                case ViewNavigationType.WeekView:
                    scheduler.NavigateWeekView();
                    return;
                case ViewNavigationType.MonthView:
                    scheduler.NavigateMonthView();
                    return;
                case ViewNavigationType.TimelineView:
                    scheduler.NavigateTimelineView();
                    return;
            }
        }
        
        public override void ToCode() {
            base.ToCode();
            // Each method name string must equal the RadSchedulerHtmlControl method that Execute
            // calls for the same case.
            switch (this.NavigationType) {
                case ViewNavigationType.DayView:
                    this.InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl), true, "NavigateDayView");
                    return;
                case ViewNavigationType.WeekView:
                    this.InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl), true, "NavigateWeekView");
                    return;
                case ViewNavigationType.MonthView:
                    this.InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl), true, "NavigateMonthView");
                    return;
                case ViewNavigationType.TimelineView:
                    this.InvokeMethod(ControlName, typeof(RadSchedulerHtmlControl), true, "NavigateTimelineView");
                    return;
            }
        }
    }
}

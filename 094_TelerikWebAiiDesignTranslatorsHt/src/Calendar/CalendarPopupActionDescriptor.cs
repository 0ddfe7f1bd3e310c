using System;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    /// <summary>
    /// Provides for the opening of the popups that are part of RadPicker - RadCalendar, RadTimeView and RadMonthYearPicker.
    /// </summary>
    [Serializable]
    [DataContract( Name = "CalendarPopupActionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class CalendarPopupActionDescriptor : RadControlAction
    {
        private PickerActionType pickerActionType;

        /// <summary>
        /// Constructor
        /// </summary>
        public CalendarPopupActionDescriptor(Element currentPicker, PickerActionType pickerActionType)
            : base("RadPicker", currentPicker)
        {
            // The target type is fixed here from the action (see TargetControlType). Setting
            // ActionType later updates this mapping.
            this.pickerActionType = pickerActionType;
            this.TargetsCustomControlTypes.Add(this.ControlName, TargetControlType(this.pickerActionType));
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public CalendarPopupActionDescriptor()
        {
        }

        /// <summary>
        /// The control type a step of the given action targets: OpenFastNavigation maps to
        /// RadMonthYearPicker, all others to RadPicker.
        /// </summary>
        private static Type TargetControlType(PickerActionType actionType)
        {
            return actionType == PickerActionType.OpenFastNavigation ? typeof(RadMonthYearPicker) : typeof(RadPicker);
        }

        /// <summary>
        /// Specifies whether a calendar popup should be opened.
        /// </summary>
        [DataMember]
        [PrimaryProperty]
        [Description("The picker action type.")]
        [Category("Behavior")]
        public PickerActionType ActionType
        {
            get
            {
                return pickerActionType;
            }//get
            set
            {
                pickerActionType = value;
                if (this.TargetsCustomControlTypes.ContainsKey(this.ControlName))
                {
                    this.TargetsCustomControlTypes[this.ControlName] = TargetControlType(value);
                }
                OnPropertyChanged("ActionType");
            }//set
        }        

        /// <summary>
        /// Describes the current action.
        /// </summary>
        protected override string Description
        {
            get
            {
                string popup;

                // Any value other than OpenCalendar and OpenTimeView is labelled FastNavigation;
                // OpenTimeView, for example, gives " TimeView popup button click".
                if (this.ActionType == PickerActionType.OpenCalendar)
                    popup = "Calendar";
                else if(this.ActionType == PickerActionType.OpenTimeView)
                    popup = "TimeView";
                else
                    popup = "FastNavigation";

                return string.Format(" {0} popup button click", popup);
            }
        }

        /// <summary>
        /// Executes the current action.
        /// </summary>
        public override void Execute(Browser browser)
        {
            // The RadPicker wrapper is made before the switch even for OpenFastNavigation, which
            // uses its own RadMonthYearPicker wrapper instead.
            RadPicker control = this.ControlElement.As<RadPicker>();
            switch (this.ActionType)
            {
                case PickerActionType.OpenCalendar:
                    control.OpenCalendar();
                    break;

                case PickerActionType.OpenTimeView:
                    control.OpenTimeView();
                    break;

                case PickerActionType.OpenFastNavigation:
                    this.ControlElement.As<RadMonthYearPicker>().OpenFastNavPopup();
                    break;
            }
        }

        /// <summary>
        /// Generates the automation code for the current descriptor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            // Each case names the same type the constructor registered for that action, so
            // OpenFastNavigation emits its call on RadMonthYearPicker.
            switch (this.ActionType)
            {
                case PickerActionType.OpenCalendar:
                    this.InvokeMethod(ControlName, typeof(RadPicker), true, "OpenCalendar", new object[] { });
                    break;

                case PickerActionType.OpenTimeView:
                    this.InvokeMethod(ControlName, typeof(RadPicker), true, "OpenTimeView", new object[] { });
                    break;

                case PickerActionType.OpenFastNavigation:
                    this.InvokeMethod(ControlName, typeof(RadMonthYearPicker), true, "OpenFastNavPopup", new object[] { });
                    break;
            }
        }
    }
}

/*
 * Records and replays a click on one of a date picker's popup buttons as a test step. The
 * ActionType enum chooses either the calendar popup or the time view popup. Execute performs that
 * click on the live RadPickerHtmlControl, ToCode emits the same call as generated code, and
 * Description labels the step. Both switches must list the same enum cases so that replay and
 * generated code stay in step.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    [global::System.Serializable]
    [DataContract(Name = "CalendarPopupActionDescriptor")]
    public class CalendarPopupActionDescriptor : RadControlAction
    {
        #region Fields (1) 

        /// <summary>
        /// Serialized through the ActionType property rather than directly. It holds the enum's
        /// default value when the parameterless constructor is used.
        /// </summary>
        private PickerActionType pickerActionType;

        #endregion Fields 

        #region Constructors (2) 

        public CalendarPopupActionDescriptor(Element currentPicker, PickerActionType pickerActionType)
            : base("RadPicker", currentPicker)
        {
            this.pickerActionType = pickerActionType;
            // Registers RadPickerHtmlControl as the custom type for this ControlName, which is the
            // same type Execute and ToCode use.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadPickerHtmlControl));
        }

        public CalendarPopupActionDescriptor()
        {
        }

        #endregion Constructors 

        #region Properties (2) 

        [DataMember]
        [Description("The picker action type.")]
        [Category("Behavior")]
        public PickerActionType ActionType
        {
            get { return pickerActionType; }
            set
            {
                this.pickerActionType = value;
                OnPropertyChanged("ActionType");
            }
        }

        protected override string Description
        {
            get
            {
                // Any value other than OpenCalendar reads as the time view. For OpenTimeView the
                // text is " TimeView popup button click", leading space included.
                string title = ActionType == PickerActionType.OpenCalendar ? "calendar" : "TimeView";
                return string.Format(" {0} popup button click", title);
            }
        }

        #endregion Properties 

        #region Methods (2) 

        public override void Execute(Browser browser)
        {
            var picker = ControlElement.As<RadPickerHtmlControl>();
            switch (ActionType)
            {
                case PickerActionType.OpenCalendar:
                    picker.OpenCalendar();
                    break;
                case PickerActionType.OpenTimeView:
                    picker.OpenTimeView();
                    break;

            }
        }

        public override void ToCode()
        {
            base.ToCode();

            switch (ActionType)
            {
                case PickerActionType.OpenCalendar:
                    InvokeMethod(ControlName, typeof(RadPickerHtmlControl), true, "OpenCalendar");
                    break;
                case PickerActionType.OpenTimeView:
                    InvokeMethod(ControlName, typeof(RadPickerHtmlControl), true, "OpenTimeView");
                    break;
            }
        }

        #endregion Methods 
    }
}

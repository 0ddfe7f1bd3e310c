/*
 * A recorded step that selects a time in a RadTimeView. It stores the selected time with the
 * culture and time format captured at recording, and exposes them as serializable properties that
 * raise change notifications. Execute calls SelectTime on the live time view, and ToCode emits the
 * same call with the time written as a short time string.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.Calendar
{
    [Serializable]
    [DataContract(Name = "TimeViewSelectionDescriptor", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadCalendar")]
    public class TimeViewSelectionDescriptor : RadControlAction
    {
        /// <summary>
        /// Backing fields for the three serialized properties; the parameterless constructor leaves
        /// them at their defaults.
        /// </summary>
        private DateTime selectedTime;
        private string currentCulture;
        private string currentTimeFormat;

        public TimeViewSelectionDescriptor(Element currentTimeView, DateTime time, string currentCulture, string currentTimeFormat)
            : base("TimeView", currentTimeView)
        {
            this.selectedTime = time;
            this.currentCulture = currentCulture;
            this.currentTimeFormat = currentTimeFormat;

            // Binds the step to RadTimeView under ControlName so playback resolves the element as
            // a time view.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTimeView));
        }

        public TimeViewSelectionDescriptor()
        { 
        }

        /// <summary>
        /// Marked data-driven, so the selected time can be fed from a data source instead of the
        /// recorded value.
        /// </summary>
        [ArtOfTest.Common.Design.Extensibility.DataDriven]
        [Category("Behavior")]
        [DataMember]
        [Description("The TimeView selected time.")]
        public DateTime SelectedTime
        {
            get { return this.selectedTime; }
            set 
            {
                this.selectedTime = value;
                OnPropertyChanged("SelectedTime");
            }
        }

        [Category("Behavior")]
        [DataMember]
        [Description("The TimeView culture.")]
        public string CurrentCulture
        {
            get { return this.currentCulture; }
            set
            {
                this.currentCulture = value;
                OnPropertyChanged("CurrentCulture");
            }
        }

        [Category("Behavior")]
        [DataMember]
        [Description("The TimeView TimeFormat.")]
        public string CurrentTimeFormat
        {
            get { return this.currentTimeFormat; }
            set
            {
                this.currentTimeFormat = value;
                OnPropertyChanged("CurrentTimeFormat");
            }
        }

        protected override string Description
        {
            get
            {
                // Formats with the stored time format but the current UI culture, not the stored
                // culture; a null format gives the default DateTime string.
                return String.Format("select time '{0}'.", SelectedTime.ToString(CurrentTimeFormat, CultureInfo.CurrentUICulture));
            }
        }
        
        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            var timeView = this.ControlElement.As<Telerik.WebAii.Controls.Html.RadTimeView>();
            // Playback uses only SelectedTime; the stored culture and format affect the
            // description alone.
            timeView.SelectTime(this.SelectedTime);
        }

        public override void ToCode()
        {
            base.ToCode();
            // The time is passed as a short time string in the current culture, e.g. a time of
            // 14:30 may be written as "2:30 PM".
            this.InvokeMethod(ControlName, typeof(Telerik.WebAii.Controls.Html.RadTimeView), true, "SelectTime", this.SelectedTime.ToShortTimeString());
        }
    }
}

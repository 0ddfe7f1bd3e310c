/*
 * Records and replays picking a day in the calendar's day view. The translator supplies three
 * values: the clicked cell's data-value, its inner text, and the calendar's full date read at
 * record time. DayValue turns the data-value into a comma-separated string, which Execute passes
 * to the wrapper's selectDay and ToCode writes into generated code. The stored date only feeds the
 * step description.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.TestingFramework.Controls.KendoUI;
using Telerik.TestStudio.Translators.KendoUI.Common;

namespace Telerik.TestStudio.Translators.KendoUI.Calendar
{
    /// <summary>
    /// Provides the record/playback operation logic for actions on KendoCalendar Buttons.
    /// </summary>
    [Serializable]
    [DataContract(Name = "KendoCalendarSelectDay")]
    public class KendoCalendarSelectDay : KendoUIAction
    {
        /// <summary>
        /// Cell text kept as a data-driven property; Execute, ToCode and Description never read it.
        /// </summary>
        private string innerText;
        private string dataValue;
        /// <summary>
        /// Calendar date captured when the step was recorded; only Description uses it.
        /// </summary>
        private DateTime realDate;

        public KendoCalendarSelectDay(Element calendarElement, string dateValue, DateTime realDate, string innerText) : base("KendoCalendar", calendarElement)
        {
            this.dataValue = dateValue;
            this.innerText = innerText;
            this.realDate = realDate;

            TargetsCustomControlTypes.Add(ControlName, typeof(KendoCalendar));
        }

        public KendoCalendarSelectDay()
        {
        }

        [DataMember(Name = "CalendarFullDateValue")]
        [Description("Thecalendar real date")]
        [DataDriven]
        [Category("Behavior")]
        public DateTime CalendarFullDateValue
        {
            get { return realDate; }
            set
            {
                realDate = value;
                OnPropertyChanged("CalendarFullDateValue");
            }
        }

        [Category("Behavior")]
        [DataMember(Name = "AnchorDataValue")]
        [Description("The data value of the anchor clicked")]
        [DataDriven]
        public string AnchorDataValue
        {
            get { return dataValue; }
            set
            {
                dataValue = value;
                OnPropertyChanged("AnchorDataValue");
            }
        }

        [DataMember(Name = "AnchorInnerText")]
        [Category("Behavior")]
        [DataDriven]
        [Description("The data value of the anchor clicked")]
        public string AnchorInnerText
        {
            get { return innerText; }
            set
            {
                innerText = value;
                OnPropertyChanged("AnchorInnerText");
            }
        }

        /// <summary>
        /// Takes the text after the third single quote of the data-value and joins its three slash
        /// parts with ", ", so "2015/0/1" gives "2015, 0, 1". Unlike NavigateDown, no part is
        /// changed. Fewer than three quotes or fewer than three slash parts throw
        /// IndexOutOfRangeException.
        /// </summary>
        private string DayValue
        {
            get
            {
                var dataValueInfo = AnchorDataValue.Split('\'');
                var actualValue = dataValueInfo[3];

                var actualValueInfo = actualValue.Split('/');

                return actualValueInfo[0] + ", " + actualValueInfo[1] + ", " + actualValueInfo[2];
            }
        }

        protected override string Description
        {
            get
            {
                // DateTime.ToString() formats with the current culture, and the first
                // space-separated piece is taken as the date part; in en-US, "1/15/2015 12:00:00
                // AM" gives "1/15/2015".
                var splittedValue = CalendarFullDateValue.ToString().Split(' ');
                return string.Format(": Select day {0}", splittedValue[0]);
            }
        }

        public override void Execute(Browser browser)
        {
            var calendar = ControlElement.As<KendoCalendar>();
            // DayValue is recomputed on every read, so a data-driven change to AnchorDataValue
            // takes effect here.
            calendar.selectDay(DayValue);
        }

        public override void ToCode()
        {
            base.ToCode();

            // Generated code calls selectDay with the same string that playback uses.
            InvokeMethod(ControlName, typeof(KendoCalendar), true, "selectDay", DayValue);
        }
    }
}

/*
 * Records and replays a click on a cell of the calendar's meta view that drills down to a finer
 * view. The translator builds it from the clicked cell's data-value attribute and inner text.
 * Execute and ToCode both rebuild the same argument from that data-value and pass it to the
 * calendar wrapper's NavigateDown: Execute calls it live in the browser, and ToCode writes the
 * call into generated code. Both properties are data-driven, so their values can change before
 * Execute reads them.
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
    [DataContract(Name = "KendoCalendarNavigateDown")]
    public class KendoCalendarNavigateDown : KendoUIAction
    {
        /// <summary>
        /// Raw data-value of the clicked cell. Execute and ToCode parse it, so it must hold at
        /// least three single quotes, followed by a slash-separated value with three parts.
        /// </summary>
        private string dataValue;
        /// <summary>
        /// Cell text as shown in the page; it only feeds Description.
        /// </summary>
        private string innerText;

        /// <param name="calendarElement">The Element to use for this action.</param> 
        public KendoCalendarNavigateDown(Element calendarElement, string dataValue, string innerText) : base("KendoCalendar", calendarElement)
        {
            this.dataValue = dataValue;
            this.innerText = innerText;

            // Maps the control name to the KendoCalendar wrapper type in the base descriptor's
            // target type table.
            TargetsCustomControlTypes.Add(ControlName, typeof(KendoCalendar));
        }

        /// <summary>
        /// Parameterless constructor, which leaves both values null until the properties are set.
        /// </summary>
        public KendoCalendarNavigateDown()
        {
        }

        [DataDriven]
        [Category("Behavior")]
        [DataMember(Name = "AnchorDataValue")]
        [Description("The data value of the anchor clicked")]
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
        [Description("The data value of the anchor clicked")]
        [Category("Behavior")]
        [DataDriven]
        public string AnchorInnerText
        {
            get { return innerText; }
            set
            {
                innerText = value;
                OnPropertyChanged("AnchorInnerText");
            }
        }

        protected override string Description
        {
            get { return string.Format(": Navigate Down to {0}", innerText); }
        }

        public override void Execute(Browser browser)
        {
            var calendar = ControlElement.As<KendoCalendar>();

            var anchorValue = AnchorDataValue;

            // Splitting on single quotes and taking index 3 yields the text after the third quote;
            // with fewer than three quotes this throws IndexOutOfRangeException.
            var anchorValueInfo = anchorValue.Split('\'');
            var dateValue = anchorValueInfo[3];

            var dateValueInfo = dateValue.Split('/');
            // The middle slash part must be numeric and within Int16 range; it is then raised by
            // one, so "2015/0/1" becomes "2015/1/1".
            int year = Convert.ToInt16(dateValueInfo[1]);
            year = year = year + 1;
            dateValueInfo[1] = year.ToString();
            var constructedAnchorValue = dateValueInfo[0] + "/" + year + "/" + dateValueInfo[2];

            calendar.NavigateDown(constructedAnchorValue);
        }

        public override void ToCode()
        {
            base.ToCode();

            var anchorValue = AnchorDataValue;

            // Repeats Execute's parsing step for step, and the two must stay in step so that
            // generated code matches playback.
            var anchorValueInfo = anchorValue.Split('\'');
            var dateValue = anchorValueInfo[3];

            var dateValueInfo = dateValue.Split('/');
            int year = Convert.ToInt16(dateValueInfo[1]);
            year = year = year + 1;
            dateValueInfo[1] = year.ToString();
            var constructedAnchorValue = dateValueInfo[0] + "/" + year + "/" + dateValueInfo[2];

            // Emits a NavigateDown call on the KendoCalendar target with the rebuilt string, after
            // the comment line that base.ToCode added.
            InvokeMethod(ControlName, typeof(KendoCalendar), true, "NavigateDown", constructedAnchorValue);
        }
    }
}

/*
 * Records and replays choosing a time on a date-time picker clock by the text of its item. The
 * text is set at construction, serialized as Text, and marked read-only for editors. Execute calls
 * SelectTime with that text on the live clock, and ToCode emits the same call with the text as its
 * argument.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    [Serializable]
    [DataContract(Name = "RadDateTimePickerClockSelectTimeAction")]
    public class DateTimePickerClockSelectTimeAction : RadControlActionDescriptor
    {
        #region Data Members

        private string text;

        #endregion Data Members

        public DateTimePickerClockSelectTimeAction()
        {
        }

        /// <summary>
        /// The base gets the concrete DateTimePickerClock type rather than the interface used by
        /// the clock verifications, and Execute casts to that same type.
        /// </summary>
        public DateTimePickerClockSelectTimeAction(FrameworkElement target, string itemText)
            : base("datetimepickerclock", typeof(DateTimePickerClock), target)
        {
            this.text = itemText;
        }

        #region Properties

        [Category("Execution")]
        [ReadOnly(true)]
        [DataMember(Name = "Text")]
        [Description("The clock item text value.")]
        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        protected override string Description
        {
            get
            {
                // Example: Text "10:30" gives "select time '10:30'.".
                return string.Format("select time '{0}'.", Text);
            }
        }

        #endregion Properties

        #region Overrides

        public override void Execute(ArtOfTest.WebAii.Silverlight.IApplication appHost)
        {
            DateTimePickerClock dateTimePickerClock = ControlElement.CastAs<DateTimePickerClock>();
            // SelectTime receives the stored item text unchanged, so it must match the text shown
            // on the clock item.
            dateTimePickerClock.SelectTime(Text);
        }

        public override void ToCode()
        {
            // The text is passed as the single argument of the generated SelectTime call.
            ToCodeTargetInvokeMethod("SelectTime", new object[] { Text });
        }

        #endregion Overrides
    }
}

/*
 * Groups the date-time picker translators under the control name RadDateTimePicker with its icon.
 * LoadLocators registers the picker translator first and then the clock translator, which names
 * the picker translator as its parent.
 */
using System.Drawing;

using ArtOfTest.Common.Design.Extensibility;

using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Properties;

namespace Telerik.WebAii.Design.Translators.Xaml.DateTimePicker
{
    public class DateTimePickerTranslatorGroup : RadControlTranslatorGroup
    {
        public override string ControlName
        {
            get
            {
                return "RadDateTimePicker";
            }
        }

        public override Image IdentifyIcon
        {
            get
            {
                return Resources.DateTimePicker;
            }
        }

        public override void LoadLocators()
        {
            Translators.Add(new DateTimePickerTranslator());
            Translators.Add(new DateTimePickerClockTranslator());
        }
    }
}

/*
 * Adds nothing to RadPickerHtmlControl; both constructors forward to it, so locating and
 * picker-type detection are inherited.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class RadDateTimePickerHtmlControl : RadPickerHtmlControl
    {

        public RadDateTimePickerHtmlControl()
            : base() { }

        public RadDateTimePickerHtmlControl(Element element)
            : base(element)
        {
        }
    }
}

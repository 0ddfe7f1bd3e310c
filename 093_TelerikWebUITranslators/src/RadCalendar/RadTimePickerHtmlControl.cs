/*
 * Wraps a time picker element for test automation and adds nothing to the base picker control;
 * both constructors only forward to it, the second one binding an existing element.
 */
namespace Telerik.Web.UI.Translators.RadCalendar
{
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;
    using ArtOfTest.Common.Design.Extensibility;

    public class RadTimePickerHtmlControl : RadPickerHtmlControl
    {
        public RadTimePickerHtmlControl()
            : base()
        {
        }

        public RadTimePickerHtmlControl(Element element) : base(element) { }
    }
}

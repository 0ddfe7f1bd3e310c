/*
 * Represents a date picker element as its own control type without adding any members, so every
 * property and action comes from RadPickerHtmlControl.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.Common.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.Web.UI.Translators.RadCalendar
{
    public class RadDatePickerHtmlControl : RadPickerHtmlControl
    {
        public RadDatePickerHtmlControl()
            : base()
        {
        }

        /// <summary>
        /// Forwards the element unchanged to the base picker constructor; nothing is added here.
        /// </summary>
        public RadDatePickerHtmlControl(Element element)
            : base(element)
        {
        }
    }
}

namespace Telerik.Web.UI.Translators.RadCalendar
{
    using ArtOfTest.WebAii.Design.Extensibility;
    using Telerik.Web.UI.Translators.Common;   
    using System.Drawing;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Execution;
    using ArtOfTest.WebAii.Design.Translation;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.ObjectModel;

    /// <summary>
    /// Calendar translator group.
    /// </summary>
    public class CalendarTranslatorsGroup : RadTranslatorGroup
    {
        /// <summary>
        /// Gets RadControl's identify icon.
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                return Resources.Calendar;
            }
        }

        /// <summary>
        /// Loads up all of the locators for the control type.
        /// </summary>
        /// <remarks>The approach of creating a translator group for each RadControl allows an organized way of keeping the translators
        /// in separate files thus reducing development effort as well as allowing for a scalable development effort between many developers.</remarks>
        public override void LoadLocators()
        {
            // This involves adding instances of your translators to the Translators collection.
            this.Translators.Add((IControlLocator)new CalendarTranslator());
            // The cast selects the IControlLocator overload of Add. This group registers the
            // calendar, navigation popup, picker and time view translators.
            this.Translators.Add((IControlLocator)new NavigationPopupTranslator());
            this.Translators.Add((IControlLocator)new PickerTranslator());
            this.Translators.Add((IControlLocator)new TimeViewTranslator());
        }
    }
}

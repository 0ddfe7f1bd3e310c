using ArtOfTest.WebAii.Design;
using ArtOfTest.Common.Design.Extensibility;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Drawing;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.Common.Design;
using Telerik.WebAii.Design.Translators.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Design.Translators.Xaml.Calendar
{
    /// <summary>
    /// Represents the Translator Group for the Calendar series of controls.
    /// </summary>
    public class CalendarTranslatorGroup : RadControlTranslatorGroup
    {
        /// <summary>
        /// Gets a string representing the name of the control type supported by
        /// this translator group.
        /// </summary>
        /// <remarks>
        /// this string is used internally to read information from the 
        /// design.config within the <controlTranslators> section as well
        /// as information in the <recordControls> section.
        /// </remarks>
        public override string ControlName
        {
            get
            {
                return "RadCalendar";
            }
        }

        #region Properties

        /// <summary>
        /// Gets an image value associated with this group.
        /// This image is shown in the locate control dialog
        /// </summary>
        public override Image IdentifyIcon
        {
            get
            {
                // The icon comes from the assembly's embedded resources.
                return Telerik.WebAii.Design.Translators.Xaml.Properties.Resources.Calendar;
            }
        }
        #endregion

        /// <summary>
        /// Called to populate the group with <see cref="IControlLocator">IControlLocator</see>
        /// instances.
        /// </summary>
        public override void LoadLocators()
        {
            // Translators are added outermost first: the calendar, then its views, then the
            // buttons inside them, matching the ParentLocators chain.
            this.Translators.Add(new CalendarTranslator());
            this.Translators.Add(new CalendarViewTranslator());
            this.Translators.Add(new CalendarButtonTranslator());
        }
        #region Implementation

        /// <summary>
        /// Constructor
        /// </summary>
        public CalendarTranslatorGroup()
            : base()
        {
        }

        #endregion
    }
}

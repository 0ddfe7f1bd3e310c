/*
 * Base for the Kendo UI translators: reports HTML technology, marks matched elements as
 * containers, and derives names from dot-separated type names.
 */
using System;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.TestStudio.Translators.KendoUI.Common
{
    public abstract class KendoUILocator : HtmlActionTranslatorBase
    {
        public override string Name
        {
            get
            {
                var type = ControlType;
                // Uses the fifth dot-separated part of ControlType's full name; for
                // Telerik.TestingFramework.Controls.KendoUI.KendoCalendar that is "KendoCalendar".
                return (type != null ? type.FullName.Split('.')[4] : GetControlNamespaceName(GetType()));
            }
        }

        public override bool IdentifyAsContainer
        {
            get { return true; }
        }

        public override TechnologyType TechnologyType
        {
            get { return TechnologyType.Html; }
        }

        public static string GetControlNamespaceName(Type type)
        {
            // For Telerik.TestStudio.Translators.KendoUI.Calendar.KendoCalendarNavigateUp the
            // fifth part is "Calendar", giving "KendoCalendar". A full name with fewer than five
            // parts throws IndexOutOfRangeException.
            return "Kendo" + type.FullName.Split('.')[4];
        }
    }
}

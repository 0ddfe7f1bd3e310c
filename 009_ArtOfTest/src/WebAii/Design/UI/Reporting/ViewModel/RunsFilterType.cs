/*
 * Enumerates five ways to filter runs. Each member carries a Description string, and the type
 * names EnumDescriptionTypeConverter as its TypeConverter.
 */
using System.ComponentModel;

namespace ArtOfTest.WebAii.Design.UI.Reporting.ViewModel
{
    [TypeConverter(typeof (EnumDescriptionTypeConverter))]
    public enum RunsFilterType
    {
        [Description("All")]
        All,

        [Description("First")]
        First,

        [Description("First in a day")]
        FirstInADay,

        [Description("Last")]
        Last,

        [Description("Last in a day")]
        LastInADay
    }
}

/*
 * Enumerates the three results chart kinds: Stacked, Stacked100 and Line.
 */
using System.Windows;

namespace ArtOfTest.WebAii.Design.UI.Reporting.ViewModel
{
    public enum ResultsChartType
    {
        Stacked,
        Stacked100,
        Line
    }
}

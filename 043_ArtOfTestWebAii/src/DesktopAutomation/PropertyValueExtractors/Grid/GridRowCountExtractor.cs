/*
 * Reports a grid's current row count as a decimal string, throwing through the wrapper when the
 * grid pattern is missing.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Grid
{
    internal class GridRowCountExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Grid.RowCount";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopGridPattern(element);
            return pattern.RowCount.ToString();
        }
    }
}

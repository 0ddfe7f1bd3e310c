/*
 * Reports a grid's current column count as a decimal string; the wrapper throws if the element has
 * no grid pattern.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Grid
{
    internal class GridColumnCountExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Grid.ColumnCount";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopGridPattern(element);
            return pattern.ColumnCount.ToString();
        }
    }
}

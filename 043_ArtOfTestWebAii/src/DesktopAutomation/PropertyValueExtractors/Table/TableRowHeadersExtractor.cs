/*
 * Returns the table's row headers one per line, quoted name then control type; no headers gives an
 * empty string.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Table
{
    internal class TableRowHeadersExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Table.RowHeaders";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopTablePattern(element);
            return pattern.GetTextOfRowHeaders();
        }
    }
}

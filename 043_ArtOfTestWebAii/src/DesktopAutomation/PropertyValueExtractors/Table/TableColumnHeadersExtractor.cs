/*
 * Returns the table's column headers one per line, quoted name then control type; no headers gives
 * an empty string.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Table
{
    internal class TableColumnHeadersExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Table.ColumnHeaders";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopTablePattern(element);
            return pattern.GetTextOfColumnHeaders();
        }
    }
}

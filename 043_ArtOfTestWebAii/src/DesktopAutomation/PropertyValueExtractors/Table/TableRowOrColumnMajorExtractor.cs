/*
 * Reports whether the table is row-major or column-major as the native enum member name.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Table
{
    internal class TableRowOrColumnMajorExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Table.RowOrColumnMajor";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopTablePattern(element);
            return pattern.RowOrColumnMajor.ToString();
        }
    }
}

/*
 * Reports an element's Name unchanged under the property name "Name" for name-based lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class NameExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Name";

        public string ExtractValue(DesktopElement element) => element.Name;
    }
}

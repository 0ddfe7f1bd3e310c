/*
 * Reports an element's ClassName unchanged under the property name "ClassName" for name-based
 * lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class ClassNameExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "ClassName";

        public string ExtractValue(DesktopElement element) => element.ClassName;
    }
}

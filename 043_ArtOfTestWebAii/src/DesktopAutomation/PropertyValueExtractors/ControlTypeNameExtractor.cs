/*
 * Reports an element's ControlTypeName string unchanged under the property name "ControlTypeName"
 * for name-based lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class ControlTypeNameExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "ControlTypeName";

        public string ExtractValue(DesktopElement element) => element.ControlTypeName;
    }
}

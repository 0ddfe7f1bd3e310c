/*
 * Reports an element's RuntimeId string unchanged under the property name "RuntimeId" for
 * name-based lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class RuntimeIdExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "RuntimeId";

        public string ExtractValue(DesktopElement element) => element.RuntimeId;
    }
}

/*
 * Reports an element's FrameworkId string unchanged under the property name "FrameworkId" for
 * name-based lookups.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors
{
    internal class FrameworkIdExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "FrameworkId";

        public string ExtractValue(DesktopElement element) => element.FrameworkId;
    }
}

/*
 * Wraps the element in a new DesktopTransformPattern on each call and reports its CanResize flag
 * under "Transform.CanResize" as lowercase "true" or "false".
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Transform
{
    internal class TransformCanRotateExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Transform.CanResize";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopTransformPattern(element);
            return wnd.CanResize.ToString().ToLower();
        }
    }
}

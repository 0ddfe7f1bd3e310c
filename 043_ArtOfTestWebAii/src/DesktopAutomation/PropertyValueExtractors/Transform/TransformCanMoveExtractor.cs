/*
 * Wraps the element in a new DesktopTransformPattern on each call and reports its CanMove flag
 * under "Transform.CanMove" as lowercase "true" or "false".
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Transform
{
    internal class TransformCanMoveExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Transform.CanMove";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopTransformPattern(element);
            return wnd.CanMove.ToString().ToLower();
        }
    }
}

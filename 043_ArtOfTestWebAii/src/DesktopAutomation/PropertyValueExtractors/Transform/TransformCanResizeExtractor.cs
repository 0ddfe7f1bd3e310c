/*
 * Registers under the name "Transform.CanRotate" and reports the transform pattern's CanRotate
 * flag lowercased to "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Transform
{
    internal class TransformCanResizeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Transform.CanRotate";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopTransformPattern(element);
            return pattern.CanRotate.ToString().ToLower();
        }
    }
}

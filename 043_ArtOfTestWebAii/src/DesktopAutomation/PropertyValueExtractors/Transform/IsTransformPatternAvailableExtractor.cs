/*
 * Reads a value from the native element by numeric property id rather than through a
 * DesktopElement property. Convert.ToBoolean turns it into a bool, which is reported under
 * "IsTransformPatternAvailable" as "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Transform
{

    internal class IsTransformPatternAvailableExtractor : IPropertyValueExtractor
    {
        private const int IsTransformPatternAvailablePropertyId = 30042;

        public string PropertyName => "IsTransformPatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(
                element.NativeElement.GetCurrentPropertyValue(IsTransformPatternAvailablePropertyId)).ToString().ToLower();
        }
    }
}

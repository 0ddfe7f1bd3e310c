/*
 * Holds two value-pattern extractors. One reads the availability property directly and lowercases
 * the Convert.ToBoolean result. The other builds DesktopValuePattern, which throws without the
 * pattern, and lowercases the text of its IsReadOnly value.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Value
{
    internal class IsValuePatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsValuePatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsValuePatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }


    internal class ValueIsReadOnlyExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Value.IsReadOnly";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopValuePattern(element);
            return pattern.IsReadOnly.ToString().ToLower();
        }
    }
}

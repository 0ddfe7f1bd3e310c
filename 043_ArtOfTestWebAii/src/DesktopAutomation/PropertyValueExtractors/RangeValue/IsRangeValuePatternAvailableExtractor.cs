/*
 * Reads the range-value availability property directly, rather than building
 * DesktopRangeValuePattern, and lowercases the Convert.ToBoolean result to "true" or "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.RangeValue
{
    internal class IsRangeValuePatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsRangeValuePatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsRangeValuePatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}

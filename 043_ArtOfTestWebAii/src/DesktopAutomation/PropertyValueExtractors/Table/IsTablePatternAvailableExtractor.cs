/*
 * Reads the table-pattern availability property directly and lowercases the Convert.ToBoolean
 * result to "true" or "false", without a wrapper.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Table
{
    internal class IsTablePatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsTablePatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsTablePatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}

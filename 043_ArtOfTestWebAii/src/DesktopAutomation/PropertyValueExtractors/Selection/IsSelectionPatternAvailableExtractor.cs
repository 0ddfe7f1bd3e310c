/*
 * Reads the selection-pattern availability property directly and lowercases the Convert.ToBoolean
 * result, giving "true" or "false" without building a wrapper.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Selection
{
    internal class IsSelectionPatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsSelectionPatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsSelectionPatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}

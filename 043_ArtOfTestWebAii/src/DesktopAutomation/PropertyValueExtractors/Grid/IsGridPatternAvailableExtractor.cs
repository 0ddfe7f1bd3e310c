/*
 * Reads the grid-pattern availability property without building a pattern wrapper and lowercases
 * it, so a supported grid gives "true" and an unsupported one "false".
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Grid
{
    internal class IsGridPatternAvailableExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "IsGridPatternAvailable";

        public string ExtractValue(DesktopElement element)
        {
            return Convert.ToBoolean(element.NativeElement.GetCurrentPropertyValue((int)Interop.UIAutomationClient.UIA_PropertyIds.UIA_IsGridPatternAvailablePropertyId))
                .ToString().ToLower();
        }
    }
}

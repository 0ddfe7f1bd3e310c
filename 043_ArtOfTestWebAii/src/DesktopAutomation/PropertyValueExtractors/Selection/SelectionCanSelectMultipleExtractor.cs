/*
 * Reports whether the selection container allows multiple selection as "true" or "false"; the
 * wrapper throws if the element lacks the pattern.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Selection
{
    internal class SelectionCanSelectMultipleExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Selection.CanSelectMultiple";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopSelectionPattern(element);
            return pattern.CanSelectMultiple.ToString().ToLower();
        }
    }
}

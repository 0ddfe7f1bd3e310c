/*
 * Reports whether the container requires at least one selected item, lowercased to "true" or
 * "false"; building the wrapper throws without the pattern.
 */
using System;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Selection
{
    internal class SelectionIsSelectionRequiredExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Selection.IsSelectionRequired";

        public string ExtractValue(DesktopElement element)
        {
            var pattern = new Patterns.DesktopSelectionPattern(element);
            return pattern.IsSelectionRequired.ToString().ToLower();
        }
    }
}

/*
 * Wraps the element in a new DesktopWindowPattern on each call and reports its CanMinimize flag
 * under "Window.CanMinimize" as lowercase "true" or "false".
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window
{
    internal class WindowCanMinimizeExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Window.CanMinimize";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopWindowPattern(element);
            return wnd.CanMinimize.ToString().ToLower();
        }
    }
}

/*
 * Wraps the element in a new DesktopWindowPattern on each call and reports its IsModal flag under
 * "Window.IsModal" as lowercase "true" or "false".
 */
using ArtOfTest.WebAii.DesktopAutomation.Patterns;

namespace ArtOfTest.WebAii.DesktopAutomation.PropertyValueExtractors.Window
{
    internal class WindowIsModalExtractor : IPropertyValueExtractor
    {
        public string PropertyName => "Window.IsModal";

        public string ExtractValue(DesktopElement element)
        {
            var wnd = new DesktopWindowPattern(element);
            return wnd.IsModal.ToString().ToLower();
        }
    }
}

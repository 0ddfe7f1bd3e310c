/*
 * Wraps an element's native toggle pattern. State casts the live native toggle value to
 * ToggleState on each read, and Toggle forwards to the native Toggle call.
 */
using Interop.UIAutomationClient;

namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public class DesktopTogglePattern : DesktopPattern
    {
        private IUIAutomationTogglePattern pattern;

        public DesktopTogglePattern(DesktopElement element) : base(element)
        {
            this.pattern = GetNativePattern<IUIAutomationTogglePattern>((int)UIA_PatternIds.UIA_TogglePatternId);
        }

        public ToggleState State => (ToggleState)pattern.CurrentToggleState;

        public void Toggle()
        {
            this.pattern.Toggle();
        }
    }
}

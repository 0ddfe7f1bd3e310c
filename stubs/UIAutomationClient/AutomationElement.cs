// Stands in for System.Windows.Automation.AutomationElement (UIAutomationClient) in tests under Mono: the
// dialog handlers name it in their signatures (the match of a dialog in a browser window's UI-automation
// tree), which Mono must resolve to load them; the DevTools-managed browsers of the tests never reach a
// UI-automation call, so nothing calls a member.

[assembly: System.Reflection.AssemblyVersion("4.0.0.0")]

namespace System.Windows.Automation
{
    public sealed class AutomationElement
    {
    }
}

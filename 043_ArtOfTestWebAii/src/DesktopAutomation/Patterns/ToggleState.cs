/*
 * Toggle states; Off is 0 and the default, and Indeterminate is 2.
 */
namespace ArtOfTest.WebAii.DesktopAutomation.Patterns
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate,
    }
}

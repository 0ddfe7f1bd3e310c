/*
 * Holds a single internal constant with the controls' version string.
 */
namespace Telerik.WebAii.Controls.Html
{
    internal static class Version
    {
        public const string ControlsVersion = "2012.1.411.0";
    }
}

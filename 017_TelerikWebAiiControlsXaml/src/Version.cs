/*
 * Holds the controls version string internally; as a const, its value compiles into the code that
 * uses it.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    static class Version
    {
        public const string ControlsVersion = "2012.1.719.0";
    }
}

/*
 * Holds the two element names that RadPasswordBox also writes as literals in its lookups, so both
 * must change together.
 */
namespace Telerik.WebAii.Controls.Xaml.Input.RadPasswordBox
{
    using System.Runtime.CompilerServices;

    public class RadPasswordBoxElementNames
    {
        public const string ShowPasswordButtonName = "PART_ShowPasswordButton";
        public const string WatermarkVisualElementName = "WatermarkVisualElement";
    }
}

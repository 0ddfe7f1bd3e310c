/*
 * Element names of an expander's header toggle button, content area and caption text block.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class ExpanderElementNames
    {
        public const string ToggleButtonName = "HeaderButton";
        public const string ContentControl = "Content";
        public const string CaptionTextBlockName = "expanderCaption";
    }
}

/*
 * Names the tab control template parts: content, item header, drop-down and two scroll buttons.
 * ContentElement is also the content presenter name in WindowElementNames.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    public static class TabControlElementNames
    {
        public const string ContentPresenterElementName = "ContentElement";
        public const string ItemHeaderContentPresenterName = "HeaderElement";
        public const string DropDownButtonName = "DropDownButtonElement";
        public const string LeftScrollButtonName = "LeftScrollButtonElement";
        public const string RightScrollButtonName = "RightScrollButtonElement";
    }
}

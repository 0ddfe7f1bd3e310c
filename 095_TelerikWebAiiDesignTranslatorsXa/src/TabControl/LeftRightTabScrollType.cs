/*
 * Names the two directions a tab scroll can take: left, right.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TabControl
{
    public enum LeftRightTabScrollType
    {
        Left,
        Right
    }
}

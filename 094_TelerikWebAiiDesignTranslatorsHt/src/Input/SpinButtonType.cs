/*
 * Declares the two spin button directions, Up (0) and Down (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Input
{
    public enum SpinButtonType
    {
        Up,
        Down
    }
}

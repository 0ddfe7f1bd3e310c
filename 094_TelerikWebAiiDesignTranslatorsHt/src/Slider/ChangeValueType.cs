/*
 * Declares four slider value changes, Increase at 0 through TrackClick at 3.
 */
namespace Telerik.WebAii.Design.Translators.Html.Slider
{
    public enum ChangeValueType
    {
        Increase,
        Decrease,
        DragDrop,
        TrackClick
    }
}

/*
 * Lists four ways to change a slider value; Increase is zero and therefore the default.
 */
namespace Telerik.Web.UI.Translators.RadSlider
{
    public enum ChangeValueType
    {
        Increase,

        Decrease,

        DragDrop,

        TrackClick
    }
}

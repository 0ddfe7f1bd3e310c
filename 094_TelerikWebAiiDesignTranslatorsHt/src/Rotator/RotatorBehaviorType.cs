/*
 * Declares two rotator behaviors, PauseOnMouseOver (0) and WrapFrames (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public enum RotatorBehaviorType
    {
        PauseOnMouseOver,
        WrapFrames
    }
}

/*
 * Declares the two rotator actions, Pause (0) and Resume (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.Rotator
{
    public enum PauseResumeActionType
    {
        Pause,
        Resume
    }
}

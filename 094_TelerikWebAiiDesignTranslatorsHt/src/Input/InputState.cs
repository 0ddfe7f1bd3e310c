/*
 * Declares six input states, Enabled at 0 through SingleInputRendering at 5.
 */
namespace Telerik.WebAii.Design.Translators.Html.Input
{
    public enum InputState
    {
        Enabled,
        IsEmpty,
        IsReadOnly,
        IsValid,
        IsFocused,
        SingleInputRendering
    }
}

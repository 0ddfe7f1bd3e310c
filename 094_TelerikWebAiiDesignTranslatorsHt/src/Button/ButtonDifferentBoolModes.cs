/*
 * Declares two parallel three-member enums, so SplitButton and IsSplitButton both equal 0.
 */
namespace Telerik.WebAii.Design.Translators.Html.Button
{
    public enum ButtonDifferentBoolModes
    {
        SplitButton,
        ImageButton,
        SubmitButton
    }

    public enum ButtonNewDifferentBoolModes
    {
        IsSplitButton,
        IsImageButton,
        IsInputTypeSubmit
    }
}

/*
 * Declares the two item check actions, Check (0) and Uncheck (1).
 */
namespace Telerik.WebAii.Design.Translators.Html.ComboBox
{
    public enum ComboItemCheckActionType
    {
        Check,
        Uncheck
    }
}

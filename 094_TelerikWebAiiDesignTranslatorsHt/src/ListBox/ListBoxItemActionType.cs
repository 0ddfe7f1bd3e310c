/*
 * Declares three list box item actions, Select, Check and Uncheck, valued 0 to 2.
 */
namespace Telerik.WebAii.Design.Translators.Html.ListBox
{
    public enum ListBoxItemActionType
    {
        Select,
        Check,
        Uncheck
    }
}

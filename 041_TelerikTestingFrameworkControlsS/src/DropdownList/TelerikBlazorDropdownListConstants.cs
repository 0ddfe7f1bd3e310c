/*
 * Holds names and class values for the dropdown list; ListFindExpression matches only elements
 * that carry both k-dropdown and telerik-blazor.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.DropdownList
{
    public static class TelerikBlazorDropdownListConstants
    {
        public const string Name = "TelerikBlazorDropdownList";
        public const string CssKInput = "k-input";
        public const string CssKStateinvalid = "k-invalid";

        public const string R32021CssKStateinvalid = "k-state-invalid";

        public static string[] ListFindExpression = new[] { "class=~k-dropdown", "class=~telerik-blazor" };
    }
}

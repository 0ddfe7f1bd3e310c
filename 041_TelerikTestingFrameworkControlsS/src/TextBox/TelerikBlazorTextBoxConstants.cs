/*
 * Class names and find clauses that TelerikBlazorTextBox uses to locate the text box, its floating
 * label and its invalid state.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.TextBox
{
    public static class TelerikBlazorTextBoxConstants
    {
        public const string Name = "TelerikBlazorTextBox";
        /// <summary>
        /// Checked when the components version compares below R32021; the R32021-prefixed class is
        /// checked otherwise.
        /// </summary>
        public const string CssInvalidStateClass = "k-invalid";
        public const string CssFloatingLabelContainerClass = "k-floating-label-container";

        public const string R32021CssInvalidStateClass = "k-state-invalid";

        public static string[] FindExpression =
        {
            "class=~k-textbox",
            "class=~telerik-blazor"
        };

        public static string[] FloatingLabelFindExpression =
        {
            "class=~k-label",
            "tagName=label"
        };
    }
}

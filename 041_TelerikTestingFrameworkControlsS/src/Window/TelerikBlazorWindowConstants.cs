/*
 * Names, CSS class names and window find clauses. WindowFindExpression matches an element whose
 * class contains both k-window and telerik-blazor.
 */
namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Window
{
    public static class TelerikBlazorWindowConstants
    {
        public const string Name               = "TelerikBlazorWindow";
        public const string CssKWindowTitle        = "k-window-title";
        /// <summary>
        /// Icon classes of the window buttons that the window scripts look for.
        /// </summary>
        public const string CssMinimizeButtonAttribute = "k-i-window-minimize";
        public const string CssMaximizeButtonAttribute = "k-i-window-maximize";
        public const string CssRestoreButtonAttribute = "k-i-window-restore";
        public const string CssCloseButtonAttribute = "k-i-close";

        public static string[] WindowFindExpression =
        {
            "class=~k-window",
            "class=~telerik-blazor",
        };
    }
}

namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Drawer
{
    /// <summary>
    /// Common constants related to TelerikBlazorDrawer.
    /// </summary>
    public static class TelerikBlazorDrawerConstants
    {
        /// <summary>
        /// TelerikBlazorDrawer Name.
        /// </summary>
        public const string Name = nameof(TelerikBlazorDrawer);

        /// <summary>
        /// TelerikBlazorDrawerItem Name.
        /// </summary>
        public const string DrawerItemName = nameof(TelerikBlazorDrawerItem);

        /// <summary>
        /// CSS class placed on the selected item in TelerikBlazorDrawersItems.
        /// </summary>
        public const string CssSelectedItem = "k-selected";

        /// <summary>
        /// CSS class placed on the selected item in TelerikBlazorDrawersItems after 2.2.0 version.
        /// </summary>
        public const string R22022CssSelectedItem = "k-state-selected";

        /// <summary>
        /// TelerikBlazorDrawer find expression
        /// </summary>
        public static string[] DrawerFindExpression = new[] { "class=drawer-container" };

        /// <summary>
        /// TelerikBlazorDrawerItem find expression
        /// </summary>
        public static string[] DrawerItemFindExpression = new[] { "class=~k-drawer-item", "class=!k-drawer-items", "class=!k-drawer-separator" };
    }
}

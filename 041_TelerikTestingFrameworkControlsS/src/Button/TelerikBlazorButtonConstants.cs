namespace Telerik.TestingFramework.Controls.SynoNia.Blazor.Button
{
    public static class TelerikBlazorButtonConstants
    {
        public const string Name = "TelerikBlazorButton";
        public const string CssTelerikBlazorClass = "telerik-blazor";
        public const string CssPrimaryClass = "k-primary";

        // the hierarchy constraint has a gap between the value part of -k-window-titlebar we cannot use anchor because the select 
        // element of DateTimePicker has overlapping elements with buttons
        public static string[] ElementFindExpression = new[] { "class=~k-button", "class=~telerik-blazor" };
        /// <summary>
        /// Each =! clause excludes buttons that live inside these containers, so picker and
        /// combobox toggle buttons are not taken for standalone buttons.
        /// </summary>
        public static string[] HirarchyConstraintFindExpression = new[] { "class=!k-window-titlebar", "class=!k-datetimepicker", "class=!k-datepicker", "class=!k-timepicker", "class=!k-combobox" };

        /// <summary>
        /// The R32021 variant excludes only window title bar buttons.
        /// </summary>
        public static string[] R32021HirarchyConstraintFindExpression = new[] { "class=!k-window-titlebar" };
    }
}

namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Window
{
    /// <summary>
    /// The button entries are attribute names, not classes, so they must be used as attribute
    /// lookups; the title and content entries are classes.
    /// </summary>
    public static class KendoAngularWindowConstants
    {
        /// <summary>
        /// The name of the control
        /// </summary>
        public const string Name = "KendoAngularWindow";

        /// <summary>
        /// The find expression that will be used to locate each Kendo Angular Window on the page.
        /// </summary>
        public const string ElementFindExpression = "tagname=kendo-window";

        /// <summary>
        /// The attribute that will identify the minimize window button on the window.
        /// </summary>
        public const string CssMinimizeButtonAttribute = "kendowindowminimizeaction";

        /// <summary>
        /// The attribute that will identify the maximize window button on the window.
        /// </summary>
        public const string CssMaximizeButtonAttribute = "kendowindowmaximizeaction";

        /// <summary>
        /// The attribute that will identify the restore window button on the window toolbar.
        /// </summary>
        public const string CssRestoreButtonAttribute = "kendowindowrestoreaction";

        /// <summary>
        /// The attribute that will identify the close window button on the window toolbar.
        /// </summary>
        public const string CssCloseButtonAttribute = "kendowindowcloseaction";

        /// <summary>
        /// The css class of the window title.
        /// </summary>
        public const string CssKWindowTitle = "k-window-title";

        /// <summary>
        /// The css class of the content cell of the window.
        /// </summary>
        public const string CssKContent = "k-content";
    }
}

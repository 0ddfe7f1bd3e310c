namespace Telerik.TestingFramework.Controls.KendoUI.Angular.Dialog
{
    /// <summary>
    /// Names and CSS classes of the dialog wrapper.
    /// </summary>
    public class KendoAngularDialogConstants
    {
        // The name of the KendoAngularDialog control.
        public const string Name = "KendoAngularDialog";

        // A shortcut to the FindExpression of the control.
        public const string ElementFindExpression = "tagname=kendo-dialog";

        // Represents class property in its css.
        public const string CssKDialogTitle = "k-dialog-title";

        // Represents class property in its css.
        public const string CssKDialogClose = "k-dialog-close";

        // Represents class property in its css.
        public const string CssKDialogContent = "k-dialog-content";

        /// <summary>
        /// Not used by the dialog wrapper.
        /// </summary>
        public const int MaxDepth = 6;
    }
}

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom, anti-default export.
    /// </summary>
    public class CustomInsertTableOfContentsDialogAttribute : InsertTableOfContentsDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomInsertTableOfContentsDialogAttribute"/> class.
        /// </summary>
        public CustomInsertTableOfContentsDialogAttribute()
            : base()
        {
            // False marks a host export, as opposed to the built-in dialog, whose attribute sets
            // true.
            this.IsDefault = false;
        }
    }
}

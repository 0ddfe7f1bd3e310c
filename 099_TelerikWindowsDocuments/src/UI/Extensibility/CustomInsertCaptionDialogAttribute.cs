namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom, anti-default export.
    /// </summary>
    public class CustomInsertCaptionDialogAttribute : InsertCaptionDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomInsertCaptionDialogAttribute"/> class.
        /// </summary>
        public CustomInsertCaptionDialogAttribute()
        {
            // IsDefault is false here so that a host export can be told apart from the built-in
            // dialog, whose attribute sets it to true.
            this.IsDefault = false;
        }
    }
}

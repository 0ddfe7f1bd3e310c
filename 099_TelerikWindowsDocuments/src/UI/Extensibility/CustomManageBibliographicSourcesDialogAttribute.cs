namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom, anti-default export.
    /// </summary>
    public class CustomManageBibliographicSourcesDialogAttribute : ManageBibliographicSourcesDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomManageBibliographicSourcesDialogAttribute"/> class.
        /// </summary>
        public CustomManageBibliographicSourcesDialogAttribute()
            : base()
        {
            // False marks this as a host export, as opposed to the built-in dialog, whose
            // attribute sets true.
            this.IsDefault = false;
        }
    }
}

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom, anti-default export.
    /// </summary>
    public class CustomInsertCrossReferenceWindowAttribute : InsertCrossReferenceWindowAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomInsertCrossReferenceWindowAttribute"/> class.
        /// </summary>
        public CustomInsertCrossReferenceWindowAttribute()
            : base()
        {
            // False marks this as a host export, as opposed to the built-in window, whose
            // attribute sets true.
            this.IsDefault = false;
        }
    }
}

using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a default, custom export attribute.
    /// </summary>
    internal class DefaultInsertTableOfContentsDialogAttribute : InsertTableOfContentsDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultInsertTableOfContentsDialogAttribute"/> class.
        /// </summary>
        public DefaultInsertTableOfContentsDialogAttribute()
            : base()
        {
            // True marks the built-in dialog; custom exports set false, and IsDefault is the only
            // value that tells them apart.
            this.IsDefault = true;
        }
    }
}

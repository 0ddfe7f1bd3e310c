using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a default, custom export attribute.
    /// </summary>
    internal class DefaultSetNumberingValueDialogAttribute : SetNumberingValueDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSetNumberingValueDialogAttribute"/> class.
        /// </summary>
        public DefaultSetNumberingValueDialogAttribute()
            : base()
        {
            // True marks the built-in dialog; custom exports set false, and IsDefault is the only
            // value that tells them apart.
            this.IsDefault = true;
        }
    }
}

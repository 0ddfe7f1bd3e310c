using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a default, custom export attribute.
    /// </summary>
    internal class DefaultManageBibliographicSourcesDialogAttribute : ManageBibliographicSourcesDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultManageBibliographicSourcesDialogAttribute"/> class.
        /// </summary>
        public DefaultManageBibliographicSourcesDialogAttribute()
            : base()
        {
            // True marks the built-in dialog; the custom attribute sets false, and IsDefault is
            // the only value that separates the two.
            this.IsDefault = true;
        }
    }
}

using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a default, custom export attribute.
    /// </summary>
    internal class DefaultInsertCrossReferenceWindowAttribute : InsertCrossReferenceWindowAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultInsertCrossReferenceWindowAttribute"/> class.
        /// </summary>
        public DefaultInsertCrossReferenceWindowAttribute()
            : base()
        {
            // True marks the built-in window, so that a custom export whose attribute sets false
            // can be told apart from it.
            this.IsDefault = true;
        }
    }
}

using System;
using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false )]
    [MetadataAttribute]
    public abstract class InsertTableOfContentsDialogAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertTableOfContentsDialogAttribute" /> class.
        /// </summary>
        public InsertTableOfContentsDialogAttribute()
            : base(typeof(IInsertTableOfContentsDialog))
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is default.
        /// </summary>
        public bool IsDefault { get; protected set; }
    }
}

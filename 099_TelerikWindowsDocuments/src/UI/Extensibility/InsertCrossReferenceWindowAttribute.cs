using System;
using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom attribute.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class InsertCrossReferenceWindowAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertCrossReferenceWindowAttribute" /> class.
        /// </summary>
        public InsertCrossReferenceWindowAttribute()
            : base( typeof( IInsertCrossReferenceWindow ) )
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is default.
        /// </summary>
        public bool IsDefault { get; protected set; }
    }
}

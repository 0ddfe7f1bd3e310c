using System;
using System.ComponentModel.Composition;


namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents a custom attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public abstract class ManageBibliographicSourcesDialogAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ManageBibliographicSourcesDialogAttribute" /> class.
        /// </summary>
        public ManageBibliographicSourcesDialogAttribute()
            : base(typeof(IManageBibliographicSourcesDialog))
        {
        }

        /// <summary>
        /// Gets a value indicating whether this instance is default.
        /// </summary>
        public bool IsDefault { get; protected set; }
    }
}

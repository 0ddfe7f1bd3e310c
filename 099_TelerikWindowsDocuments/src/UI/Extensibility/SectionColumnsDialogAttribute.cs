using System;
using System.ComponentModel.Composition;

namespace Telerik.Windows.Documents.UI.Extensibility
{
    /// <summary>
    /// Represents export attribute which must be applied to all exported 
    /// <see cref="ISectionColumnsDialog"/>.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class SectionColumnsDialogAttribute : ExportAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SectionColumnsDialogAttribute"/> class.
        /// </summary>
        public SectionColumnsDialogAttribute() : base(typeof(ISectionColumnsDialog))
        {
        }

        /// <summary>
        /// Separates the built-in dialog export from custom ones; it is available as MEF metadata
        /// because this is a MetadataAttribute.
        /// </summary>
        public bool IsDefault { get; protected set; }
    }

    /// <summary>
    /// Apply to a custom ISectionColumnsDialog export; IsDefault is false so it can be told apart
    /// from the built-in dialog.
    /// </summary>
    public class CustomSectionColumnsDialogAttribute : SectionColumnsDialogAttribute
    {
        public CustomSectionColumnsDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    /// <summary>
    /// Marks the built-in dialog; internal, so only this assembly can apply it.
    /// </summary>
    internal sealed class DefaultSectionColumnsDialogAttribute : SectionColumnsDialogAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultSectionColumnsDialogAttribute"/> class.
        /// </summary>
        public DefaultSectionColumnsDialogAttribute()
        {
            this.IsDefault = true;
        }
    }
}

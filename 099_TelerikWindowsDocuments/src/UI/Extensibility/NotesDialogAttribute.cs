/*
 * Marks a class for MEF export under the INotesDialog contract and publishes IsDefault as export
 * metadata through MetadataAttribute. CustomNotesDialogAttribute, the public one, sets the flag to
 * false, and the internal sealed DefaultNotesDialogAttribute sets it to true. Each class may carry
 * at most one.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class NotesDialogAttribute : ExportAttribute
    {
        public NotesDialogAttribute()
            : base(typeof(INotesDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomNotesDialogAttribute : NotesDialogAttribute
    {
        public CustomNotesDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultNotesDialogAttribute : NotesDialogAttribute
    {
        public DefaultNotesDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}

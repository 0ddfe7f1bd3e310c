/*
 * Marks a class for MEF export under the IUnprotectDocumentDialog contract, and MetadataAttribute
 * carries IsDefault along as export metadata. The public Custom subclass sets it to false and the
 * internal sealed Default subclass sets it to true. Only one such attribute may be applied to a
 * class.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class UnprotectDocumentDialogAttribute : ExportAttribute
    {
        public UnprotectDocumentDialogAttribute()
            : base(typeof(IUnprotectDocumentDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomUnprotectDocumentDialogAttribute : UnprotectDocumentDialogAttribute
    {
        public CustomUnprotectDocumentDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultUnprotectDocumentDialogAttribute : UnprotectDocumentDialogAttribute
    {
        public DefaultUnprotectDocumentDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}

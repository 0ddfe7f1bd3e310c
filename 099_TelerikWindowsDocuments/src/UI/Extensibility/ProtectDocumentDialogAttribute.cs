/*
 * Marks a class for MEF export under the IProtectDocumentDialog contract, with IsDefault exposed
 * as export metadata by MetadataAttribute. The public Custom subclass reports false and the
 * internal sealed Default subclass reports true. AllowMultiple = false keeps a class from carrying
 * two of these attributes.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class ProtectDocumentDialogAttribute : ExportAttribute
    {
        public ProtectDocumentDialogAttribute()
            : base(typeof(IProtectDocumentDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomProtectDocumentDialogAttribute : ProtectDocumentDialogAttribute
    {
        public CustomProtectDocumentDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultProtectDocumentDialogAttribute : ProtectDocumentDialogAttribute
    {
        public DefaultProtectDocumentDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}

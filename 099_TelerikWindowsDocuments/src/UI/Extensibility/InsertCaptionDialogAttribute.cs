/*
 * Exports the marked class through MEF under the IInsertCaptionDialog contract, with IsDefault
 * published as metadata. Only an internal subclass is defined here, and it sets IsDefault to true.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public abstract class InsertCaptionDialogAttribute : ExportAttribute
    {
        public InsertCaptionDialogAttribute()
            : base(typeof(IInsertCaptionDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    internal class DefaultInsertCaptionDialogAttribute : InsertCaptionDialogAttribute
    {
        public DefaultInsertCaptionDialogAttribute()
        {
            this.IsDefault = true;
        }
    }
}

/*
 * Declares MEF export attributes that register a class under the IInsertTableDialog contract and
 * publish IsDefault as export metadata. Only the internal sealed subclass sets IsDefault to true;
 * the public custom subclass, meant for replacement dialogs, leaves it false.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
    [MetadataAttribute]
    public abstract class InsertTableDialogAttribute : ExportAttribute
    {
        public InsertTableDialogAttribute()
            : base( typeof( IInsertTableDialog ) )
        {
        }

        public bool IsDefault
        {
            get;
            protected set;
        }
    }

    public class CustomInsertTableDialogAttribute : InsertTableDialogAttribute
    {
        public CustomInsertTableDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultInsertTableDialogAttribute : InsertTableDialogAttribute
    {
        public DefaultInsertTableDialogAttribute()
        {
            this.IsDefault = true;
        }
    }
}

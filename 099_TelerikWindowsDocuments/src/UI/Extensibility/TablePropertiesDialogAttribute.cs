/*
 * Declares MEF export attributes for table properties dialogs, each exporting the marked class
 * under the ITablePropertiesDialog contract. MetadataAttribute makes IsDefault part of the export
 * metadata, which is true only for the internal sealed subclass and false for the public custom
 * subclass.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
    [MetadataAttribute]
    public abstract class TablePropertiesDialogAttribute : ExportAttribute
    {
        public TablePropertiesDialogAttribute()
            : base( typeof( ITablePropertiesDialog ) )
        {
        }

        public bool IsDefault
        {
            get;
            protected set;
        }
    }

    public class CustomTablePropertiesDialogAttribute : TablePropertiesDialogAttribute
    {
        public CustomTablePropertiesDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultTablePropertiesDialogAttribute : TablePropertiesDialogAttribute
    {
        public DefaultTablePropertiesDialogAttribute()
        {
            this.IsDefault = true;
        }
    }
}

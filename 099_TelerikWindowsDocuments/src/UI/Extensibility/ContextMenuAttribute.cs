/*
 * Declares MEF export attributes for context menu implementations, each exporting the marked class
 * under the IContextMenu contract. Because the base carries MetadataAttribute, its IsDefault
 * property is published as export metadata. The internal sealed subclass sets IsDefault to true
 * for the built-in menu, while the public custom subclass sets it to false.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
    [MetadataAttribute]
    public abstract class ContextMenuAttribute : ExportAttribute
    {
        public ContextMenuAttribute()
            : base( typeof( IContextMenu ) )
        {
        }

        public bool IsDefault
        {
            get;
            protected set;
        }
    }

    public class CustomContextMenuAttribute : ContextMenuAttribute
    {
        public CustomContextMenuAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultContextMenuAttribute : ContextMenuAttribute
    {
        public DefaultContextMenuAttribute()
        {
            this.IsDefault = true;
        }
    }
}

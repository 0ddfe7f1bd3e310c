/*
 * Declares MEF export attributes that publish a class under the IFontPropertiesDialog contract,
 * with IsDefault exposed as metadata through MetadataAttribute. The internal sealed subclass sets
 * it to true to mark the built-in dialog, and the public custom subclass sets it to false; each
 * class allows the attribute only once.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
    [MetadataAttribute]
    public abstract class FontPropertiesDialogAttribute : ExportAttribute
    {
        public FontPropertiesDialogAttribute()
            : base( typeof( IFontPropertiesDialog ) )
        {
        }

        public bool IsDefault
        {
            get;
            protected set;
        }
    }

    public class CustomFontPropertiesDialogAttribute : FontPropertiesDialogAttribute
    {
        public CustomFontPropertiesDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultFontPropertiesDialogAttribute : FontPropertiesDialogAttribute
    {
        public DefaultFontPropertiesDialogAttribute()
        {
            this.IsDefault = true;
        }
    }
}

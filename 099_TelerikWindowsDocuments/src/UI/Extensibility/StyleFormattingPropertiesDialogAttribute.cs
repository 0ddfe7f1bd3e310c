/*
 * Marks a class for MEF export under the IStyleFormattingPropertiesDialog contract. Because of
 * MetadataAttribute, IsDefault travels with the export as metadata. The public Custom subclass
 * sets it to false, while the internal sealed Default subclass, which outside code cannot apply,
 * sets it to true.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class StyleFormattingPropertiesDialogAttribute : ExportAttribute
    {
        public StyleFormattingPropertiesDialogAttribute()
            : base(typeof(IStyleFormattingPropertiesDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomStyleFormattingPropertiesDialogAttribute : StyleFormattingPropertiesDialogAttribute
    {
        public CustomStyleFormattingPropertiesDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultStyleFormattingPropertiesDialogAttribute : StyleFormattingPropertiesDialogAttribute
    {
        public DefaultStyleFormattingPropertiesDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}

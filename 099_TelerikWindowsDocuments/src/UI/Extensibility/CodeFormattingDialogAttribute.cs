/*
 * Marks a class for MEF export under the ICodeFormattingDialog contract, with IsDefault published
 * as export metadata because of MetadataAttribute. The internal sealed Default subclass sets it to
 * true and the public Custom subclass sets it to false, and AllowMultiple = false permits one such
 * attribute per class.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public abstract class CodeFormattingDialogAttribute : ExportAttribute
    {
        public CodeFormattingDialogAttribute()
            : base(typeof(ICodeFormattingDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    internal sealed class DefaultCodeFormattingDialogAttribute : CodeFormattingDialogAttribute
    {
        public DefaultCodeFormattingDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

    public class CustomCodeFormattingDialogAttribute : CodeFormattingDialogAttribute
    {
        public CustomCodeFormattingDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

}

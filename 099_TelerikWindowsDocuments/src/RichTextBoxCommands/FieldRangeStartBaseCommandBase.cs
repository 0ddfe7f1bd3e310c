using System.Linq;
using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A command on the field (or other field-like range) of type T that holds the caret, so it can run
    /// only when the caret is in one.
    /// </summary>
    public abstract class FieldRangeStartBaseCommandBase<T> : RichTextBoxCommandBase
        where T : FieldRangeStartBase
    {
        protected FieldRangeStartBaseCommandBase(RadRichTextBox editor)
            : base(editor)
        {
        }

        /// <summary>
        /// The outermost range of type T around the caret; null when the caret is in none.
        /// </summary>
        protected T GetCurrentOuterFieldRangeStart()
        {
            RadDocument document = this.AssociatedRichTextBox.Document;
            Inline inline = document.CaretPosition.GetCurrentInline();
            return inline == null ? null : document.GetContainingAnnotationRanges<T>(inline, true).FirstOrDefault();
        }

        protected override bool CanExecuteOverride(object parameter)
        {
            return this.AssociatedRichTextBox != null && this.GetCurrentOuterFieldRangeStart() != null;
        }
    }
}

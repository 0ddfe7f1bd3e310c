using Telerik.Windows.Controls;
using Telerik.Windows.Documents.Model;

namespace Telerik.Windows.Documents.RichTextBoxCommands
{
    /// <summary>
    /// A command about the selected image (its editor, its floating properties): it can run only when exactly one
    /// image is selected, inline or floating.
    /// </summary>
    public abstract class ImageContextCommandBase : RichTextBoxCommandBase
    {
        protected ImageContextCommandBase(RadRichTextBox editor)
            : base(editor)
        {
        }

        public static bool CanExecuteImageContextCommand(RadDocument document)
        {
            if (document == null || document.Selection.IsEmpty)
            {
                return false;
            }

            Inline inline = document.Selection.GetSelectedSingleInline();
            return inline is ImageInline || inline is FloatingImageBlock;
        }

        protected override bool CanExecuteOverride(object parameter)
        {
            return base.CanExecuteOverride(parameter) && CanExecuteImageContextCommand(this.AssociatedRichTextBox.Document);
        }
    }
}

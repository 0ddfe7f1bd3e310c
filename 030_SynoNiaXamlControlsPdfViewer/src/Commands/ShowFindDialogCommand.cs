/*
 * Opens the find dialog registered with ExtensibilityManager, passing a FindDialogContext for this
 * viewer. The command can run only when GetFindDialog returns a dialog, so it stays disabled if
 * none is registered.
 */
using SynoNia.Xaml.Controls.PdfViewer.Dialogs;
using SynoNia.Xaml.Controls.PdfViewer.Extensibility;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class ShowFindDialogCommand : FixedDocumentViewerCommandBase
    {
        public ShowFindDialogCommand(FixedDocumentViewerBase fixedDocumentViewer)
            : base(fixedDocumentViewer) { }

        public override bool CanExecuteOverride(object parameter)
        {
            return ExtensibilityManager.GetFindDialog() != null;
        }

        public override void Execute(object parameter)
        {
            ExtensibilityManager.GetFindDialog().ShowDialog(
                    new FindDialogContext(this.Viewer));
        }
    }
}

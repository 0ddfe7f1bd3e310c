/*
 * Backward counterpart of FindCommand: it searches toward the document start with FindPrevious,
 * reuses the shared result handling and reports a miss with a MessageDialog.
 */
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Core;
using Windows.UI.Popups;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class FindPreviousCommand : FindCommandBase
    {
        public FindPreviousCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override bool CanExecuteOverride(object parameter)
        {
            return !string.IsNullOrEmpty(parameter as string);
        }

        public override void Execute(object parameter)
        {
            var textToSearch = parameter as string;

            // Repeats the CanExecute rule because Execute may be invoked directly.
            if (string.IsNullOrEmpty(textToSearch))
            {
                return;
            }

            this.HandleSearchResult(this.Viewer.FindPrevious(textToSearch, this.SearchOptions));
        }

        internal override void HandleNotFoundResult()
        {
            // The ShowAsync operation is not awaited, so this method returns while the dialog is
            // still showing.
            MessageDialog messageBox = new MessageDialog(LocalizationManager.Instance.GetString(Localization.BeginningOfDocumentReachedMessageKey));

            messageBox.ShowAsync();
        }
    }
}

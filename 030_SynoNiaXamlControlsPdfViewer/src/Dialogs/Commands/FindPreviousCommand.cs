/*
 * Runs a backward text search on the viewer with the options given at construction and passes the
 * outcome to the base class's shared result handling. When no match is reported, a modal,
 * non-resizable window tells the user that the beginning of the document was reached. The window
 * is centered on the viewer's nearest ContentControl ancestor and follows the viewer's theme.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Telerik.Core;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using WindowsXaml = Microsoft.UI.Xaml;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.Commands
{
    internal class FindPreviousCommand : FindCommandBase
    {
        public FindPreviousCommand(FixedDocumentViewerBase viewer, Telerik.Windows.Documents.Fixed.Search.TextSearchOptions textSearchOptions)
            : base(viewer, textSearchOptions)
        {
        }

        public override void Execute(object parameter)
        {
            string text = parameter as string;
            // The parameter carries the search text; a parameter that is not a string reaches
            // FindPrevious as null.
            Telerik.Windows.Documents.Fixed.Search.SearchResult result = this.Viewer.FindPrevious(text, this.TextSearchOptions);
            this.HandlerSearchResult(result);
        }

        protected async override void HandleNotFoundResult()
        {
			// MaxWidth is 310 here, slightly wider than in the forward search, so the localized
			// message wraps at whole words inside a centered column.
			var content = new TextBlock
			{
				Text = LocalizationManager.Instance.GetString(Localization.BeginningOfDocumentReachedMessageKey),
				TextWrapping = TextWrapping.WrapWholeWords,
				TextAlignment = TextAlignment.Center,
				MaxWidth = 310,
			};

			// The header key is the same "search finished" key used by the forward search; only
			// the body message differs.
			var dialog = new RadWindow
			{
				ResizeMode = ResizeMode.NoResize,
				Content = content,
				Padding = new WindowsXaml.Thickness(16),
				Header = LocalizationManager.Instance.GetString(Localization.DocumentSearchFinishedMessageKey),
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = this.Viewer.ParentOfType<ContentControl>(),
				RequestedTheme = this.Viewer.ActualTheme,
			};

			dialog.ShowDialog();
		}
    }
}

/*
 * Runs a forward text search on the viewer with the options given at construction and passes the
 * outcome to the base class's shared result handling. When no match is reported, a modal,
 * non-resizable window tells the user that the end of the document was reached. The window is
 * centered on the viewer's nearest ContentControl ancestor and uses the viewer's current theme.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Telerik.Core;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using WindowsXaml = Microsoft.UI.Xaml;

namespace SynoNia.Xaml.Controls.PdfViewer.Dialogs.Commands
{
    internal class FindNextCommand : FindCommandBase
    {
        public FindNextCommand(FixedDocumentViewerBase viewer, Telerik.Windows.Documents.Fixed.Search.TextSearchOptions textSearchOptions)
            : base(viewer, textSearchOptions)
        {
        }

        public override async void Execute(object parameter)
        {
            string text = parameter as string;
            // The parameter carries the search text; a parameter that is not a string reaches Find
            // as null.
            Telerik.Windows.Documents.Fixed.Search.SearchResult result = this.Viewer.Find(text, this.TextSearchOptions);
            this.HandlerSearchResult(result);
        }

        protected override void HandleNotFoundResult()
        {
			// MaxWidth of 290 keeps the localized message in a narrow centered column, wrapped at
			// whole words.
			var content = new TextBlock
			{
				Text = LocalizationManager.Instance.GetString(Localization.EndOfDocumentReachedMessageKey),
				TextWrapping = TextWrapping.WrapWholeWords,
				TextAlignment = TextAlignment.Center,
				MaxWidth = 290,
			};

			// Header and message both come from localization keys, so their wording follows the
			// current localization; a new window is built each time nothing is found.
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

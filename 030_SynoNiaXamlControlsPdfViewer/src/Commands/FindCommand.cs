/*
 * Searches forward for the text given as the parameter and passes the result to the shared
 * handling in FindCommandBase. When nothing is found, it shows a localized dialog window. The
 * window is centered on the viewer's nearest ContentControl ancestor and uses the viewer's actual
 * theme.
 */
using Microsoft.UI;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Core;
using Windows.UI.Popups;

namespace SynoNia.Xaml.Controls.PdfViewer.Commands
{
    public class FindCommand : FindCommandBase
    {
        public FindCommand(FixedDocumentViewerBase viewer) : base(viewer)
        {
        }

        public override bool CanExecuteOverride(object parameter)
        {
            // A non-string parameter becomes null through the as cast, so it counts as empty and
            // disables the command.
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

            this.HandleSearchResult(this.Viewer.Find(textToSearch, this.SearchOptions));
        }
        
        /// <summary>
        /// Called by HandleSearchResult when the result is NotFound; MaxWidth 290 caps the message
        /// width so longer text wraps at whole words inside a fixed, non-resizable window.
        /// </summary>
        internal override void HandleNotFoundResult()
        {
            var endOfDocumentReachedTextBlock = new TextBlock
            {
                Text = LocalizationManager.Instance.GetString(Localization.EndOfDocumentReachedMessageKey),
                TextWrapping = TextWrapping.WrapWholeWords,
                TextAlignment = TextAlignment.Center,
                MaxWidth = 290
            };

            RadWindow documentSearchFinished = new RadWindow
            {
                ResizeMode = ResizeMode.NoResize,
                Content = endOfDocumentReachedTextBlock,
                Padding = new Microsoft.UI.Xaml.Thickness(16),
                Header = LocalizationManager.Instance.GetString(Localization.DocumentSearchFinishedMessageKey),
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Viewer.ParentOfType<ContentControl>(),
                RequestedTheme = Viewer.ActualTheme
            };

            documentSearchFinished.ShowDialog();
        }
    }
}

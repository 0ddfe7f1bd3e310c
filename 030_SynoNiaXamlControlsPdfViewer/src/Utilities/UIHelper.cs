/*
 * Text operations count as supported only for a non-null document whose text model has at least
 * one page.
 */
using Telerik.Windows.Documents.Fixed.Model;

namespace SynoNia.Xaml.Controls.PdfViewer.Utilities
{
    internal static class UIHelper
    {
        internal static bool AreTextOperationsSupported(RadFixedDocument document)
        {
            return document != null && document.TextDocument.PagesCount > 0;
        }
    }
}

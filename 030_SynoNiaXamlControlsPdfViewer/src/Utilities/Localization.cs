/*
 * Holds the resource keys for the search-finished, end-of-document and beginning-of-document
 * messages as read-only strings shared inside the assembly.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.Utilities
{
    static class Localization
    {
        internal static readonly string DocumentSearchFinishedMessageKey = "PdfViewer_DocumentSearchFinishedMessage";
        internal static readonly string EndOfDocumentReachedMessageKey = "PdfViewer_EndOfDocumentReachedMessage";
        internal static readonly string BeginningOfDocumentReachedMessageKey = "PdfViewer_BeginningOfDocumentReachedMessage";
    }
}

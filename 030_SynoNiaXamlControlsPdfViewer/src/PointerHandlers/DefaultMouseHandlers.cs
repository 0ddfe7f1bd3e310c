/*
 * Names that the pointer handlers return from their Name property.
 */
namespace SynoNia.Xaml.Controls.PdfViewer.PointerHandlers
{
    internal static class DefaultMouseHandlers
    {
        public static readonly string AnnotationsHandler = "AnnotationsHandler";
        public static readonly string SelectionHandler = "SelectionHandler";
        public static readonly string PanHandler = "PanHandler";
    }
}

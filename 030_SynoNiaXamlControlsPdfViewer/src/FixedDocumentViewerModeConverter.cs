/*
 * Specializes the generic EnumToBoolConverter for FixedDocumentViewerMode values and adds no
 * behavior of its own.
 */
using Telerik.Core;
using SynoNia.Xaml.Controls.PdfViewer;

namespace SynoNia.Xaml.Controls.PdfViewer
{
    public class FixedDocumentViewerModeConverter : EnumToBoolConverter<FixedDocumentViewerMode>
    {
        public FixedDocumentViewerModeConverter()
        {
        }
    }
}

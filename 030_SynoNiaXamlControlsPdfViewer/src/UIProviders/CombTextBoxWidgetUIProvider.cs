/*
 * Text-box widget provider for comb fields. It caps the TextBox input length at the field's
 * maximum character count while the control is set up and resets it when the control is cleared.
 */
using Microsoft.UI.Xaml.Controls;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    internal class CombTextBoxWidgetUIProvider : TextWidgetUIProvider<CombTextBoxField>
    {
        public CombTextBoxWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        protected override void ClearTextBoxUISpecificProperties(TextBox textBox)
        {
            // In WinUI a MaxLength of zero means no limit, which undoes the cap applied in
            // SetTextBoxUISpecificProperties.
            textBox.MaxLength = 0;
        }

        protected override void SetTextBoxUISpecificProperties(TextBox textBox)
        {
            textBox.MaxLength = this.Field.MaxLengthOfInputCharacters;
        }
    }
}

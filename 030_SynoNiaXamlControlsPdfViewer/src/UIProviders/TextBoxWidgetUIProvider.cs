/*
 * Configures the pooled TextBox for a PDF text-box field. At setup it applies multiline wrapping,
 * the field's maximum input length and its spell-check setting, and at release it resets those
 * same properties.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    class TextBoxWidgetUIProvider : TextWidgetUIProvider<TextBoxField>
    {
        public TextBoxWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        protected override void ClearTextBoxUISpecificProperties(TextBox textBox)
        {
            // These reset values undo everything SetTextBoxUISpecificProperties may set; a
            // MaxLength of 0 means the TextBox has no length limit.
            textBox.AcceptsReturn = false;
            textBox.TextWrapping = TextWrapping.NoWrap;
            textBox.MaxLength = 0;
            textBox.IsSpellCheckEnabled = false;
        }

        protected override void SetTextBoxUISpecificProperties(TextBox textBox)
        {
            if (this.Field.IsMultiline)
            {
                this.SetMultiline(textBox);
            }

            // A null limit leaves MaxLength untouched, so a box still holding the reset value 0
            // accepts input of any length.
            if (this.Field.MaxLengthOfInputCharacters != null)
            {
                textBox.MaxLength = this.Field.MaxLengthOfInputCharacters.Value;
            }

            textBox.IsSpellCheckEnabled = this.Field.ShouldSpellCheck;
            // This assignment runs after SetMultiline, so multiline fields keep AcceptsReturn and
            // AllowScroll can also enable it.
            textBox.AcceptsReturn = this.Field.IsMultiline || this.Field.AllowScroll;

            if (this.Field.AllowScroll)
            {
                textBox.AcceptsReturn = this.Field.AllowScroll;
            }
        }

        private void SetMultiline(TextBox textBox)
        {
            textBox.AcceptsReturn = true;
            textBox.TextWrapping = TextWrapping.Wrap;
        }
    }
}

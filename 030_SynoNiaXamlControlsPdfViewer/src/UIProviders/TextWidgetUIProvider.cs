/*
 * Shared base for text-field widgets. It edits a field's string value in a TextBox taken from the
 * object pool, and whenever focus leaves the box it writes the text back if it differs from the
 * value captured when editing began. Subclasses add field-specific settings through the two
 * abstract hooks, which run at creation and at release. The cached initial and last-preserved
 * strings keep the current value readable after the TextBox has been released.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Collections.Generic;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;
using UIElement = Microsoft.UI.Xaml.UIElement;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    abstract class TextWidgetUIProvider<T> : VariableContentWidgetUIProvider<T>
        where T : TextField
    {
        private TextBox textBoxUI;

        /// <summary>
        /// Text captured by PreserveWidgetUIControlInitialValues and compared against the current
        /// text to decide whether the field is updated.
        /// </summary>
        private string initialValue;
        private string lastPreservedValue;

        public TextWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        protected override void PreserveWidgetUIControlCurrentValue()
        {
            this.lastPreservedValue = this.GetUIControlCurrentValue();
        }

        protected override void RestoreWidgetUIControlPreviousValue()
        {
            this.textBoxUI.Text = this.lastPreservedValue;
        }

        protected override void PreserveWidgetUIControlInitialValues()
        {
            this.initialValue = this.GetUIControlCurrentValue();
        }

        protected override bool TryApplyWidgetUIControlChanges()
        {
            string currentValue = this.GetUIControlCurrentValue();

            // String inequality compares values and is case-sensitive, so "abc" against "abc " or
            // "ABC" counts as a change.
            bool shouldApplyChanges = this.initialValue != currentValue;

            if (shouldApplyChanges)
            {
                this.Field.Value = currentValue;
            }

            return shouldApplyChanges;
        }

        protected override void ClearWidgetUIControlCachedValues()
        {
            this.initialValue = null;
            this.lastPreservedValue = null;
        }

        protected override IEnumerable<UIElement> CreateControlElements()
        {
            this.EnsureTextBoxUI();
            yield return this.textBoxUI;
        }

        protected override IEnumerable<UIElement> GetControlElements()
        {
            if (this.textBoxUI != null)
            {
                yield return this.textBoxUI;
            }
        }

        protected override void ReleaseControlElements()
        {
            if (this.textBoxUI != null)
            {
                this.Context.UIHelper.ReleaseUIElement(this.textBoxUI);

                this.ClearControlTextProperties(this.textBoxUI);
                // Alignment goes back to Top, undoing the Center set in EnsureTextBoxUI, so the
                // pooled box keeps none of this field's layout.
                this.textBoxUI.VerticalContentAlignment = VerticalAlignment.Top;

                this.ClearTextBoxUISpecificProperties(this.textBoxUI);
                this.ClearControlPositionProperties(this.textBoxUI);
                this.textBoxUI.LostFocus -= this.TextBoxUI_LostKeyboardFocus;

                this.textBoxUI = null;
            }
        }

        private void EnsureTextBoxUI()
        {
            if (this.textBoxUI == null)
            {
                this.textBoxUI = this.Context.UIHelper.ObjectPool.CreateObject<TextBox>();

                this.SetControlPositionProperties(this.textBoxUI);

                this.textBoxUI.VerticalContentAlignment = VerticalAlignment.Center;
                // A null field value shows as empty text, which matches the empty string
                // GetUIControlCurrentValue reports for a blank box.
                this.textBoxUI.Text = this.Field.Value ?? string.Empty;

                this.SetControlTextProperties(this.textBoxUI);
                // Subclass-specific settings are applied last, after position, alignment, text and
                // the common text properties.
                this.SetTextBoxUISpecificProperties(this.textBoxUI);

                this.textBoxUI.LostFocus += this.TextBoxUI_LostKeyboardFocus;
            }
        }

        private void TextBoxUI_LostKeyboardFocus(object sender, RoutedEventArgs e)
        {
            // The text is cached before it is applied, so it outlives the control's later release
            // and is what a restore puts back.
            this.lastPreservedValue = this.textBoxUI.Text;

            bool hasChanged = this.TryApplyWidgetUIControlChanges();
            if (hasChanged)
            {
                this.MarkFieldAsChanged();
            }
        }

        private string GetUIControlCurrentValue()
        {
            if (this.textBoxUI == null)
            {
                return this.lastPreservedValue;
            }

            return this.textBoxUI.Text ?? string.Empty;
        }

        protected abstract void ClearTextBoxUISpecificProperties(TextBox textBox);

        protected abstract void SetTextBoxUISpecificProperties(TextBox textBox);
    }
}

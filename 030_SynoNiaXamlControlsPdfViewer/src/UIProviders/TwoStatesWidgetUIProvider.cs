/*
 * Handles a left-button release on a check-box or radio-button widget by changing the field's
 * state, redrawing every widget that belongs to that field and marking the field as changed.
 * Widgets with no field, or with a field of any other type, get only the base handling.
 */
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    class TwoStatesWidgetUIProvider : WidgetUIProvider<TwoStatesButtonWidget>
    {
        public TwoStatesWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<TwoStatesButtonWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        public override void DoOnMouseLeftButtonUp()
        {
            base.DoOnMouseLeftButtonUp();

            if (this.Annotation.Field == null)
            {
                return;
            }

            switch (this.Annotation.Field.FieldType)
            {
                case FormFieldType.CheckBox:
                    this.HandleCheckBoxClick();
                    break;
                case FormFieldType.RadioButton:
                    this.HandleRadioButtonClick();
                    break;
            }
        }

        private void HandleCheckBoxClick()
        {
            CheckBoxField checkBoxField = (CheckBoxField)this.Annotation.Field;

            checkBoxField.IsChecked = !checkBoxField.IsChecked;

            // A field can have several widgets, so all of them are redrawn to show the new checked
            // state, not only the one clicked.
            foreach (TwoStatesButtonWidget m_Widget in checkBoxField.Widgets)
            {
                this.UpdateAnnotationAppearanceUI(m_Widget);
            }

            this.MarkFieldAsChanged();
        }

        private void HandleRadioButtonClick()
        {
            RadioButtonField radioButtonField = (RadioButtonField)this.Annotation.Field;
            RadioButtonWidget radioButtonWidget = (RadioButtonWidget)this.Annotation;

            // Clicking the widget whose option is already selected clears the value only when the
            // field allows toggling off, and the options are compared by reference. With value A
            // and AllowToggleOff set, clicking A's widget gives null; without it, the value stays
            // A.
            bool isToggledOff =
                radioButtonField.AllowToggleOff &&
                !ReferenceEquals(radioButtonField.Value, null) &&
                ReferenceEquals(radioButtonField.Value, radioButtonWidget.Option);

            radioButtonField.Value = isToggledOff ? null : radioButtonWidget.Option;

            foreach (RadioButtonWidget m_Widget in radioButtonField.Widgets)
            {
                this.UpdateAnnotationAppearanceUI(m_Widget);
            }

            this.MarkFieldAsChanged();
        }
    }
}

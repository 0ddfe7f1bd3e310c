/*
 * Shows a choice field as a ComboBox over the field's options and writes the chosen option back to
 * the field. The combo box is taken from the UI helper's object pool and filled from the field on
 * creation. On release it is returned to the helper and stripped back to defaults. The preserve,
 * restore and apply overrides work from the current selection or, for an editable box, from a new
 * option built from the typed text. The inner TextBox is registered as focusable once the control
 * has loaded and unregistered on release.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    internal class ComboBoxWidgetUIProvider : VariableContentWidgetUIProvider<ComboBoxField>
    {
        private ComboBox comboBoxUI;
        /// <summary>
        /// The selection captured when values were preserved. TryApplyWidgetUIControlChanges
        /// compares against it by reference.
        /// </summary>
        private ChoiceOption initialSelection;
        /// <summary>
        /// The last selection saved by PreserveWidgetUIControlCurrentValue. It also serves as the
        /// current value while no combo box exists.
        /// </summary>
        private ChoiceOption lastPreservedSelection;

        public ComboBoxWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
        }

        protected override void PreserveWidgetUIControlCurrentValue()
        {
            this.lastPreservedSelection = this.GetUIControlCurrentValue();
        }

        protected override void RestoreWidgetUIControlPreviousValue()
        {
            this.comboBoxUI.SelectedItem = this.lastPreservedSelection;
        }

        protected override void ClearWidgetUIControlCachedValues()
        {
            this.initialSelection = null;
            this.lastPreservedSelection = null;
        }

        protected override void PreserveWidgetUIControlInitialValues()
        {
            this.initialSelection = this.GetUIControlCurrentValue();
        }

        protected override bool TryApplyWidgetUIControlChanges()
        {
            ChoiceOption newValue = this.GetUIControlCurrentValue();
            // Reference comparison: typed text builds a new ChoiceOption on each call, so editable
            // text always counts as changed, even when it matches the initial text. Re-picking the
            // same option from Options counts as unchanged, and null against null does too.
            bool areValuesChanged = !object.ReferenceEquals(this.initialSelection, newValue);

            if (areValuesChanged)
            {
                this.Field.Value = newValue;
            }

            return areValuesChanged;
        }

        protected override IEnumerable<UIElement> CreateControlElements()
        {
            this.EnsureComboBoxUI();
            yield return this.comboBoxUI;
        }

        protected override IEnumerable<UIElement> GetControlElements()
        {
            if (this.comboBoxUI != null)
            {
                yield return this.comboBoxUI;
            }
        }

        protected override void ReleaseControlElements()
        {
            if (this.comboBoxUI != null)
            {
                // The control goes back to the helper first. Then every property set in
                // EnsureComboBoxUI is reset and the Loaded handler is detached, so the instance
                // keeps no state or handler from this field.
                this.Context.UIHelper.ReleaseUIElement(this.comboBoxUI);
                this.ClearControlTextProperties(this.comboBoxUI);
                this.comboBoxUI.SelectedItem = null;
                this.comboBoxUI.ItemsSource = null;
                this.comboBoxUI.IsEditable = false;
                this.comboBoxUI.Text = null;
                this.comboBoxUI.Loaded -= this.ComboBoxUI_Loaded;

                // Unregisters the inner TextBox that ComboBoxUI_Loaded registered as focusable.
                TextBox textBox = this.comboBoxUI.ChildrenOfType<TextBox>().FirstOrDefault();
                if (textBox != null)
                {
                    this.Context.RemoveFocusableElement(textBox);
                }

                this.comboBoxUI.SelectedValuePath = null;
                this.comboBoxUI.VerticalContentAlignment = VerticalAlignment.Top;
                this.ClearControlPositionProperties(this.comboBoxUI);
                this.comboBoxUI = null;
            }
        }

        private void EnsureComboBoxUI()
        {
            // ItemsSource is set before SelectedItem so the field's current value can match an
            // item already in the list.
            if (this.comboBoxUI == null)
            {
                this.comboBoxUI = this.Context.UIHelper.ObjectPool.CreateObject<ComboBox>();
                this.SetControlPositionProperties(this.comboBoxUI);
                this.comboBoxUI.VerticalContentAlignment = VerticalAlignment.Center;
                this.comboBoxUI.DisplayMemberPath = "Value";
                this.comboBoxUI.ItemsSource = this.Field.Options;
                this.comboBoxUI.SelectedItem = this.Field.Value;
                this.comboBoxUI.IsEditable = this.Field.HasEditableTextBox;
                this.comboBoxUI.Loaded += this.ComboBoxUI_Loaded;

                // If the field's value is not among the options, SelectedItem stays null. On an
                // editable box that value is then shown as typed text instead.
                if (this.comboBoxUI.IsEditable && this.comboBoxUI.SelectedItem == null && this.Field.Value != null)
                {
                    this.comboBoxUI.Text = this.Field.Value.Value;
                }

                this.SetControlTextProperties(this.comboBoxUI);
            }
        }

        private void ComboBoxUI_Loaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            TextBox textBox = this.comboBoxUI.ChildrenOfType<TextBox>().FirstOrDefault();
            if (textBox != null)
            {
                this.Context.AddFocusableElement(textBox);
            }
        }

        private ChoiceOption GetUIControlCurrentValue()
        {
            // Before creation or after release, falls back to the last preserved selection so
            // preserve and apply still see a value.
            if (this.comboBoxUI == null)
            {
                return this.lastPreservedSelection;
            }

            return this.GetUIControlSelectedItemOrText();
        }

        private ChoiceOption GetUIControlSelectedItemOrText()
        {
            ChoiceOption selectedItem = (ChoiceOption)this.comboBoxUI.SelectedItem;
            if (selectedItem != null)
            {
                return selectedItem;
            }

            // A selected item wins over typed text. Empty text, or a non-editable box with no
            // selection, yields null; applying that clears the field if it held a selection.
            if (this.comboBoxUI.IsEditable && !string.IsNullOrEmpty(this.comboBoxUI.Text))
            {
                return new ChoiceOption(this.comboBoxUI.Text);
            }

            return null;
        }
    }
}

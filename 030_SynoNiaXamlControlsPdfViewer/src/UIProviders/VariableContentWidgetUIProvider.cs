/*
 * Shows a variable-content form widget either as its normal appearance or as an editing control,
 * switching through a state machine driven by the UI layer. A left press moves to
 * ReleasingNoEditingUI and requests an appearance update. The following ReleaseElements and
 * CreateUIElements calls then step through InitializingEditingUI to IsEditingVisibleUI, building
 * the control and saving its initial values. If the elements are released while editing, the
 * current value is saved and restored when they are recreated. FinishEditingWidget writes the
 * control's value to the field, marks it changed and lets the next release-and-create cycle return
 * to the normal appearance.
 */
using System.Collections.Generic;
using Windows.UI;
using Windows.UI.Text;
using SynoNia.Xaml.Controls.PdfViewer.Layers;
using SynoNia.Xaml.Controls.PdfViewer.Layout;
using SynoNia.Xaml.Controls.PdfViewer.Utilities;
using Telerik.Windows.Documents.Fixed.FormatProviders.Pdf.Model.Elements.Fonts;
using Telerik.Windows.Documents.Fixed.Model;
using Telerik.Windows.Documents.Fixed.Model.Annotations;
using Telerik.Windows.Documents.Fixed.Model.ColorSpaces;
using Telerik.Windows.Documents.Fixed.Model.InteractiveForms;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Documents;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.UI.Xaml.Automation.Peers;
using CanvasShapes = Microsoft.UI.Xaml.Shapes;

namespace SynoNia.Xaml.Controls.PdfViewer.UIProviders
{
    internal abstract class VariableContentWidgetUIProvider : WidgetUIProvider<VariableContentWidget>
    {
        /// <summary>
        /// Order of a full edit: NoEditing, ReleasingNoEditingUI, InitializingEditingUI,
        /// IsEditingVisibleUI (possibly alternating with IsEditingHiddenUI), ReleasingEditingUI,
        /// and back to NoEditing.
        /// </summary>
        private enum EditingState
        {
            NoEditing,
            ReleasingNoEditingUI,
            InitializingEditingUI,
            IsEditingVisibleUI,
            IsEditingHiddenUI,
            ReleasingEditingUI,
        }

        private EditingState editingState;

        public VariableContentWidgetUIProvider(UILayerInitializeContext context, AnnotationLayoutInfo<VariableContentWidget> annotationLayoutInfo)
            : base(context, annotationLayoutInfo)
        {
            this.editingState = EditingState.NoEditing;
        }

        public sealed override IEnumerable<UIElement> UIElements
        {
            get
            {
                if (this.ShouldProvideEditingControl)
                {
                    return this.GetControlElements();
                }

                return base.UIElements;
            }
        }

        /// <summary>
        /// The four states from InitializingEditingUI through ReleasingEditingUI show the editing
        /// control; NoEditing and ReleasingNoEditingUI show the base appearance.
        /// </summary>
        private bool ShouldProvideEditingControl
        {
            get
            {
                return this.editingState == EditingState.InitializingEditingUI ||
                       this.editingState == EditingState.IsEditingVisibleUI ||
                       this.editingState == EditingState.IsEditingHiddenUI ||
                       this.editingState == EditingState.ReleasingEditingUI;
            }
        }

        /// <summary>
        /// Called when the Widget is clicked once by the left mouse button.
        /// </summary>
        public sealed override void DoOnMouseLeftButtonDown()
        {
            // The release half of the cycle turns this state into InitializingEditingUI. The base
            // method is not called, so WidgetUIProvider's press fill is not applied.
            this.editingState = EditingState.ReleasingNoEditingUI;
            this.UpdateAnnotationAppearanceUI();
        }

        /// <summary>
        /// Sealed as empty, so subclasses cannot react to button-up or capture loss, and
        /// WidgetUIProvider's fill reset never runs for these widgets.
        /// </summary>
        public sealed override void DoOnMouseLeftButtonUp()
        {
        }

        public sealed override void DoOnLostMouseCapture()
        {
        }

        /// <summary>
        /// AnnotationsHandler calls this on the press that follows an edit. The field is marked
        /// changed only when the subclass reports that something was applied.
        /// </summary>
        public void FinishEditingWidget()
        {
            // Update Widget's AcroForm Field
            if (this.TryApplyWidgetUIControlChanges())
            {
                this.MarkFieldAsChanged();
            }

            this.ClearWidgetUIControlCachedValues();

            // Only a visible control needs a release-and-create cycle to swap back to the
            // appearance; in any other state the provider returns to NoEditing at once.
            if (this.editingState == EditingState.IsEditingVisibleUI)
            {
                this.editingState = EditingState.ReleasingEditingUI;
                // Every widget of the same field is refreshed, so all of them show the value just
                // applied.
                foreach (Widget widget in this.Annotation.Field.Widgets)
                {
                    this.UpdateAnnotationAppearanceUI(widget);
                }
            }
            else
            {
                this.editingState = EditingState.NoEditing;
            }
        }

        /// <summary>
        /// This is an iterator: nothing runs until the layer enumerates the result, and the state
        /// switch after the loop runs only after every element has been yielded.
        /// </summary>
        protected sealed override IEnumerable<UIElement> CreateUIElements(UILayerUpdateContext context)
        {
            IEnumerable<UIElement> uiElements = this.ShouldProvideEditingControl
                ? this.CreateControlElements()
                : base.CreateUIElements(context);

            foreach (UIElement item in uiElements)
            {
                yield return item;
            }

            switch (this.editingState)
            {
                // First build of the control: its starting values are saved before it counts as
                // visible.
                case EditingState.InitializingEditingUI:
                    this.PreserveWidgetUIControlInitialValues();
                    this.editingState = EditingState.IsEditingVisibleUI;
                    break;
                // Rebuilt after being hidden: the value saved in ReleaseElements is put back into
                // the new control.
                case EditingState.IsEditingHiddenUI:
                    this.RestoreWidgetUIControlPreviousValue();
                    this.editingState = EditingState.IsEditingVisibleUI;
                    break;
            }
        }

        public sealed override void ReleaseElements()
        {
            // The current value is saved before the control elements are released below, so it can
            // be restored on the next CreateUIElements.
            if (this.editingState == EditingState.IsEditingVisibleUI)
            {
                this.PreserveWidgetUIControlCurrentValue();
            }
            this.ReleaseControlElements();

            base.ReleaseElements();

            // A release with no pending transition, such as NoEditing, keeps its state. A visible
            // edit becomes hidden, so the next create restores its value.
            switch (this.editingState)
            {
                case EditingState.ReleasingNoEditingUI:
                    this.editingState = EditingState.InitializingEditingUI;
                    break;
                case EditingState.ReleasingEditingUI:
                    this.editingState = EditingState.NoEditing;
                    break;
                case EditingState.IsEditingVisibleUI:
                    this.editingState = EditingState.IsEditingHiddenUI;
                    break;
            }
        }

        public sealed override void Clear()
        {
            // Resets to NoEditing from any state and drops saved values, so an unfinished edit is
            // discarded without being applied.
            base.Clear();

            // Reset the editing state
            this.editingState = EditingState.NoEditing;

            // Clear the cached values
            this.ClearWidgetUIControlCachedValues();
        }

        /// <summary>
        /// Sizes and places the control on the canvas to cover the widget's bounding rectangle and
        /// registers it as focusable; ClearControlPositionProperties reverses each step.
        /// </summary>
        protected void SetControlPositionProperties(Control control)
        {
            control.Width = this.BoundingRectangle.Width;
            control.Height = this.BoundingRectangle.Height;

            Canvas.SetLeft(control, this.BoundingRectangle.X);
            Canvas.SetTop(control, this.BoundingRectangle.Y);

            this.Context.AddFocusableElement(control);
        }

        protected void ClearControlPositionProperties(Control control)
        {
            control.Width = 0;
            control.Height = 0;

            Canvas.SetLeft(control, 0);
            Canvas.SetTop(control, 0);

            this.Context.RemoveFocusableElement(control);
        }

        protected void SetControlTextProperties(Control control)
        {
            VariableTextProperties textProperties = this.Annotation.TextProperties;

            string fontName = default;
            Telerik.Documents.Core.Fonts.FontWeight fontWeight = default;
            Telerik.Documents.Core.Fonts.FontStyle fontStyle = default;
            // FontsHelper resolves the PDF font name into a family name, weight and style, which
            // are then mapped onto the XAML control.
            FontsHelper.GetFontFamily(textProperties.Font.FontName, ref fontName, ref fontWeight, ref fontStyle);
            control.FontFamily = new FontFamily(fontName);
            control.FontWeight = new global::Windows.UI.Text.FontWeight((ushort)fontWeight.Weight);
            control.FontStyle = fontStyle.ToFontStyle();

            control.HorizontalContentAlignment = UIElementsHelper.GetHorizontalAlignment(textProperties.HorizontalAlignment);
            // A positive size is converted from points to DIPs, so 12 pt gives 16. Zero or
            // negative falls back to FixedDocumentDefaults.FontSize.
            if (textProperties.FontSize > 0)
            {
                control.FontSize = Telerik.Windows.Documents.Media.Unit.PointToDip(textProperties.FontSize);
            }
            else
            {
                control.FontSize = FixedDocumentDefaults.FontSize;
            }

            // Only RGB fills are applied, always fully opaque; any other color space leaves the
            // foreground as it was.
            RgbColor rgbTextColor = textProperties.Fill as RgbColor;
            if (rgbTextColor != null)
            {
                control.Foreground = new SolidColorBrush(global::Windows.UI.Color.FromArgb(255, rgbTextColor.R, rgbTextColor.G, rgbTextColor.B));
            }
        }

        /// <summary>
        /// Restores the default font, left alignment and black text, so none of the widget's
        /// formatting stays on the control.
        /// </summary>
        protected void ClearControlTextProperties(Control control)
        {
            control.FontFamily = new FontFamily(FixedDocumentDefaults.Font.FontName);
            control.FontWeight = Microsoft.UI.Text.FontWeights.Normal;
            control.FontStyle = global::Windows.UI.Text.FontStyle.Normal;
            control.HorizontalContentAlignment = Microsoft.UI.Xaml.HorizontalAlignment.Left;
            control.FontSize = Telerik.Windows.Documents.Media.Unit.PointToDip(FixedDocumentDefaults.FontSize);
            control.Foreground = new SolidColorBrush(global::Windows.UI.Color.FromArgb(255, 0, 0, 0));
        }

        /// <summary>
        /// Subclass hooks: create, return and release the editing control elements, and save,
        /// restore, clear or apply the control's values as the state machine calls for.
        /// </summary>
        protected abstract IEnumerable<UIElement> CreateControlElements();

        protected abstract IEnumerable<UIElement> GetControlElements();

        protected abstract void ReleaseControlElements();

        protected abstract void PreserveWidgetUIControlInitialValues();

        protected abstract void PreserveWidgetUIControlCurrentValue();

        protected abstract void RestoreWidgetUIControlPreviousValue();

        protected abstract void ClearWidgetUIControlCachedValues();

        protected abstract bool TryApplyWidgetUIControlChanges();
    }
}
